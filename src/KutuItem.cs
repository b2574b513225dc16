/*
 * Holds the picture, labels and stored background colour of one card in the case strip.
 */
using UnityEngine;
using UnityEngine.UI;

public class KutuItem : MonoBehaviour
{
    public Color bgColor;
    public Image BicakResim;
    public Text txt_isimbase;
    public Text txt_isim;

    public void Yenile()
    {
        this.GetComponent<Image>().color = bgColor;
    }
}
