/*
 * Picks the server with the lowest average ping, then loads the "mpmenu" scene. Start builds a
 * button with its own socket for each servers entry. While AutoSelectServer is set,
 * ServerListKontrol polls the buttons each second and stores the winner in static fields, which
 * keep their values across the scene change.
 */
using System.Collections.Generic;
using System.Linq;
using SocketIO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ServerListManager : MonoBehaviour
{
    /// <summary>
    /// Defaults that stay in place until ServerListKontrol writes the chosen entry.
    /// </summary>
    public static string SelectedServerName = "local";
    public static string SelectedServerAdress = "ws://127.0.0.1:3000/socket.io/?EIO=4&transport=websocket";
    public static bool AutoSelectServer = true;
    /// <summary>
    /// Rebuilt on each Start, so CloseAllSockets closes only the sockets from the latest list.
    /// </summary>
    public static List<SocketIOComponent> sioList;
    public Text txt_bestserver;
    int pingcount = 5;
    public Dictionary<string, string> servers = new Dictionary<string, string>(){
    {"tr", "ws://203.0.113.10:3000/socket.io/?EIO=4&transport=websocket"},
    {"ovh-fr", "ws://203.0.113.11:3000/socket.io/?EIO=4&transport=websocket"},
    {"127", "ws://127.0.0.1:3000/socket.io/?EIO=4&transport=websocket"}
    };
    private List<BtnServerList> serverlist = new List<BtnServerList>();
    public GameObject serverListButton;
    // Start is called before the first frame update
    void Start()
    {
        sioList = new List<SocketIOComponent>();

        // Removes buttons already in the scene before creating new ones, so each entry appears
        // once.
        BtnServerList[] bls = FindObjectsOfType<BtnServerList>();
        foreach (var item in bls)
        {
            Destroy(item.gameObject);
        }

        foreach (KeyValuePair<string, string> entry in servers)
        {
            GameObject go = Instantiate(serverListButton);
            go.gameObject.name = "socketio-" + entry.Key;
            go.transform.SetParent(this.transform, false);
            BtnServerList b = go.GetComponent<BtnServerList>();
            b.txt_name.text = entry.Key;
            b.socket.url = entry.Value;
            b.socket.enabled = true;

            this.serverlist.Add(b);
            sioList.Add(b.socket);
            b.GetComponent<SocketIOComponent>().OnEnable();
        }

        if (AutoSelectServer)
        {
            InvokeRepeating("ServerListKontrol", 0, 1);
        }

    }

    public static void CloseAllSockets()
    {
        foreach (var item in sioList)
        {
            item.Close();
        }
    }

    void ServerListKontrol()
    {
        //kontrol yap en iyi ping? o zaman bunu kullan. yoksa diğeri
        int pingtamamlanan = this.serverlist.Max(k => k.pingsay);
        // The highest finished ping count of any server drives the countdown: with 2 of 5 done,
        // the label reads "selecting best server in 3 ...".
        txt_bestserver.text = "selecting best server in " + (this.pingcount - pingtamamlanan) + " ...";
        foreach (BtnServerList serverButton in this.serverlist)
        {
            string name = serverButton.txt_name.text;
            string adr = serverButton.socket.url;
            Debug.Log(serverButton.txt_name.text + " " + serverButton.pingsay + " " + serverButton.avgping + " " + adr);
        }

        // Fires once some server reaches exactly pingcount. Only servers with at least one ping
        // then compete, and the lowest avgping wins; counts of 5, 3 and 0 leave the first two in
        // the running.
        if (pingtamamlanan == this.pingcount)
        {
            BtnServerList serverButton = this.serverlist.Where(srv => srv.pingsay > 0).OrderBy(srv => srv.avgping).First();
            string name = serverButton.txt_name.text;
            string adr = serverButton.socket.url;
            // Stops polling before the scene load, so the choice is made only once.
            CancelInvoke();
            txt_bestserver.text = "best server: " + serverButton.txt_name.text + " with " + serverButton.avgping.ToString("0.00") + " avg ping";

            SelectedServerAdress = adr;
            SelectedServerName = name;
            SceneManager.LoadScene("mpmenu");
        }
    }
}
