/*
 * Builds and runs the shop list. Reload refreshes the InventoryManager on the same GameObject,
 * removes the old shop rows, rebuilds them from ItemBilgi's name and price arrays and shows the
 * coin balance. Each row is a ShopItem instance tagged with one integer index, and its range picks
 * the category: below 1000 for base items, the 1000s for gloves, the 2000s for capes and 3000 and
 * up for player effects. SatinAlDene turns that index back into a price and a name, charges
 * InventoryHelpers.Coin, and rebuilds the list whether or not the purchase succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public GameObject ShopContent;
    public GameObject ShopItem;
    public ItemBilgi ItemBilgi;
    public GameObject PanelShop;
    public Text txt_Coin;
    public InventoryManager inv;
    /// <summary>
    /// The rows now on show, kept so that ButonlariGuncelle can pass a new coin balance to each one
    /// without a rebuild.
    /// </summary>
    List<ShopItem> itemler = new List<ShopItem>();
    private void Start()
    {
        // The panel is centred and hidden here; On_PanelAcClicked shows it later.
        PanelShop.transform.localPosition = Vector3.zero;
        PanelShop.SetActive(false);
        Reload();
    }

    public void Reload()
    {
        inv = this.GetComponent<InventoryManager>();
        inv.Reload();
        ShopBosalt();
        ShopHazirla();
        txt_Coin.text = InventoryHelpers.Coin.ToString();
    }

    public void ShopBosalt()
    {
        // Only children that carry a ShopItem are destroyed, so any other objects placed under
        // ShopContent stay.
        foreach (Transform ca in ShopContent.transform)
        {
            ShopItem sc = ca.GetComponent<ShopItem>();
            if (sc)
            {
                Destroy(ca.gameObject);
            }
        }
        itemler.Clear();
    }

    void ShopItemEkle(int i)
    {
        // Base items priced at zero or less are left out of the shop, while the other categories
        // skip only an exact zero.
        if (ItemBilgi.Fiyatlar[i] <= 0)
            return;
        GameObject ca = Instantiate(ShopItem);
        ShopItem sc = ca.GetComponent<ShopItem>();
        sc.shopManager = this;
        sc.bicakIdx = i;
        sc.PlayerCoin = InventoryHelpers.Coin;
        itemler.Add(sc);
        sc.bgColor = Color.black;
        // Passing false keeps the prefab's local layout instead of keeping its world position
        // under the new parent.
        ca.transform.SetParent(ShopContent.transform, false);
    }

    void ShopHazirla()
    {
        // Categories are added in the order player effects, capes, base items, Hand Spinner base
        // items, then gloves. Each is walked from its last index down, so three capes are added as
        // 2, 1, 0.
        for (int i = ItemBilgi.IsimlerPlayerEffect.Length - 1; i >= 0; i--)
        {
            if (ItemBilgi.FiyatlarPlayerEffect[i] == 0)
                continue;

            GameObject ca = Instantiate(ShopItem);
            ShopItem sc = ca.GetComponent<ShopItem>();
            sc.shopManager = this;
            // The 3000 offset marks a player effect, and SatinAlDene takes it off again, so index
            // 2 becomes 3002 and is priced from FiyatlarPlayerEffect[2].
            sc.bicakIdx = 3000 + i;
            sc.PlayerCoin = InventoryHelpers.Coin;
            itemler.Add(sc);
            sc.bgColor = Color.black;
            ca.transform.SetParent(ShopContent.transform, false);
        }
        for (int i = ItemBilgi.IsimlerCape.Length - 1; i >= 0; i--)
        {
            if (ItemBilgi.FiyatlarCape[i] == 0)
                continue;

            GameObject ca = Instantiate(ShopItem);
            ShopItem sc = ca.GetComponent<ShopItem>();
            sc.shopManager = this;
            sc.bicakIdx = 2000 + i;
            sc.PlayerCoin = InventoryHelpers.Coin;
            itemler.Add(sc);
            sc.bgColor = Color.black;
            ca.transform.SetParent(ShopContent.transform, false);
        }

        // These loops take their length from Isimler but read IsimlerBase, so IsimlerBase must be
        // at least as long. The two passes put every base item without "Hand Spinner" in its name
        // before all that have it.
        for (int i = (ItemBilgi.Isimler.Length - 1); i >= 0; i--)
        {
            if (ItemBilgi.IsimlerBase[i].Contains("Hand Spinner"))
                continue;
            ShopItemEkle(i);
        }
        for (int i = (ItemBilgi.Isimler.Length - 1); i >= 0; i--)
        {
            if (!ItemBilgi.IsimlerBase[i].Contains("Hand Spinner"))
                continue;
            ShopItemEkle(i);
        }

        for (int i = ItemBilgi.IsimlerEldiven.Length - 1; i >= 0; i--)
        {
            if (ItemBilgi.FiyatlarEldiven[i] == 0)
                continue;

            GameObject ca = Instantiate(ShopItem);
            ShopItem sc = ca.GetComponent<ShopItem>();
            sc.shopManager = this;
            sc.bicakIdx = 1000 + i;
            sc.PlayerCoin = InventoryHelpers.Coin;
            itemler.Add(sc);
            sc.bgColor = Color.black;
            ca.transform.SetParent(ShopContent.transform, false);
        }
    }

    public bool SatinAlDene(int bicakIdx)
    {
        int fiyat;
        // The ranges decode the row index. For example, 2005 falls in 2000 to 2999, so the price
        // is FiyatlarCape[5], and any index from 3000 up reads the player-effect array.
        if (bicakIdx < 1000)
            fiyat = ItemBilgi.Fiyatlar[bicakIdx];
        else if (bicakIdx >= 1000 && bicakIdx < 2000)
            fiyat = ItemBilgi.FiyatlarEldiven[bicakIdx - 1000];
        else if (bicakIdx >= 2000 && bicakIdx < 3000)
            fiyat = ItemBilgi.FiyatlarCape[bicakIdx - 2000];
        else
            fiyat = ItemBilgi.FiyatlarPlayerEffect[bicakIdx - 3000];

        string itemName;
        if (bicakIdx < 1000)
            itemName = ItemBilgi.IsimlerBase[bicakIdx] + " " + ItemBilgi.Isimler[bicakIdx];
        else if (bicakIdx >= 1000 && bicakIdx < 2000)
            itemName = "Glove " + ItemBilgi.IsimlerEldiven[bicakIdx - 1000];
        else if (bicakIdx >= 2000 && bicakIdx < 3000)
            itemName = "Cape " + ItemBilgi.IsimlerCape[bicakIdx - 2000];
        else
            itemName = "PlayerEffect " + ItemBilgi.IsimlerPlayerEffect[bicakIdx - 3000];



        // A balance equal to the price is enough, so 150 coins buy a 150 item and leave 0. The
        // item is added to the inventory before the coins are taken off.
        if (InventoryHelpers.Coin >= fiyat)
        {
            InventoryHelpers.InventoryEkle(bicakIdx);
            InventoryHelpers.Coin -= fiyat;
            txt_Coin.text = InventoryHelpers.Coin.ToString();
            // The rebuild gives each new row the updated balance through PlayerCoin.
            ShopBosalt();
            ShopHazirla();

            if (MainMenuScript.i != null)
            {
                MainMenuScript.i.pnlBuyComplete.SetActive(true);
                // ___ and ### are replaced with the item name and the price, for example "You have
                // bought Cape Red for 200".
                string txtContent = "You have bought ___ for ###";
                txtContent = txtContent.Replace("___", itemName);
                txtContent = txtContent.Replace("###", fiyat.ToString());
                MainMenuScript.i.txtpnlBuyCompleteDesc.text = txtContent;
            }
            return true;
        }
        // A failed purchase still rebuilds the list, and if a main menu is present it shows the
        // buy-coins popup instead.
        ShopBosalt();
        ShopHazirla();
        if (MainMenuScript.i != null)
        {
            MainMenuScript.i.pnlBuyCoinPopup.SetActive(true);
        }
        return false;
    }

    public void ButonlariGuncelle()
    {
        print("ButonlariGuncelle");
        foreach (ShopItem sh in itemler)
        {
            sh.PlayerCoin = InventoryHelpers.Coin;
            sh.ButonRenkAyarla();
            print("b: " + sh);
        }
    }

    public void On_PanelKapatClicked()
    {
        PanelShop.SetActive(false);
    }
    public void On_PanelAcClicked()
    {
        PanelShop.SetActive(true);
    }
    /// <summary>
    /// Runs InventoryHelpers.SubferKontrol and InventoryDuzenle before the giveaway refresh and
    /// inv.Reload, then swaps the shop panel for the inventory panel. It relies on inv, which
    /// Reload sets from Start.
    /// </summary>
    public void On_InventoryClicked()
    {
        Debug.Log("On_InventoryClicked");
        InventoryHelpers.SubferKontrol();
        InventoryHelpers.InventoryDuzenle();

        GameState.mainMenuManager.RefreshGiveaway();

        inv.Reload();
        inv.PanelInventory.SetActive(true);
        PanelShop.SetActive(false);
    }
}
