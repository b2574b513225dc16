using UnityEngine;
using UnityEngine.UI;

public class ScoreBoardBoosterHeader : MonoBehaviour {
	public Text txtBoosterHeader;
	
	// Update is called once per frame
	void Update () {
		if (GameState.RemoveAdsActive) {
			txtBoosterHeader.text = "Booster";
		} else {
			txtBoosterHeader.text = "Booster Video Ad";
		}
	}
}
