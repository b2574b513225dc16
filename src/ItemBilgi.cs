/*
 * Holds the item catalog as inspector-filled arrays indexed by category index, plus box drop data,
 * and maps a knife's base name to a model id.
 */
using UnityEngine;


public enum KutuItemTipi
{
    Knife = 0,
    Glove = 1,
    Cape = 2,
    PlayerEffect = 3,
    Bp = 4
}

public class ItemBilgi : MonoBehaviour
{
    public string[] IsimlerBaseTekil;

    public string[] IsimlerBase;

    public string[] Isimler;

    public string[] IsimlerEldiven;

    public string[] IsimlerCape;
    public string[] IsimlerPlayerEffect;
    public int[] Fiyatlar;
    public int[] FiyatlarEldiven;
    public int[] FiyatlarCape;
    public int[] FiyatlarPlayerEffect;
    public Material[] Materials;
    public Material[] MaterialsSap;
    public Material[] MaterialsSpinnerEk;

    public string[] MaterialPathEldivenler;
    public Sprite[] Resimler;
    public Sprite[] ResimlerGlove;
    public Sprite[] ResimlerCape;
    public Sprite[] ResimlerPlayerEffect;

    public int[] Kuru1Olasilik;
    public int[] KutuEldivenOlasiliklar;
    public int[] KutuSpinnerOlasiliklar;

    public int[] KutuBpler;
    public int[] KutuBpOlasilik;

    public Sprite[] KutuBpResimler;
    public Sprite KutuRareResim;

    public float KutuBicakOlasilik;
    public float KutuEldivenOlasilik;
    public float KutuSpinnerOlasilik;

    public int KutuFiyatBicak;
    public int KutuFiyatEldiven;
    public int KutuFiyatSpinner;

    /// <summary>
    /// Returns the first index whose IsimlerBaseTekil entry equals IsimBase exactly,
    /// case-sensitive; KnifeController uses it to index Modeller and to pick the animator trigger
    /// name, so those must line up. No match throws.
    /// </summary>
    public int ModelIdGetir(string IsimBase)
    {
        for (int i = 0; i < IsimlerBaseTekil.Length; i++)
        {
            if (IsimlerBaseTekil[i].Equals(IsimBase))
                return i;
        }
        throw new System.Exception("Model Id bulunamadi");
    }

}
