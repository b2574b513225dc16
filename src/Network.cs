/*
 * Runs the in-game Socket.IO connection. Start keeps the socket disabled, sets its URL from
 * GameState and, when a URL is present, schedules connect, which registers every handler and opens
 * the connection. On open the client joins the map room captured in connect and starts a 15-second
 * info report. On registration it stores its own id and schedules a forced position send and a
 * player-info send. Remote avatars are created by position events and stored in players by server
 * id, and info events only decorate avatars that already exist there.
 */
using GleyMobileAds;
using SocketIO;
using System.Collections.Generic;
using UnityEngine;

public class Network : MonoBehaviour
{
    public SocketIOComponent socket;
    public ChatServer chatServer;
    public GameObject playerPrefab;
    public string thisPlayerId;
    public bool interp;
    public string serverMapIsim;


    /// <summary>
    /// Set in Awake and used by other scripts to reach this component; if several instances exist,
    /// the last one to wake wins.
    /// </summary>
    public static Network i;


    public string rank_str;
    public string nick;
    int rank_id;
    int score;
    public string cape_str = string.Empty;
    public string playereffect_str = string.Empty;
    /// <summary>
    /// Set after the first open, so a reconnect does not start a second InfoGonder repeat.
    /// </summary>
    bool irInfoGonder;
    /// <summary>
    /// Server id to remote avatar. Entries are only added, in OnPlayersPos; OnLeaveRoom just
    /// deactivates them, so a returning player reuses the same object.
    /// </summary>
    Dictionary<string, GameObject> players = new Dictionary<string, GameObject>();
    GameObject go;
    /// <summary>
    /// Last transform values actually sent by Move. They start at zero, so an identity rotation (w
    /// = 1) makes the very first Move send.
    /// </summary>
    static float last_x;
    static float last_y;
    static float last_z;
    static float last_ry;
    static float last_rw;



    void Awake()
    {
        i = this;
    }

    private void Start()
    {
        // Kept off until connect runs, which re-enables it after the URL is set.
        socket.enabled = false;


        socket.autoConnect = false;
        socket.url = GameState.ServerURL;

        // With an empty URL nothing is registered and the socket stays disabled.
        if (GameState.ServerURL.Length > 0)
        {
            // Invoked by method name, so renaming connect silently stops the connection.
            Invoke("connect", 0.2f);
        }
        else
        {
            Debug.LogWarning("GameState.ServerURL.Length < 0 baglanilmayacak");
        }

        // Set here before the delayed connect, because InfoGonder and ConnectToRoom send it.
        version = Application.version;
    }


    /// <summary>
    /// Repeats every 15 seconds from OnConnected, reporting the app version and the coin total as
    /// "updateinfo".
    /// </summary>
    void InfoGonder()
    {
        JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);

