/*
 * Connects the scene's socket to the server URL held in GameState and joins a room once
 * registered. Start stores itself in GameState, sets the URL before enabling the socket and
 * subscribes to register and disconnected. On register it keeps the player id from the event and
 * emits joinroom with a room named from the map and room values.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using SocketIO;

public class MPManager : MonoBehaviour {
    public SocketIOComponent socket;
    public string thisPlayerId;

    public void MapChanged() {
        Debug.Log("ServerMapIsim: " + GameState.ServerMapIsim);
    }

    public void Start() {
        GameState.MPManager = this;

        socket = GetComponent<SocketIOComponent>();
        socket.url = GameState.ServerURL;
        socket.enabled = true;

        socket.On("register", this.OnRegister);
        socket.On("disconnected", this.OnDisconnected);
    }

    void OnRegister(SocketIOEvent e) {
        try {
            Debug.Log("Succesfully registered, with id: " + e.data);

            thisPlayerId = e.data["id"].str;
            Debug.Log("thisPlayerId: " + thisPlayerId);

            SendRoomInfo();
        } catch (Exception ex) {
            Debug.LogError(ex.ToString());
        }
    }

    void OnDisconnected(SocketIOEvent e) {
        Debug.Log("player disconnected: " + e.data);

        string id = e.data["id"].str;
    }

    public void SendRoomInfo() {
        // E.g. map "Arena" and room "1" give "Arena/1"; Trim removes only outer whitespace, so an
        // empty room still leaves the trailing slash.
        var room = string.Format("{0}/{1}", GameState.ServerMapIsim, GameState.ServerRoom).Trim();

        try {
            Debug.Log("ConnectToRoom: " + room);

            var joinJsonObj = new JSONObject(JSONObject.Type.OBJECT);
            joinJsonObj.AddField("room", room);
            socket.Emit("joinroom", joinJsonObj);
        } catch (Exception ex) {
            Debug.LogError(ex.Message);
        }
    }
}
