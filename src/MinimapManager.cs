/*
 * Sets up the minimap and its HUD panel and exposes itself through the static field i. Start hides
 * the minimap camera, schedules a single render of the minimap, and shows or hides the panels by
 * game mode and the saved preference. The toggle and SetMinimapStatus store the HUD's new state in
 * Prefs.
 */
using UnityEngine;

public class MinimapManager : MonoBehaviour {
    public GameObject go_MinimapPlane;
    public GameObject go_Player;
    public Camera cam_Minimap;
    public Camera cam_MinimapHud;
    public GameObject go_pnlMinimap;
    public GameObject go_pnlMinimapHud;
    public GameObject go_btnToggleMinimap;

    public static MinimapManager i;

    void Start() {
        i = this;

        cam_Minimap.gameObject.SetActive(false);
        // Runs after a delay of one frame's deltaTime, by then placing the plane 100 units up
        // above the player, turned 180 degrees about y, before an explicit Render call draws
        // cam_Minimap once.
        Invoke("planeCek", Time.deltaTime);

        if (GameState.OyunMode == OyunMode.Infinite) {
            go_pnlMinimap.SetActive(false);
            go_pnlMinimapHud.SetActive(false);
            go_btnToggleMinimap.SetActive(false);
        } else {
            if (Prefs.IsMinimapDisabled) {
                go_pnlMinimapHud.SetActive(false);
            } else {
                go_pnlMinimapHud.SetActive(true);
            }
        }
    }

    void planeCek() {
        var pos = go_Player.transform.position; pos.y = 100f;
        go_MinimapPlane.transform.position = pos;

        var euler = go_Player.transform.eulerAngles; euler.y += 180f;
        go_MinimapPlane.transform.eulerAngles = euler;

        cam_Minimap.Render();
    }

    public void On_MinimapToggle_Click() {
        go_pnlMinimapHud.SetActive(!go_pnlMinimapHud.activeSelf);
        // Saved as the inverse of the panel's state, so a visible HUD stores false.
        Prefs.IsMinimapDisabled = !go_pnlMinimapHud.activeSelf;
    }

    public void SetMinimapStatus(bool s) {
        go_pnlMinimapHud.SetActive(s);
        Prefs.IsMinimapDisabled = !go_pnlMinimapHud.activeSelf;
    }

    void Update() {

    }
}
