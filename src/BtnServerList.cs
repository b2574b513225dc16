/*
 * Drives one entry of a server list through its own socket. Start subscribes to the socket events,
 * pings the server every second and asks for the player count every five seconds, showing the
 * latest ping, a running average and the count in labels. Pressing the entry stores its URL and
 * name in ServerListManager, closes all sockets and loads the Menu scene a second later.
 */
using System;
using SocketIO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtnServerList : MonoBehaviour
{
    public SocketIO.SocketIOComponent socket;
    public Text txt_name, txt_players, txt_ping, txt_pingavg;
    DateTime pingSentAt;
    public int pingsay;
    public double avgping = 999;

    // Use this for initialization
    void Start()
    {
        socket.On("open", this.OnConnected);
        socket.On("register", this.OnRegister);
        socket.On("disconnected", this.OnDisconnected);
        socket.On("pongg", this.OnPongg);
        socket.On("totalplayer", this.OnTotalPlayer);

        // Both start at once, repeating every 1 and 5 seconds.
        InvokeRepeating("pingtest", 0, 1);
        InvokeRepeating("gettotalplayer", 0, 5);
    }

    void OnTotalPlayer(SocketIOEvent e)
    {
        txt_players.text = e.data["res"] + " players";
    }

    private void OnPongg(SocketIOEvent obj)
    {
        // Measured from the time of the latest pingg sent, which pingtest overwrites each second.
        TimeSpan ts = DateTime.Now - pingSentAt;
        txt_ping.text = "ping: " + ts.TotalMilliseconds.ToString("0.00");

        pingsay++;
        var val = ts.TotalMilliseconds;
        var smoothFactor = 1 / (float)pingsay;

        // With a weight of 1/pingsay this is the plain mean of all pings: the first pong gives the
        // starting 999 weight 0, so pings of 40 then 60 give 40 then 50.
        avgping = avgping * (1 - smoothFactor) + val * smoothFactor;
        txt_pingavg.text = "avg: " + avgping.ToString("0.00");
    }

    public void pingtest()
    {
        pingSentAt = DateTime.Now;
        socket.Emit("pingg");
    }

    public void gettotalplayer()
    {
        socket.Emit("totalplayer");
    }

    public void On_BtnServerList()
    {
        ServerListManager.SelectedServerAdress = socket.url;
        ServerListManager.SelectedServerName = txt_name.text;
        ServerListManager.CloseAllSockets();
        Invoke("LoadMenu", 1f);
    }

    void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    void OnConnected(SocketIOEvent e)
    {
        Debug.Log("connected");

        Debug.Log("totalplayer");
        socket.Emit("totalplayer");
    }

    void OnRegister(SocketIOEvent e)
    {
        try
        {
            Debug.Log("Succesfully registered, with id: " + e.data);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }

    void OnDisconnected(SocketIOEvent e)
    {
        Debug.Log("player disconnected: " + e.data);

        string id = e.data["id"].str;
    }
}
