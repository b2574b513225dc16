/*
 * Map button handler: a click stores this item's difficulty in GameState, then passes the item and
 * its map index to the main menu manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapItem : MonoBehaviour
{
    public int MapIdx;
    public Text Isim;
    public Image Resim;
    public OyunSeviye seviye;
    public GameObject btnPro;
    public GameObject btnEasy;

    public void On_MapClicked()
    {
        GameState.OyunSeviye = seviye;
        GameState.mainMenuManager.OnBtnCasualClicked(this, MapIdx);
    }
}
