/*
 * Shows a randomly picked entry from messages in txt_info, immediately and then every ten seconds,
 * with repeats allowed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuInfoText : MonoBehaviour {
    public Text txt_info;
    public string[] messages;

    // Use this for initialization
    void Start ()
    {        
        InvokeRepeating("ChangeInfoMessage", 0f, 10f);
    }

    void ChangeInfoMessage()
    {
        int rnd_idx = Random.Range(0, messages.Length);
        txt_info.text = messages[rnd_idx];
    }	
}
