/*
 * Runs the main-menu Socket.IO connection, using the same startup pattern as the in-game client
 * but with a 1-second delay. On open it joins the "menu" room and queues an upload of saved prefs.
 * After registration it joins "menu" again and enables the active-server button. Incoming events
 * carry per-map online counts, the room limit, save data to restore, server time, info messages
 * and ad IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using SocketIO;
using System.Linq;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GleyMobileAds;

public class NetworkMainMenu : MonoBehaviour
{
    public static NetworkMainMenu i;
    public SocketIOComponent socket;
    OnlineSayManager osm;
    public string thisPlayerId;

    //bilgiler
    public Dictionary<string, int> dictMapOnline;
    public int totalOnline;

    void Awake()
    {
        i = this;
    }

    private void Start()
    {
        socket.enabled = false;
        socket.autoConnect = false;

        socket.url = GameState.ServerURL;

        osm = GetComponent<OnlineSayManager>();


        if (GameState.ServerURL.Length > 0)
        {
            ConnectWithDelay(1f);
        }
        else
        {
            Debug.LogWarning("GameState.ServerURL.Length < 0 baglanilmayacak");
        }

    }

    /// <summary>
    /// Public so other code can reconnect after a delay. It uses Invoke by name, so renaming
    /// connect breaks it.
    /// </summary>
    public void ConnectWithDelay(float delay)
    {
        Invoke("connect", delay);
    }


    /// <summary>
    /// Reads GameState.ServerURL again, so a changed server takes effect on reconnect.
    /// </summary>
    public void connect()
    {
        socket.url = GameState.ServerURL;

        socket.enabled = true;

        socket.autoConnect = true;
        socket.On("open", OnConnected);
        socket.On("register", OnRegister);
        socket.On("disconnected", OnDisconnected);
        socket.On("onlineinfo", OnOnlineInfo);
        socket.On("savedata", OnSaveData);
        socket.On("servertime", OnServerTime);
        socket.On("info", OnInfo);
        socket.On("dc", OnDc);
        socket.On("adsupdate", OnAdsUpdate);

        socket.Close();
        socket.Connect();
    }

    private void OnAdsUpdate(SocketIOEvent e)
    {
        try
        {
            CustomUnityAds.unityAdsId = e.data["unityadsidand"].str;
            CustomAdmob.interstitialId = e.data["andinters"].str;
            CustomAdmob.rewardedVideoId = e.data["andreward"].str;

            if (WebReklamId.iosCheck())
            {
                CustomUnityAds.unityAdsId = e.data["unityadsidios"].str;
                CustomAdmob.interstitialId = e.data["iosinters"].str;
                CustomAdmob.rewardedVideoId = e.data["iosreward"].str;
            }
            // Ad initialisation here is handed to GDPRPanel rather than done by this component.
            GDPRPanel.i.initAdsWithGDPR();
            Debug.LogWarning("OnAdsUpdate initAdsWithGDPR call");
        }
        catch (System.Exception exc)
        {
            Debug.LogError("Network OnAdsUpdate: " + exc.ToString());
        }
    }

    void OnDc(SocketIOEvent obj)
    {
        Debug.LogWarning("OnDc");
        socket.Close();
    }

    void OnInfo(SocketIOEvent e)
    {
        Debug.Log("OnInfo");
        try
        {
            string msg = e.data["msg"].str;
            float time = (float)e.data["time"].n;
            bool hide = e.data["hide"].b;
            MainMenuScript.i.InfoGoster(msg, time, hide);
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.ToString());
        }
    }

    /// <summary>
    /// Passes the whole event to Prefs.SaveDataRestore, without a try block here.
    /// </summary>
    void OnSaveData(SocketIOEvent e)
    {
        Debug.Log("OnSaveData:");
        Prefs.SaveDataRestore(e);

    }
    /// <summary>
    /// A non-numeric roomlimit makes int.Parse throw. That skips the map counts and ReloadPanels,
    /// but totalOnline is already updated.
    /// </summary>
    void OnOnlineInfo(SocketIOEvent e)
    {
        try
        {
            // A new dictionary each time, so readers see only the maps in the latest message.
            dictMapOnline = new Dictionary<string, int>();
            totalOnline = (int)e.data["total"].n;

            if (e.data.keys.Contains("roomlimit"))
            {
                // eski sunucularda roomlimit yok
                GameState.maxplayer = int.Parse(e.data["roomlimit"].str);
            }
            else
            {
                Debug.LogWarning("-- GameState.maxplayer: " + GameState.maxplayer);
            }
            foreach (string map in e.data["map"].keys)
            {
                dictMapOnline[map] = (int)e.data["map"][map].n;
            }
            osm.ReloadPanels();

        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.ToString());
        }
    }


    /// <summary>
    /// Parse failures are ignored silently. No animation resync happens in the menu.
    /// </summary>
    void OnServerTime(SocketIOEvent e)
    {
        try
        {
            double servertime = e.data["time"].n;
            GameState.ServerTime = servertime;
            GameState.ServerTimeChecked = Time.time;
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Queues the save upload on UnityMainThreadDispatcher because Invoke is a Unity call.
    /// </summary>
    void OnConnected(SocketIOEvent e)
    {
        Debug.Log("connected...");

        ConnectToRoom("menu");

        UnityMainThreadDispatcher.Instance().Enqueue(() => { Invoke("SendSaveData", 0.1f); });
    }

    void ConnectToRoom(string room)
    {
        try
        {
            Debug.Log("ConnectToRoom: " + room);
            JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);

            jSONObject.AddField("room", room);

            socket.Emit("joinroom", jSONObject);
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }

    }

    /// <summary>
    /// Skips the upload only when consent is not Accept and the user is also not signed in; either
    /// one is enough to send.
    /// </summary>
    public void SendSaveData()
    {
        try
        {

            if (Advertisements.Instance.GetConsent() != GDPRConsent.Accept && !Social.localUser.authenticated)
            {
                Debug.Log("SendSaveData: GDPRConsent.Accept degil islem yapilmiyor");
                return;
            }

            Debug.Log("SendSaveData: " + Prefs.ServerNick);

            JSONObject jSONObject = Prefs.GetPrefJson();

            Debug.Log("+++ SendSaveData()");
            socket.Emit("savedata", jSONObject);
            Debug.Log("--- SendSaveData()");


        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }

    }

    /// <summary>
    /// Joins "menu" again after registration; a join sent earlier from OnConnected is repeated.
    /// </summary>
    void OnRegister(SocketIOEvent e)
    {
        try
        {

            Debug.Log("Succesfully registered, with id: " + e.data);
            thisPlayerId = e.data["id"].str;
            Debug.Log("thisPlayerId: " + thisPlayerId);

            ConnectToRoom("menu");
            ServerListPanelManager.i.AktifServerButonAktiflestir();
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.ToString());
        }
    }
    void OnDisconnected(SocketIOEvent e)
    {
        string playerId = e.data["id"].str;
    }
}
