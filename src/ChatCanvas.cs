/*
 * Shows chat lines as children of this object, with the newest at the top, and removes each line
 * after DestroyTime seconds. Start clears any child placeholders and sets the static instance that
 * AddChat uses, so AddChat needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatCanvas : MonoBehaviour {
    public GameObject chatTextItem;

    public static ChatCanvas i;

    private float DestroyTime = 10;

    // Use this for initialization
    void Start () {
        i = this;
        foreach (Transform child in transform)// clean childs
        {
            Destroy(child.gameObject);
        }
    }

    public static void AddChat(string type, string data, string nick, string numb)
    {
        GameObject chatItem = Instantiate(i.chatTextItem);
        ChatTextItem chatItemClass = chatItem.GetComponent<ChatTextItem>();

        chatItem.transform.SetParent(i.transform, false);
        // Sibling index 0 puts the newest line above the older ones.
        chatItem.transform.SetSiblingIndex(0);

        // The type selects a colored prefix for the line. An unknown type leaves the prefab's own
        // text, but the line is still timed for removal.
        if (type == "notification")
        {
            chatItemClass.chatText.text = "<color=#0066ffff>Notification:</color>" + data;
        }

        if (type == "info")
        {
            chatItemClass.chatText.text = "<color=#18ff00FF>Info:</color>" + data;
        }

        if (type == "king")
        {
            chatItemClass.chatText.text = "<color=#FFCD00FF>New King:</color> " + data;
        }

        if (type == "msg")
        {
            chatItemClass.chatText.text = "<color=#ff00baFF>"+nick+"</color><color=#000000ff>#"+ numb + ":</color> " + data;
        }

        chatItemClass.StartDestroy(i.DestroyTime);
    }

}