        jSONObject.AddField("v", version);
        jSONObject.AddField("c", GameState.gameManagerSingle.totalcoin);
        socket.Emit("updateinfo", jSONObject);
    }

    bool adsinited;
    string version;
    /// <summary>
    /// Registers all handlers, then closes any existing connection before connecting, so each call
    /// starts a fresh session.
    /// </summary>
    public void connect()
    {
        // Captured now so that OnConnected joins the map chosen at connect time, even if GameState
        // changes later.
        serverMapIsim = GameState.ServerMapIsim;
        socket.enabled = true;

        socket.autoConnect = true;
        socket.On("open", OnConnected);
        socket.On("register", OnRegister);
        socket.On("disconnected", OnDisconnected);
        socket.On("leaveroom", OnLeaveRoom);
        socket.On("connectToRoom", OnConnectToRoom);
        socket.On("playersPos", OnPlayersPos);
        socket.On("playersinfo", OnPlayersInfo);
        socket.On("levelcomplete", OnLevelComplete);
        socket.On("servertime", OnServerTime);
        socket.On("adsupdate", OnAdsUpdate);
        socket.On("trap", OnTrap);
        socket.On("info", OnInfo);
        socket.On("dc", OnDc);
        socket.Close();
        socket.Connect();
    }

    /// <summary>
    /// Only trapIdx drives the game; nick is logged. A missing field throws and is logged rather
    /// than crashing the socket callback.
    /// </summary>
    void OnTrap(SocketIOEvent e)
    {
        Debug.LogWarning("Network OnTrap");
        try
        {
            int trapIdx = (int)e.data["trapIdx"].n;
            string nick = e.data["nick"].str;
            Debug.LogWarning($"Network OnTrap: {trapIdx} {nick}");
            TrapManager.i.OnNetworkTrap(trapIdx);
        }
        catch (System.Exception exc)
        {
            Debug.LogError("Network OnTrap: " + exc.ToString());
        }
    }

    /// <summary>
    /// Android IDs are assigned first and replaced with the iOS set when iosCheck is true, then ad
    /// initialisation waits for consent.
    /// </summary>
    void OnAdsUpdate(SocketIOEvent e)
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

            initAdsWithGDPR();
        }
        catch (System.Exception exc)
        {
            Debug.LogError("Network OnAdsUpdate: " + exc.ToString());
        }
    }
    /// <summary>
    /// Stores the server time together with the local Time.time of receipt. SyncAnims runs even
    /// when parsing failed, using whatever values GameState already holds.
    /// </summary>
    void OnServerTime(SocketIOEvent e)
    {
        try
        {
            double servertime = e.data["time"].n;
            GameState.ServerTime = servertime;
            GameState.ServerTimeChecked = Time.time;
        }
        catch (System.Exception exc)
        {
            Debug.LogError("Network OnServerTime: " + exc.ToString());
        }

        SyncAnims();
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so animations on inactive objects are not
    /// resynced.
    /// </summary>
    public static void SyncAnims()
    {
        ServerTimeAnimSync[] animnSyncs = FindObjectsOfType<ServerTimeAnimSync>();

        if (animnSyncs != null)
        {
            for (int i = 0; i < animnSyncs.Length; i++)
            {
                Debug.LogWarning("SyncAnims: " + animnSyncs[i].gameObject.name);
                animnSyncs[i].SyncAnim();
            }
        }
    }

    /// <summary>
    /// Clears autoConnect before closing, reversing what connect set.
    /// </summary>
    void OnDc(SocketIOEvent obj)
    {
        Debug.LogWarning("OnDc");
        socket.autoConnect = false;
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
            ScoreBoardManager.i.InfoGoster(msg, time, hide);
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.ToString());
        }
    }

    /// <summary>
    /// The result sits under "res". When DieOnLevelComplete is set, any finisher whose nick does
    /// not start with the local ServerNick causes the local player to be treated as fallen. A
    /// prefix match is used because SendLevelComplete may append " [time]" to the nick.
    /// </summary>
    void OnLevelComplete(SocketIOEvent e)
    {
        Debug.Log("OnLevelComplete");
        Debug.Log("GameState.DieOnLevelComplete: " + GameState.DieOnLevelComplete);

        try
        {
            string nick = e.data["res"]["nick"].str;
            float time = (float)e.data["res"]["time"].n;
            int score = (int)e.data["res"]["score"].n;
            ScoreBoardManager.i.MultiLevelSonuAyarla(nick, time, score);

            if (GameState.DieOnLevelComplete)
            {
                Debug.LogWarning("DieOnLevelComplete: nick: " + nick + " Prefs.ServerNick: " + Prefs.ServerNick);
                if(!nick.StartsWith(Prefs.ServerNick))
                    GameState.gameManagerSingle.Olay_OyuncuDustu(null, null);
            }
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.ToString());
        }
    }


    /// <summary>
    /// Each key under "res" is a player id. Cape and effect default to "-" when absent. The local
    /// id and ids that have no avatar yet are skipped, because only OnPlayersPos creates avatars.
    /// cape_str and playereffect_str are fields, so after the loop they hold the last entry parsed.
    /// </summary>
    void OnPlayersInfo(SocketIOEvent e)
    {
        Debug.Log("OnPlayersInfo");
        try
        {
            foreach (string id in e.data["res"].keys)
            {
                string playerId = id;
                string nick = e.data["res"][id]["nick"].str;
                string rank_str = e.data["res"][id]["rank_str"].str;
                int rank_id = (int)e.data["res"][id]["rank_id"].n;
                int score = (int)e.data["res"][id]["score"].n;

                // aboneler ve uye ouncular için cape_str playereffect_str, guncelle ama goremezler
                cape_str="-";
                playereffect_str = "-";

                // Strips the "cape-" prefix that SendPlayerInfo adds: Substring(5) turns
                // "cape-red" into "red". A value without the prefix passes through unchanged.
                if (e.data["res"][id]["cape_str"] != null)
                {
                    cape_str = e.data["res"][id]["cape_str"].str;
                    if (cape_str.StartsWith("cape-"))
                    {
                        cape_str = cape_str.Substring(5);
                    }
                }
                else
                {
                    Debug.LogWarning(nick + " icin cape_str null");
                }


                if (e.data["res"][id]["playereffect_str"] != null)
                {
                    playereffect_str = e.data["res"][id]["playereffect_str"].str;
                    if (playereffect_str.StartsWith("playereffect-"))
                    {
                        // 13 is the length of "playereffect-", so "playereffect-fire" becomes
                        // "fire".
                        playereffect_str = playereffect_str.Substring(13);
                    }
                }
                else
                {
                    Debug.LogWarning(nick + " icin playereffect_str null");
                }


                // The entry is parsed before this check, so the local player's cape and effect
                // still overwrite the shared fields.
                if (playerId == thisPlayerId)
                {
                    continue;
                }

                if (!players.ContainsKey(playerId))
                {
                    // bazen neden OnPlayersPos daha once geliyor?
                    if (!players.ContainsKey(playerId))
                        Debug.Log("OnPlayersInfo yeni player eklenmiyor ama sorun olabilir" + e.data["res"][id]);
                    Debug.LogWarning("OnPlayersInfo players hazir degil '" + playerId + "'");
                    continue;
                }

                GameObject player = players[playerId];
                NetworkPlayer nwp = player.GetComponent<NetworkPlayer>();

                nwp.CanvasAyarla(nick, rank_str, rank_id, score);
                nwp.CapeAyarla(cape_str);
                nwp.PlayerEffectAyarla(playereffect_str);
            }
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.ToString());
        }
    }

    /// <summary>
    /// Entries are identified by their inner "id" field rather than their key. Any field that is
    /// absent keeps the avatar's current value, so a partial update changes only the axes it
    /// carries. Rotation is rebuilt from y and w with x and z set to zero, which is a yaw-only
    /// quaternion: a 90° yaw arrives as y ≈ 0.7071, w ≈ 0.7071.
    /// </summary>
    void OnPlayersPos(SocketIOEvent e)
    {
        try
        {
            foreach (string id in e.data["res"].keys)
            {
                if (e.data["res"][id]["id"].str == thisPlayerId)
                {
                    continue;
                }

                GameObject player;
                NetworkPlayer nwp;

                bool yeniEkleme = false;

                #region playerCreate
                if (!players.ContainsKey(e.data["res"][id]["id"].str))
                {
                    // New avatars start at the origin until the pose below is applied.
                    player = Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);

                    players.Add(e.data["res"][id]["id"].str, player);
                    Debug.Log("yeni player eklendi" + e.data["res"][id]);
                    yeniEkleme = true;
                }
                #endregion


                player = players[e.data["res"][id]["id"].str];
                float x = player.transform.position.x;
                float y = player.transform.position.y;
                float z = player.transform.position.z;
                float lx = player.transform.localPosition.x;
                float ly = player.transform.localPosition.y;
                float lz = player.transform.localPosition.z;

                float ry = player.transform.rotation.y;
                float rw = player.transform.rotation.w;
                // "-" means no parent, matching what Move sends when the transform has none.
                string pr="-";
                if (e.data["res"][id].HasField("x"))
                {
                    x = e.data["res"][id]["x"].f;
                }
                if (e.data["res"][id].HasField("y"))
                {
                    y = e.data["res"][id]["y"].f;
                }
                if (e.data["res"][id].HasField("z"))
                {
                    z = e.data["res"][id]["z"].f;
                }
                if (e.data["res"][id].HasField("lx"))
                {
                    lx = e.data["res"][id]["lx"].f;
                }
                if (e.data["res"][id].HasField("ly"))
                {
                    ly = e.data["res"][id]["ly"].f;
                }
                if (e.data["res"][id].HasField("lz"))
                {
                    lz = e.data["res"][id]["lz"].f;
                }
                if (e.data["res"][id].HasField("ry"))
                {
                    ry = e.data["res"][id]["ry"].f;
                }
                if (e.data["res"][id].HasField("rw"))
                {
                    rw = e.data["res"][id]["rw"].f;
                }
                if (e.data["res"][id].HasField("pr"))
                {
                    pr = e.data["res"][id]["pr"].str;
                }


                // Only a newly created avatar is snapped to the pose. Without this it would slide
                // from the origin toward its first target.
                if (yeniEkleme)
                {
                    // ilk gelen de pozisyonu set edilecek
                    player.transform.position = new Vector3(x, y, z);
                    player.transform.rotation = new Quaternion(0, ry, 0, rw);
                }
                nwp = player.GetComponent<NetworkPlayer>();

                // Existing avatars are only given targets, and NetworkPlayer moves toward them.
                nwp.targetPos = new Vector3(x, y, z);
                nwp.targetRot = new Quaternion(0, ry, 0, rw);

                nwp.targetLocalPos = new Vector3(lx, ly, lz);
                nwp.SetParent(pr);
                // Shows the avatar again after OnLeaveRoom or OnConnectToRoom has hidden it.
                player.SetActive(true);
            }
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.ToString());
        }
    }

    /// <summary>
    /// Hides the avatar but keeps its dictionary entry for reuse.
    /// </summary>
    void OnLeaveRoom(SocketIOEvent e)
    {
        try
        {
            if (players.ContainsKey(e.data["id"].str))
            {
                GameObject go = players[e.data["id"].str];
                go.SetActive(false);
            }
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }
    }

    /// <summary>
    /// Runs on each open. It rejoins the room every time, but because of irInfoGonder the repeating
    /// report is queued only once. The report is queued on UnityMainThreadDispatcher because
    /// InvokeRepeating is a Unity call.
    /// </summary>
    void OnConnected(SocketIOEvent e)
    {
        Debug.Log("connected");

        ConnectToRoom(serverMapIsim);
        
        if (!irInfoGonder)
        UnityMainThreadDispatcher.Instance().Enqueue(()=> {InvokeRepeating("InfoGonder", 15, 15);});

        irInfoGonder = true;
    }

    /// <summary>
    /// thisPlayerId must be set before position events arrive; until then OnPlayersPos treats every
    /// entry as remote. The forced position send follows after 1 second and the info send after 3
    /// seconds.
    /// </summary>
    void OnRegister(SocketIOEvent e)
    {
        try
        {

            Debug.Log("Succesfully registered, with id: " + e.data);
            thisPlayerId = e.data["id"].str;
            Debug.Log("thisPlayerId: " + thisPlayerId);

            UnityMainThreadDispatcher.Instance().Enqueue(() => { Invoke("SendPlayerPos", 1); });
            UnityMainThreadDispatcher.Instance().Enqueue(() => { Invoke("SendPlayerInfo", 3); });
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

    /// <summary>
    /// Hides every active NetworkPlayer when a room join is confirmed. Avatars reappear as position
    /// events arrive for them.
    /// </summary>
    void OnConnectToRoom(SocketIOEvent e)
    {
        try
        {
            Debug.Log("OnConnectToRoom Network.cs: " + e.data["room"].ToString());
            foreach (var item in FindObjectsOfType<NetworkPlayer>())
            {
                item.gameObject.SetActive(false);
            }

        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }
    }

    /// <summary>
    /// Sends only when world position, rotation y or rotation w differs from the last sent value by
    /// more than 0.001. For example, x going from 1.0000 to 1.0005 is not sent, but 1.002 is. Local
    /// position and parent are sent but never compared, so a change in only those is not sent.
    /// </summary>
    public void Move(Transform t)
    {
        try
        {
            float threshold=0.001f;
            bool xMoved = Mathf.Abs(last_x - t.position.x) > threshold;
            bool yMoved = Mathf.Abs(last_y - t.position.y) > threshold;
            bool zMoved = Mathf.Abs(last_z - t.position.z) > threshold;
            bool ryMoved = Mathf.Abs(last_ry - t.rotation.y) > threshold;
            bool rwMoved = Mathf.Abs(last_rw - t.rotation.w) > threshold;

            if (
                xMoved
                ||
                yMoved
                ||
                zMoved
                ||
                ryMoved
                ||
                rwMoved
                )
            {
                JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);

                jSONObject.AddField("x", t.position.x);
                jSONObject.AddField("y", t.position.y);
                jSONObject.AddField("z", t.position.z);
                jSONObject.AddField("lx", t.localPosition.x);
                jSONObject.AddField("ly", t.localPosition.y);
                jSONObject.AddField("lz", t.localPosition.z);
                jSONObject.AddField("ry", t.rotation.y);
                jSONObject.AddField("rw", t.rotation.w);
                jSONObject.AddField("pr", t.parent != null ? t.parent.name : "-"); ;

                // The last values are updated only on a send, so slow drift builds up until it
                // passes the threshold.
                last_x = t.position.x;
                last_y = t.position.y;
                last_z = t.position.z;
                last_ry = t.rotation.y;
                last_rw = t.rotation.w;

                socket.Emit("move", jSONObject);
            }
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }
    }

    /// <summary>
    /// Sends the same payload as Move with no threshold and without updating the last values, so
    /// the next Move still compares against the previous sent pose.
    /// </summary>
    public void MoveForce(Transform t)
    {
        Debug.Log("MoveForce");

        JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);

        jSONObject.AddField("x", t.position.x);
        jSONObject.AddField("y", t.position.y);
        jSONObject.AddField("z", t.position.z);
        jSONObject.AddField("lx", t.localPosition.x);
        jSONObject.AddField("ly", t.localPosition.y);
        jSONObject.AddField("lz", t.localPosition.z);
        jSONObject.AddField("ry", t.rotation.y);
        jSONObject.AddField("rw", t.rotation.w);
        jSONObject.AddField("pr", t.parent != null ? t.parent.name : "-");

        socket.Emit("move", jSONObject);
    }


    /// <summary>
    /// Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4. When the rounded
    /// time is positive, the nick is cut to 15 characters and given a bracketed time for the
    /// server, while chat gets the cut nick without the time. When it is zero, the nick is sent as
    /// is. The raw float time is always sent.
    /// </summary>
    public void SendLevelComplete(string nick, int score, float time)
    {
        Debug.Log("SendLevelComplete");
        JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);
        int timeInt = System.Convert.ToInt32(time);
        string timeStr = TimeManager.RenderTime(timeInt);
        Debug.LogWarning($"SendLevelComplete: {nick} {time} {score} {timeInt} {timeStr}");
        string nickChatUcun = nick;
        if (timeInt > 0)
        {
            if (nick.Length > 15)
            {
                nick = nick.Substring(0, 15);
                nickChatUcun = nick.Substring(0, 15);
            }
            nick = string.Format("{0} [{1}]", nick, timeStr);
        }
        jSONObject.AddField("nick", nick);
        jSONObject.AddField("score", score);
        jSONObject.AddField("time", time);
        socket.Emit("levelcomplete", jSONObject);
        if (chatServer.socket.IsConnected)
            chatServer.SendKing(nickChatUcun.ToString());
    }

    /// <summary>
    /// Uses the same "trap" event name that OnTrap listens for.
    /// </summary>
    public void SendTrapActivated(string nick, int trapIdx)
    {
        Debug.LogWarning("++ SendTrapActivated: " + trapIdx);
        JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);

        jSONObject.AddField("nick", nick);
        jSONObject.AddField("trapIdx", trapIdx);
        socket.Emit("trap", jSONObject);
        Debug.LogWarning("-- SendTrapActivated: " + trapIdx);
    }

    /// <summary>
    /// Scheduled from OnRegister so other players get the position even if the player never moves,
    /// since Move skips unchanged poses.
    /// </summary>
    public void SendPlayerPos()
    {
        Debug.Log("SendPlayerPos(): " + NetworkTransformUpdate.i.player);
        MoveForce(NetworkTransformUpdate.i.player);
    }
    /// <summary>
    /// Also stores rank, nick and score in fields. The "cape-" and "playereffect-" prefixes added
    /// here are what OnPlayersInfo strips.
    /// </summary>
    public void SendPlayerInfo()
    {
        rank_str=GameManagerHelpers.RankBelirle();

        rank_id = GameManagerHelpers.RankIndexBul(rank_str);

        nick = Prefs.ServerNick;
        score = GameState.ServerScore;

		Debug.Log("SendPlayerInfo");

        JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);
        jSONObject.AddField("nick", nick);
        jSONObject.AddField("rank_str", rank_str);
        jSONObject.AddField("cape_str", "cape-"+InventoryHelpers.aktifCape);
        jSONObject.AddField("playereffect_str", "playereffect-"+InventoryHelpers.aktifPlayerEffect);
        jSONObject.AddField("rank_id", rank_id);
        jSONObject.AddField("score", score);

        socket.Emit("playerinfo", jSONObject);
        Debug.Log(nick + " InventoryHelpers.aktifCape: " + InventoryHelpers.aktifCape);
        Debug.Log(nick + " InventoryHelpers.aktifPlayerEffect: " + InventoryHelpers.aktifPlayerEffect);
    }

    /// <summary>
    /// Failures such as a missing game manager are logged, and the join is then not sent.
    /// </summary>
    void ConnectToRoom(string room)
    {
        try
        {
            Debug.Log("ConnectToRoom: " + room);
            JSONObject jSONObject = new JSONObject(JSONObject.Type.OBJECT);

            jSONObject.AddField("room", room);
            jSONObject.AddField("v", version);
            jSONObject.AddField("c", GameState.gameManagerSingle.totalcoin);

            socket.Emit("joinroom", jSONObject);
        }
        catch (System.Exception exc)
        {
            Debug.LogError(exc.Message);
        }

    }
    /// <summary>
    /// Emits an event with the given name and no payload.
    /// </summary>
    public void SendCommand(string command)
    {
        socket.Emit(command);
    }



    /// <summary>
    /// Starts polling every 5 seconds until consent exists. adsinited is set only by the poll, so
    /// this returns early only after initialisation has succeeded.
    /// </summary>
    public void initAdsWithGDPR()
    {
        if (adsinited)
            return;
        Debug.LogWarning("initAdsWithGDPR");

        UnityMainThreadDispatcher.Instance().Enqueue(() => { InvokeRepeating("routineinitAdsWithGDPR", 5f, 5f); });
    }
    /// <summary>
    /// Once consent is set it initialises ads, marks them done and stops its own repeat; otherwise
    /// it waits for the next tick.
    /// </summary>
    void routineinitAdsWithGDPR()
    {
        Debug.LogWarning("routineinitAdsWithGDPR");
        // reklamlar yüklendi veya kişiselleştirilmiş reklamlar ayarlandı
        if (Advertisements.Instance.UserConsentWasSet()) // A consumer consent have been selected
        {
            adsinited = true;
            Advertisements.Instance.Initialize();
            Debug.LogWarning("routineinitAdsWithGDPR init");
            CancelInvoke("routineinitAdsWithGDPR");
        }
        else
        {
            Debug.LogWarning("routineinitAdsWithGDPR gdpr bekliyor");
        }

    }
}
