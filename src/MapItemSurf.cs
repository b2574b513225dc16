/*
 * Surf map button: a click passes this item and its map index to the main menu manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapItemSurf : MonoBehaviour
{
    public int MapIdx;
    public Text Isim;
    public Image Resim;
    public void On_SurfMapClicked()
    {
        GameState.mainMenuManager.OnBtnSurfClicked(this, MapIdx);
    }
}
