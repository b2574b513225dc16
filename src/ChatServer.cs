/*
 * Connects to a Socket.IO chat server over a websocket and joins a room named after the current
 * game server and map. Start keeps the socket off and schedules ConnectChat one second later.
 * ConnectChat builds the room name from GameState, registers the event handlers and connects; on
 * open, the handler joins the room and begins reporting the app version and coin total. Incoming
 * notification, info, message and king events are trimmed and passed to ChatCanvas.AddChat, and
 * ChatInputSend sends typed text with the player's nick. If no game server matches, the send
 * button is hidden and no connection is made.
 */
using UnityEngine;
using SocketIO;
using System;
using System.Net.Sockets;
using UnityEngine.UI;

public class ChatServer : MonoBehaviour {

        public SocketIOComponent socket;

    public string gameServerName;

	public GameObject btnSendMessage;

    public static string urlServer;
    private string serverIptext = "wschat.game.example";

    private string serverIpport = "39900";

    private string serverMapName;

    public ChatCanvas chatCanvas;

    string version;

    public static ChatServer i;

    bool irInfoGonder;

    public InputField m_InputField;

    /// <summary>
    /// serverMapName is still unset at this point, so a name built here ends in a bare dash;
    /// ConnectChat builds it again once the map is known.
    /// </summary>
    private void Awake() {
        GetServerName();
        i = this;
    }

    void Start()
    {
        // The socket does nothing until ConnectChat sets the URL and enables it.
        this.socket.enabled = false;
        socket.autoConnect = false;

        version = Application.version;
        ConnectWait(1);
    }

    void InfoGonder()
    {
        Debug.LogWarning("ChatServer InfoGonder: " + version + " c: " + GameState.gameManagerSingle.totalcoin);

        var info = new JSONObject(JSONObject.Type.OBJECT);
        info.AddField("v", version);
        info.AddField("c", GameState.gameManagerSingle.totalcoin);

        socket.Emit("updateinfo", info);

    }

    public void ConnectChat()
    {
        serverMapName = GameState.ServerMapIsim;
        GetServerName();

        // gameServerName is empty only if no GameServers entry has ever matched ServerURL.
        if (string.IsNullOrEmpty(gameServerName))
        {
            Debug.Log("chat offline mod");
            btnSendMessage.SetActive(false);
            return;
        }
       urlServer = "ws://"+ serverIptext + ":" + serverIpport + "/socket.io/?EIO=4&transport=websocket";

        socket.url = urlServer;
        socket.enabled = true;
        socket.autoConnect = true;

        socket.On("open", OnConnected);
        socket.On("disconnected", OnDisconnected);

        socket.On("chatinfo", OnChatInfo);
        socket.On("chatmessage", OnChatMessage);
        socket.On("chatking", OnChatKing);
        socket.On("notification", OnChatNotification);

        socket.On("dc", OnDc);

        // Closing first drops any earlier connection before connecting with the current URL.
        socket.Close();
        socket.Connect();
    }

    private void OnDc(SocketIOEvent obj)
    {
        Debug.LogWarning("OnDc");
        // A dc event turns off auto-reconnect before closing, so the socket stays closed.
        socket.autoConnect = false;
        socket.Close();
    }

    void OnConnected(SocketIOEvent e)
    {
        Debug.Log("ChatServer connected");
        ConnectRoom(gameServerName);

        // The flag stops the InfoGonder schedule from starting again on a later reconnect.
        // InvokeRepeating is queued through UnityMainThreadDispatcher so it runs on Unity's main
        // thread: the first report goes out 5 seconds later, then one every 15 seconds.
        if (!irInfoGonder)
        {
            UnityMainThreadDispatcher.Instance().Enqueue(() =>
            {
                InvokeRepeating("InfoGonder", 5, 15);
            });
        }
        irInfoGonder = true;

    }

    void OnChatNotification(SocketIOEvent e)
    {
        try
        {
            // If the field is missing, reading .str throws. The error is only logged, and the
            // event shows nothing.
            string noti = e.data["noti"].str;
            Debug.Log("notification: " + noti.ToString());
            ChatCanvas.AddChat("notification", noti.ToString(), string.Empty, string.Empty);
        }
        catch (Exception error)
        {
            Debug.LogError(error.ToString());
        }
    }

