/*
 * Writes the room name from each "connectToRoom" socket event into txt_room.
 */
using UnityEngine;
using UnityEngine.UI;
using SocketIO;

public class RoomTxt : MonoBehaviour
{
    public Text txt_room;
    private static SocketIOComponent socket;
    // Use this for initialization
    void Start()
    {

        socket = GetComponent<SocketIOComponent>();
        // Listens on this object's own SocketIOComponent, so only that socket's events update the
        // text.
        socket.On("connectToRoom", OnConnectToRoom);
    }

    void OnConnectToRoom(SocketIOEvent e)
    {
        Debug.Log("OnConnectToRoom RoomxTxt.cs: " + e.data["room"].ToString());
        txt_room.text = e.data["room"].ToString();
    }

}
