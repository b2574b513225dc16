/*
 * Turns its own GameObject off once GameState.RemoveAdsActive is true; Update then stops running.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour {
    
	
	
	void Update () {
        if (GameState.RemoveAdsActive == true) {
            gameObject.SetActive(false);
        }
	}

}