    void OnChatInfo(SocketIOEvent e)
    {
        try
        {
            string info = e.data["info"].str;
            Debug.Log("chat online: " + info.ToString());
            ChatCanvas.AddChat("info", info.ToString(), string.Empty, string.Empty);
        }
        catch (Exception error)
        {
            Debug.LogError(error.ToString());
        }
    }
    void OnChatMessage(SocketIOEvent e)
    {
        try
        {
            string msg = e.data["msg"].str;
            string nick = e.data["nick"].str;
            string numb = e.data["numb"].str;
            string nickFinal = nick;
            // The nick is cut to 15 characters and the message to 80, so a 100-character message
            // shows its first 80.
            if (nick.Length > 15) nickFinal = nick.Substring(0, 15);
            Debug.Log("chat message: " + msg.ToString());
            Debug.Log("chat nick: " + nickFinal.ToString());

            string msgFinal = msg;
            if (msg.Length > 80) msgFinal = msg.Substring(0, 80);

            ChatCanvas.AddChat("msg", msgFinal.ToString(), nickFinal, numb);
        }
        catch (Exception error)
        {
            Debug.LogError(error.ToString());
        }
    }

    void OnChatKing(SocketIOEvent e)
    {
        try
        {
            string newking = e.data["newking"].str;
            Debug.Log("new king: " + newking.ToString());

            string king = newking;
            // The king name gets the same 15-character limit as a chat nick.
            if (newking.Length > 15) king = newking.Substring(0, 15);

            ChatCanvas.AddChat("king", king.ToString(), string.Empty, string.Empty);
        }
        catch (Exception error)
        {
            Debug.LogError(error.ToString());
        }
    }

    void OnDisconnected(SocketIOEvent e)
    {
        Debug.Log("ChatServer disconnected");
    }

    public void ConnectWait(float  wait)
    {
        // ConnectChat runs after wait seconds; Start passes 1.
        Invoke("ConnectChat", wait);
    }

    public void GetServerName()
    {
        // With no server list, or an empty one, gameServerName keeps its previous value.
        if (GameState.GameServers == null)
            return;

        if (GameState.GameServers.Count == 0)
            return;
            
        // Each server whose url equals ServerURL overwrites the name, so the last match wins. For
        // example, server S1 on map M2 gives S1-M2.
        foreach (GameServer server in GameState.GameServers)
        {
            if(GameState.ServerURL == server.url)
            {
                gameServerName = server.name+"-"+ serverMapName;
                    Debug.Log(gameServerName + " Chat Room");
            }

        }
    }

    void ConnectRoom(string chatroom)
    {
        try
        {
            Debug.Log("CHAT Room: " + chatroom);

            // The join payload carries the room plus the same version and coin fields that
            // updateinfo sends.
            var info = new JSONObject(JSONObject.Type.OBJECT);
            info.AddField("chatroom", chatroom);
            info.AddField("v", version);
            info.AddField("c", GameState.gameManagerSingle.totalcoin);
            socket.Emit("joinchat", info);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
        
    }

    public void SendKing(string king)
    {
            var info = new JSONObject(JSONObject.Type.OBJECT);
            info.AddField("newking", king);
            socket.Emit("chatking", info);
    }

    public void SendMessage(string msg, string nick)
    {
        var info = new JSONObject(JSONObject.Type.OBJECT);
        info.AddField("msg", msg);
        info.AddField("nick", nick);
        socket.Emit("chatmessage", info);
    }

    public void ChatInputFocus()
    {
        m_InputField.ActivateInputField();
    }

	public void ChatInputSend()
    {
        string msg = m_InputField.text.ToString();

        // Empty input sends nothing, but the field is still cleared afterwards.
        if (m_InputField.text.Length > 0) {
            string name = Prefs.ServerNick;

            // The outgoing nick is cut to 15 characters, the same limit applied to incoming nicks.
            if (Prefs.ServerNick.Length > 15)
                name = Prefs.ServerNick.Substring(0, 15);

            SendMessage(msg, name);
            m_InputField.DeactivateInputField();

        }

        m_InputField.text = string.Empty;

    }
}
