/*
 * Keeps the player's coins, wheel credits, owned items and equipped choices in PlayerPrefs: each
 * property reads or writes its key on every access, and only the ItemBilgi reference lives in
 * memory. Owned items form one comma-separated list of integer ids whose range picks the category:
 * below 1000 a knife, 1000 to 1999 a glove, 2000 to 2999 a cape, 3000 and above a player effect.
 * The range offset is removed to index ItemBilgi's price arrays, so ItemBilgi must be assigned
 * before ItemSat or InventoryDuzenle run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class InventoryHelpers
{
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a new player starts at 0 here and in
    /// every int property below.
    /// </summary>
    public static int Coin
    {
        set
        {
            PlayerPrefs.SetInt("coin", value);
        }

        get
        {
            return PlayerPrefs.GetInt("coin");
        }
    }

    public static int WheelCredit
    {
        set
        {
            PlayerPrefs.SetInt("wheelcredit", value);
        }

        get
        {
            return PlayerPrefs.GetInt("wheelcredit");
        }
    }
    public static int WheelCreditSonEklenme
    {
        set
        {
            PlayerPrefs.SetInt("WheelCreditSonEklenme", value);
        }

        get
        {
            return PlayerPrefs.GetInt("WheelCreditSonEklenme");
        }
    }
    public static int WheelCreditBonusSonEklenme
    {
        set
        {
            PlayerPrefs.SetInt("WheelCreditBonusSonEklenme", value);
        }

        get
        {
            return PlayerPrefs.GetInt("WheelCreditBonusSonEklenme");
        }
    }

    /// <summary>
    /// Each get parses a fresh list, so changing the returned list stores nothing until it is
    /// assigned back. A missing or empty stored string gives an empty list, and an empty list is
    /// stored as an empty string.
    /// </summary>
    public static List<int> inventory_idler
    {
        set
        {
            var itemIdlerStr = string.Join(",", value.Select(x => x.ToString()).ToArray());

            Debug.LogWarning("inv: " + itemIdlerStr);
            PlayerPrefs.SetString("inventory", itemIdlerStr);
        }

        get
        {
            var itemIdlerIntArr = new List<int>();
            var itemIdlerStr = PlayerPrefs.GetString("inventory");

            if (itemIdlerStr.Length > 0)
            {
                var itemIdlerStrArr = itemIdlerStr.Split(',');
                foreach (var item in itemIdlerStrArr)
                {
                    itemIdlerIntArr.Add(int.Parse(item));
                }
            }
            return itemIdlerIntArr;
        }
    }

    /// <summary>
    /// Assigned in InventoryManager.Start; ItemSat and InventoryDuzenle index its price arrays.
    /// </summary>
    public static ItemBilgi ItemBilgi;

    /// <summary>
    /// Rebuilds the list without the entry at siraIdx and credits half its category price, rounded
    /// down: glove id 1003 with FiyatlarEldiven[3] of 25 adds 12 coins. A siraIdx outside the list
    /// removes and credits nothing.
    /// </summary>
    public static void ItemSat(int siraIdx)
    {
        var items = new List<int>();

        for (int i = 0; i < inventory_idler.Count; i++)
        {
            if (i != siraIdx)
            {
                items.Add(inventory_idler[i]);
            }
            else
            {
                var itemIdx = inventory_idler[i];

                if (itemIdx < 1000)
                {
                    Debug.LogWarning("Bicak Satiliyor itemIdx: " + itemIdx);

                    Coin = Coin + (ItemBilgi.Fiyatlar[itemIdx] / 2);
                }
                else if((itemIdx >= 1000) && (itemIdx < 2000))
                {
                    Debug.LogWarning("Eldiven Satiliyor itemIdx: " + itemIdx);

                    Coin = Coin + (ItemBilgi.FiyatlarEldiven[(itemIdx- 1000)] / 2);
                }
                else if ((itemIdx >= 2000) && (itemIdx < 3000))
                {
                    Debug.LogWarning("Cape Satiliyor itemIdx: " + itemIdx);
                    Coin = Coin + (ItemBilgi.FiyatlarCape[(itemIdx - 2000)] / 2);
                }
                else
                {
                    Debug.LogWarning("PlayerEffect Satiliyor itemIdx: " + itemIdx);
                    Coin = Coin + (ItemBilgi.FiyatlarPlayerEffect[(itemIdx - 3000)] / 2);
                }
            }
        }
        inventory_idler = items;
    }

    /// <summary>
    /// The new id is appended, then InventoryDuzenle reorders everything, so its final position
    /// depends on its category and price.
    /// </summary>
    public static void InventoryEkle(int itemIdx)
    {
        var items = inventory_idler;
        items.Add(itemIdx);
        inventory_idler = items;
        InventoryDuzenle();
    }

    /// <summary>
    /// Rebuilds in a fixed order: free gloves (price 0) as 1000 plus index, owned gloves, capes and
    /// effects with a nonzero price, then 2000 and 3000, free knives, then owned knives with a
    /// nonzero price. Owned zero-price entries are dropped, so repeats collapse. Example:
    /// FiyatlarEldiven [0,50], Fiyatlar [0,100], FiyatlarCape[0] of 0 turn 1,1001,2000 into
    /// 1000,1001,2000,3000,0,1. Stored SiraIdx positions are not remapped.
    /// </summary>
    public static void InventoryDuzenle()
    {
        var items = new List<int>();
        

        for (int i = 0; i < ItemBilgi.FiyatlarEldiven.Length; i++)
        {
            var fiyat = ItemBilgi.FiyatlarEldiven[i];
            if (fiyat == 0)
            {
                items.Add(i + 1000);
            }
        }

        foreach (var item in inventory_idler)
        {
            var fiyat = 0;

            if(item >= 1000 && item < 2000)
                fiyat = ItemBilgi.FiyatlarEldiven[item - 1000];

            if (item >= 2000 && item < 3000)
                fiyat = ItemBilgi.FiyatlarCape[item - 2000];


            if (item >= 3000)
                fiyat = ItemBilgi.FiyatlarPlayerEffect[item - 3000];


            if (fiyat != 0)
            {
                items.Add(item);
            }
        }
        items.Add(2000);
        items.Add(3000);

        for (int i = 0; i < ItemBilgi.Fiyatlar.Length; i++)
        {
            var fiyat = ItemBilgi.Fiyatlar[i];
            if (fiyat == 0)
            {
                items.Add(i);
            }
        }

        foreach (var item in inventory_idler)
        {
            var fiyat = 0;

            if (item < 1000)
                fiyat = ItemBilgi.Fiyatlar[item];


            if (fiyat != 0)
            {
                items.Add(item);
            }
        }

        inventory_idler = items;
    }

    /// <summary>
    /// Appends knife id 40 once when GameState.SubferInstalled is true; the list is written back in
    /// every case and not reordered, so the id stays last until the next InventoryDuzenle.
    /// </summary>
    public static void SubferKontrol()
    {
        Debug.LogWarning("SubferKontrol GameState.SubferInstalled: " + GameState.SubferInstalled);

        var items = inventory_idler;
        var subferItemIdx = 40;

        if(GameState.SubferInstalled)
        {
            if (!inventory_idler.Contains(subferItemIdx))
            {
                items.Add(subferItemIdx);
            }
        }

        inventory_idler = items;

    }

    /// <summary>
    /// The aktif properties hold the equipped category index (id minus its offset); the SiraIdx
    /// ones hold its position in inventory_idler.
    /// </summary>
    public static int aktifBicak
    {
        set
        {
            PlayerPrefs.SetInt("aktifbicak", value);
        }

        get
        {
            return PlayerPrefs.GetInt("aktifbicak");
        }
    }

    public static int aktifEldiven
    {
        set
        {
            PlayerPrefs.SetInt("aktifeldiven", value);
        }

        get
        {
            return PlayerPrefs.GetInt("aktifeldiven");
        }
    }

    public static int aktifCape
    {
        set
        {
            PlayerPrefs.SetInt("aktifCape", value);
        }

        get
        {
            return PlayerPrefs.GetInt("aktifCape");
        }
    }

    public static int aktifPlayerEffect
    {
        set
        {
            PlayerPrefs.SetInt("aktifPlayerEffect", value);
        }

        get
        {
            return PlayerPrefs.GetInt("aktifPlayerEffect");
        }
    }

    public static int aktifBicakSiraIdx
    {
        set
        {
            PlayerPrefs.SetInt("aktifbicakinvindex", value);
        }

        get
        {
            return PlayerPrefs.GetInt("aktifbicakinvindex");
        }
    }

    public static int aktifEldivenSiraIdx
    {
        set
        {
            PlayerPrefs.SetInt("aktifeldiveninvindex", value);
        }

        get
        {
            return PlayerPrefs.GetInt("aktifeldiveninvindex");
        }
    }

    public static int aktifCapeSiraIdx
    {
        set
        {
            PlayerPrefs.SetInt("aktifCapeSiraIdx", value);
        }

        get
        {
            return PlayerPrefs.GetInt("aktifCapeSiraIdx");
        }
    }

    public static int aktifPlayerEffectSiraIdx
    {
        set
        {
            PlayerPrefs.SetInt("aktifPlayerEffectSiraIdx", value);
        }

        get
        {
            return PlayerPrefs.GetInt("aktifPlayerEffectSiraIdx");
        }
    }

    public static bool debug = true;
    
}
