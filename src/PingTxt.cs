/*
 * Measures round-trip time: once per second it records the send time and emits "pingg", and each
 * "pongg" reply shows the elapsed milliseconds.
 */
using UnityEngine;
using UnityEngine.UI;
using SocketIO;
using System;

public class PingTxt : MonoBehaviour
{

    public Text txt_ping;

    private System.DateTime pingSentAt;
    private static SocketIOComponent socket;

    // Use this for initialization
    void Start()
    {
        socket = GetComponent<SocketIOComponent>();

        socket.On("pongg", OnPongg);

        InvokeRepeating("pingtest", 0, 1);
    }

    void OnPongg(SocketIOEvent e)
    {
        // Only one send time is kept, so a reply is timed from the latest ping; 42.5 ms shows as
        // "ping: 42.50".
        TimeSpan timeSpan = DateTime.Now - pingSentAt;
        this.txt_ping.text = "ping: " + timeSpan.TotalMilliseconds.ToString("0.00");
    }

    public void pingtest()
    {
        //gpd ten pinggg at. gelen pingi say
        pingSentAt = DateTime.Now;
        socket.Emit("pingg");
    }

}
