/*
 * Hides the new-update panel on start and shows it when ArayuzGuncelle finds GameState.UpdateDurum
 * above zero. The panel's button opens the address stored under android_link in
 * GameState.RemoteConfig.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateManager : MonoBehaviour {
    public GameObject PanelNewUpdate;
	void Start () {
        PanelNewUpdate.SetActive(false);
    }
    void Update () {
	
	}

    public void ArayuzGuncelle() {
        Debug.LogWarning("UpdateManager-ArayuzGuncelle");
        if ( GameState.UpdateDurum > 0 ) {
            PanelNewUpdate.SetActive(true);
        }
    }

    public void OnUpdateButtonClicked() {
		string link = GameState.RemoteConfig["android_link"];
		Application.OpenURL(GameState.RemoteConfig["android_link"]);
	}
}
