/*
 * Sends the assigned player transform through Network.i.Move on a repeating timer, and forces a
 * send with MoveForce when a "connectToRoom" event arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using SocketIO;

public class NetworkTransformUpdate : MonoBehaviour
{
    public Transform player;

    public static NetworkTransformUpdate i;
    private Text txt_rate;
    private SocketIOComponent socket;
    private float interval = 0.1f;

    void Start()
    {
        i = this;

        this.socket = GetComponent<SocketIOComponent>();

        InvokeRepeating("UpdatePos", 0, interval);

        GameObject txtrateobj = GameObject.Find("txt_rate");
        if (txtrateobj)
        {
            this.txt_rate = txtrateobj.GetComponent<Text>();
        }

        this.setRate(10);

        socket.On("connectToRoom", OnConnectToRoom);
    }

    void OnConnectToRoom(SocketIO.SocketIOEvent e)
    {
        // A malformed event, or a missing Network or player, is only logged.
        try
        {
            Debug.Log("OnConnectToRoom NetworkTransformUpdate.cs: " + e.data["room"].ToString());
            Network.i.MoveForce(player.transform);
        }
        catch (Exception ec)
        {
            Debug.LogError(ec.Message);
        }
    }

    void UpdatePos()
    {
        Network.i.Move(player.transform);
    }

    /// <summary>
    /// Converts sends per second into a period (10 gives 0.1 s) and restarts the timer.
    /// CancelInvoke first stops every pending invoke on this component.
    /// </summary>
    public void setRate(int rate)
    {
        Debug.Log("setRate: " + rate);
        this.interval = 1f / rate;
        //repeatrate ile kulturel mantik
        CancelInvoke();
        InvokeRepeating("UpdatePos", 0, interval);
    }

}
