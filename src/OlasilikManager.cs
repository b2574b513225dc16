/*
 * Does weighted random selection for box and wheel prizes. BaslangicDegerleriniAyarla turns each
 * weight list in ItemBilgi into a table of running start values plus a total. The draw methods
 * pick a random number below that total and scan the table from the end for the first start it
 * reaches. GameState.KutuCesidi chooses the table, rare type and rare chance at call time, so
 * callers set it before drawing. RastgeleItemYadaBP first decides between a rare item and a coin
 * amount, then draws within that group.
 */
using UnityEngine;

public class OlasilikManager
{
    /// <summary>
    /// Each entry holds the sum of all earlier weights, e.g. weights 5, 3, 2 give 0, 5, 8 with a
    /// total of 10.
    /// </summary>
    public int[] bicakOlasilikKumulatif;
    public int[] bpOlasilikKumulatif;
    public int[] eldivenOlasilikKumulatif;
    public int[] spinnerOlasilikKumulatif;

    public int bicakOlasilikToplam = 0;
    public int bpOlasilikToplam = 0;
    public int eldivenOlasilikToplam = 0;
    public int spinnerOlasilikToplam = 0;

    public ItemBilgi ItemBilgi;

    /// <summary>
    /// Threshold for RastgeleItemYadaBP, where a roll above it yields the rare item: a value of 0.9
    /// gives roughly a 10% rare chance. Any other box kind returns 0, which makes the rare branch
    /// almost certain.
    /// </summary>
    public float KutuOlasilik
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Knife)
            {
                return ItemBilgi.KutuBicakOlasilik;
            }
            if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
                return ItemBilgi.KutuEldivenOlasilik;
            }
            if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
                return ItemBilgi.KutuSpinnerOlasilik;
            }
            return 0;
        }
    }

    /// <summary>
    /// Spinner boxes report Knife, so ItemBilgiGetir fills spinner draws from the knife lists.
    /// </summary>
    public KutuItemTipi RareItemTipi
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Knife)
            {
                return KutuItemTipi.Knife;
            }
            if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
                return KutuItemTipi.Glove;
            }
            if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
                return KutuItemTipi.Knife;
            }
            return KutuItemTipi.Bp;
        }
    }

    /// <summary>
    /// Null for any kind other than knife, glove or spinner, so RastgeleItemId needs one of those
    /// three set.
    /// </summary>
    public int[] OlasilikKumulatif
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Knife)
            {
                return bicakOlasilikKumulatif;
            }
            else if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
                return eldivenOlasilikKumulatif;
            }
            else if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
                return spinnerOlasilikKumulatif;
            }
            return null;
        }
    }

    public int OlasilikToplam
    {
        get
        {
            if (GameState.KutuCesidi == KutuCesidi.Knife)
            {
                return bicakOlasilikToplam;
            }
            if (GameState.KutuCesidi == KutuCesidi.Glove)
            {
                return eldivenOlasilikToplam;
            }
            if (GameState.KutuCesidi == KutuCesidi.Spinner)
            {
                return spinnerOlasilikToplam;
            }
            return 0;
        }
    }

    /// <summary>
    /// Builds the prefix-sum tables; until this runs the arrays are null and no draw can be made.
    /// </summary>
    public void BaslangicDegerleriniAyarla()
    {
        bicakOlasilikToplam = 0;
        bpOlasilikToplam = 0;
        bicakOlasilikKumulatif = new int[ItemBilgi.Kuru1Olasilik.Length];
        bpOlasilikKumulatif = new int[ItemBilgi.KutuBpOlasilik.Length];
        eldivenOlasilikKumulatif = new int[ItemBilgi.KutuEldivenOlasiliklar.Length];
        spinnerOlasilikKumulatif = new int[ItemBilgi.KutuSpinnerOlasiliklar.Length];

        for (int i = 0; i < ItemBilgi.Kuru1Olasilik.Length; i++)
        {
            bicakOlasilikKumulatif[i] = bicakOlasilikToplam;
            bicakOlasilikToplam += ItemBilgi.Kuru1Olasilik[i];
        }
        for (int i = 0; i < ItemBilgi.KutuBpOlasilik.Length; i++)
        {
            bpOlasilikKumulatif[i] = bpOlasilikToplam;
            bpOlasilikToplam += ItemBilgi.KutuBpOlasilik[i];
        }
        for (int i = 0; i < ItemBilgi.KutuEldivenOlasiliklar.Length; i++)
        {
            eldivenOlasilikKumulatif[i] = eldivenOlasilikToplam;
            eldivenOlasilikToplam += ItemBilgi.KutuEldivenOlasiliklar[i];
        }
        for (int i = 0; i < ItemBilgi.KutuSpinnerOlasiliklar.Length; i++)
        {
            spinnerOlasilikKumulatif[i] = spinnerOlasilikToplam;
            spinnerOlasilikToplam += ItemBilgi.KutuSpinnerOlasiliklar[i];
        }
    }

    /// <summary>
    /// Fills display data for an index returned by RastgeleItemId. Gloves take their name from
    /// IsimlerEldiven and reuse the first knife image. When the current kind is neither knife nor
    /// glove, the returned object keeps its default fields.
    /// </summary>
    public KutuItemBilgi ItemBilgiGetir(int itemId)
    {
        KutuItemBilgi itemBilgi = new KutuItemBilgi();

        if (RareItemTipi == KutuItemTipi.Knife)
        {
            itemBilgi.id = itemId;
            itemBilgi.isim = ItemBilgi.Isimler[itemId];
            itemBilgi.isimBase = ItemBilgi.IsimlerBase[itemId];
            itemBilgi.resim = ItemBilgi.Resimler[itemId];
            itemBilgi.tip = KutuItemTipi.Knife;
        }

        if (RareItemTipi == KutuItemTipi.Glove)
        {
            itemBilgi.id = itemId;
            itemBilgi.isim = ItemBilgi.IsimlerEldiven[itemId];
            itemBilgi.isimBase = "Glove";
            itemBilgi.resim = ItemBilgi.Resimler[0];
            itemBilgi.tip = KutuItemTipi.Glove;
        }

        return itemBilgi;
    }

    /// <summary>
    /// With weights 5, 3, 2 (starts 0, 5, 8, total 10), a roll of 7 fails against 8 and passes 5,
    /// returning index 1. Because the scan runs from the end, a zero-weight entry, whose start
    /// equals the next one's, is never returned. Since the first start is 0, -1 comes back only for
    /// an empty table.
    /// </summary>
    public int RastgeleItemId()
    {
        int rndOlasilik = UnityEngine.Random.Range(0, OlasilikToplam);

        for (int i = OlasilikKumulatif.Length - 1; i >= 0; --i)
        {
            int kumulatif = OlasilikKumulatif[i];

            if (rndOlasilik >= kumulatif)
            {
                return i;
            }
        }
        return -1;
    }
    public KutuItemBilgi RastgeleItemYadaBP()
    {
        KutuItemBilgi bilgi = new KutuItemBilgi();
        float rndOlasilik = UnityEngine.Random.Range(0f, 1f);

        if (rndOlasilik > KutuOlasilik)
        {
            bilgi.tip = this.RareItemTipi;
            bilgi.id = this.RastgeleItemId();
            bilgi.isim = string.Empty;
            bilgi.isimBase = "Rare Item";
            bilgi.resim = ItemBilgi.KutuRareResim;
        }
        else
        {
            bilgi.tip = KutuItemTipi.Bp;
            // Coin amounts use the same prefix-sum scan over the BP weights; KutuBpler and
            // KutuBpResimler are indexed in parallel with those weights.
            int rndPuan = UnityEngine.Random.Range(0, bpOlasilikToplam);

            for (int i = bpOlasilikKumulatif.Length - 1; i >= 0; --i)
            {
                int kumulatif = bpOlasilikKumulatif[i];
                if (rndPuan >= kumulatif)
                {
                    bilgi.isim = ItemBilgi.KutuBpler[i].ToString();
                    bilgi.isimBase = "Bhop Point";
                    bilgi.bp = ItemBilgi.KutuBpler[i];
                    bilgi.resim = ItemBilgi.KutuBpResimler[i];
                    break;
                }
            }
        }

        return bilgi;
    }
}
