/*
 * Every frame, sets the booster header to one of two prompts depending on whether
 * GameState.RemoveAdsActive is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBoosterText : MonoBehaviour {        
    public Text txtBoosterHeader;

    // Update is called once per frame
    void Update ()
    {
        if (GameState.RemoveAdsActive)
        {
            txtBoosterHeader.text = "Activate your booster";
        }
        else
        {
            txtBoosterHeader.text = "Watch an video ad";
        }
	}
}
