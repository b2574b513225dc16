/*
 * Moves the scene's socket to another server: it closes the socket, sets the new URL and
 * reconnects one second later, showing the URL's leading part in a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnServer : MonoBehaviour
{
    SocketIO.SocketIOComponent socket;
    Text txt_server;

    // Use this for initialization
    void Start()
    {
        socket = FindObjectOfType<SocketIO.SocketIOComponent>();
        txt_server = GameObject.Find("txt_server").GetComponent<Text>();
    }

    public void On_BtnServer(string server)
    {
        socket.Close();
        socket.url = server;
        // Drops any pending connect, so several clicks within a second connect only to the last
        // chosen server.
        CancelInvoke();
        Invoke("connect", 1f);
    }

    void connect()
    {
        // Shows the text before the first "socket" in the URL; the URL must contain that word,
        // since IndexOf gives -1 otherwise and Substring throws.
        txt_server.text = socket.url.Substring(0, socket.url.IndexOf("socket"));
        socket.Connect();
    }
}
