/*
 * Builds and colours the main menu server list: ReloadServerButtons creates a button for each
 * GameState.GameServers entry, ButtonlariPasiflestir paints all buttons passive, and
 * AktifServerButonAktiflestir highlights the button whose url matches GameState.ServerURL.
 */
using UnityEngine;
using SocketIO;
using System.Collections.Generic;
using UnityEngine.UI;

public class ServerListPanelManager : MonoBehaviour
{

    public static ServerListPanelManager i;
    public GameObject serverListButton;
    public GameObject pnlServerListPanel;
    public Color colorActive;
    public Color colorPassive;
    public List<Image> listImgButtons;

    void Start()
    {
        i = this;
        ReloadServerButtons();
    }

    //-------- 
    public void ReloadServerButtons()
    {
        // Only buttons flagged autoGen are destroyed, so hand-placed buttons survive a reload;
        // Destroy takes effect at the end of the frame.
        ServerListPanelButton[] existbuttons = FindObjectsOfType<ServerListPanelButton>();
        foreach (var item in existbuttons)
        {
            if (item.autoGen)
            {
                Destroy(item.gameObject);
            }
        }


        // With a null or empty server list, only the hand-placed buttons remain.
        if (GameState.GameServers == null)
        {
            return;
        }
        if (GameState.GameServers.Count == 0)
        {
            return;
        }

        foreach (GameServer gs in GameState.GameServers)
        {
            Debug.Log("++++" + gs.name + " " + gs.url);

            GameObject go = Instantiate(serverListButton);
            go.gameObject.name = "btnServer-" + gs.name;
            go.transform.SetParent(this.pnlServerListPanel.transform, false);
            ServerListPanelButton b = go.GetComponent<ServerListPanelButton>();
            b.txtServerName.text = gs.name;
            // Each button keeps its own url, which its click handler reads.
            b.serverUrl = gs.url;
        }
    }

    //-------- BUTTONLARI DEFAULT HALINE GETIR
    public void ButtonlariPasiflestir()
    {
        // FindObjectsOfType returns only active buttons, and each must carry an Image; the extra
        // images in listImgButtons are reset the same way.
        ServerListPanelButton[] existbuttons = FindObjectsOfType<ServerListPanelButton>();
        foreach (var item in existbuttons)
        {
            Image img = item.gameObject.GetComponent<Image>();
            Debug.Log(item.gameObject.name);
            img.color = this.colorPassive;
        }

        Debug.Log("ButtonlariPasiflestir: " + this.listImgButtons.Count);

        foreach (Image img in listImgButtons)
        {
            img.color = this.colorPassive;
        }



    }

    //-------- SON SEÇİLENİ AKTİF HALE GETİR
    public void AktifServerButonAktiflestir()
    {
        ServerListPanelButton[] existbuttons = FindObjectsOfType<ServerListPanelButton>();
        foreach (var item in existbuttons)
        {
            Image img = item.gameObject.GetComponent<Image>();
            // Only matching buttons change colour, so calling ButtonlariPasiflestir first clears
            // an earlier highlight.
            if (item.serverUrl == GameState.ServerURL)
            {
                img.color = this.colorActive;//aktif şeklindeki renk
            }
        }
    }


}
