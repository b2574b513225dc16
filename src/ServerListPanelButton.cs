/*
 * Handles a server button click. A non-empty serverUrl points GameState and the main menu socket
 * at that url and calls ConnectWithDelay. An empty one clears the url, turns off autoConnect and
 * drops the per-map counts. In both cases the online panels are emptied, button colours are reset
 * and the info panel is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using SocketIO;

public class ServerListPanelButton : MonoBehaviour
{
    public bool autoGen;
    public Text txtServerName;
    public string serverUrl;

    // Use this for initialization
    void Start()
    {

    }

    public void Reload()
    {
    }

    public void OnServerListPanelButtonClicked()
    {
        // An empty url acts as the disconnect choice.
        if (serverUrl.Length > 0)
        {
            OnlineSayManager.i.EmptyPanels();
            ServerListPanelManager.i.ButtonlariPasiflestir();
            GameState.ServerURL = serverUrl;
            NetworkMainMenu.i.socket.url = serverUrl;

            NetworkMainMenu.i.socket.enabled = false;
            NetworkMainMenu.i.ConnectWithDelay(2);

            Debug.Log("connecting: " + txtServerName.text + " " + serverUrl);
        }
        else
        {
            GameState.ServerURL = string.Empty;
            NetworkMainMenu.i.socket.url = string.Empty;

            NetworkMainMenu.i.socket.enabled = false;
            NetworkMainMenu.i.socket.autoConnect = false;
            NetworkMainMenu.i.dictMapOnline = null;

            Debug.Log("disconnect");
            OnlineSayManager.i.EmptyPanels();
            ServerListPanelManager.i.ButtonlariPasiflestir();
        }


        MainMenuScript.i.goInfo.SetActive(false);
    }
}
