/*
 * Applies the stored music and effects settings each time the object is enabled, with this
 * object's AudioSource as the music source and Player's AudioSource as the effects source.
 */
using UnityEngine;

class SesTercihKontrol : MonoBehaviour
{
    public GameObject Player;

    void OnEnable()
    {
        // Only the exact string "False" turns a setting off; a missing key reads as an empty
        // string, so both settings default to on.
        bool b_music = (PlayerPrefs.GetString("b_music") == "False") ? false : true;
        bool b_fx = (PlayerPrefs.GetString("b_fx") == "False") ? false : true;

        AudioSource audioMusic = GetComponent<AudioSource>();
        AudioSource audioFx = Player.GetComponent<AudioSource>();

        if (b_music == false)
        {
            audioMusic.enabled = false;
            audioMusic.volume = 0;
        }
        else
        {
            audioMusic.enabled = true;
            audioMusic.volume = 1;
        }

        if (b_fx == false)
        {
            audioFx.enabled = false;
        }
        else
        {
            audioFx.enabled = true;
        }

    }
}
