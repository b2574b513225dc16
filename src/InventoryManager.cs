/*
 * Owns the inventory panel: it hands ItemBilgi to InventoryHelpers, tidies the stored list, and
 * rebuilds one InventoryItem row per stored id on each Reload, including those triggered by rows
 * after a sale. A coroutine waits for WebOfferWall.ready, then runs SubferKontrol and reloads
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour
{


    public GameObject PanelInventory;
    public GameObject PanelInventoryContent;

    public GameObject InventoryItem;
    public ItemBilgi ItemBilgi;
    public ShopManager shopManager;

    public Text txtTotalItem;
    public Text txtCoin;
    public bool debug = true;



    private void Start()
    {       
        // Must precede InventoryDuzenle and Reload, which index ItemBilgi. StartCoroutine runs up
        // to the first yield at once, so if WebOfferWall.ready is already true, SubferKontrol runs
        // before InventoryDuzenle.
        InventoryHelpers.ItemBilgi = this.ItemBilgi;
        StartCoroutine(GiveawayOfferWebBekle());

        InventoryHelpers.InventoryDuzenle();

        PanelInventory.SetActive(false);
        PanelInventory.transform.localPosition = Vector3.zero;

        Reload();
    }


    IEnumerator GiveawayOfferWebBekle()
    {
        // Polls once per frame until the flag is set.
        while (!WebOfferWall.ready)
        {
            yield return null;
        }

        InventoryHelpers.SubferKontrol();

        Reload();
    }

    public void Reload()
    {
        txtTotalItem.text = string.Format("items: {0}", InventoryHelpers.inventory_idler.Count);
        txtCoin.text = InventoryHelpers.Coin.ToString();

        PanelBosalt();
        PanelDoldur();
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so old rows remain under the content object
    /// while PanelDoldur appends new ones.
    /// </summary>
    private void PanelBosalt()
    {
        foreach (Transform t in PanelInventoryContent.transform)
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Maps each id to a category and index by its range, e.g. 2005 becomes Cape with index 5;
    /// SetParent with false keeps the prefab's local layout.
    /// </summary>
    private void PanelDoldur()
    {
        for (int i = 0; i < InventoryHelpers.inventory_idler.Count; i++)
        {
            var item = InventoryHelpers.inventory_idler[i];

            var go = Instantiate(InventoryItem);
            InventoryItem inventoryItem = go.GetComponent<InventoryItem>();

            if (item < 1000)
            {
                inventoryItem.KutuItemTipi = KutuItemTipi.Knife;
                inventoryItem.itembilgiIdx = item;
            }
            else if ((item >= 1000) && (item < 2000))
            {
                inventoryItem.KutuItemTipi = KutuItemTipi.Glove;
                inventoryItem.itembilgiIdx = item - 1000;
            }
            else if ((item >= 2000) && (item < 3000))
            {
                inventoryItem.KutuItemTipi = KutuItemTipi.Cape;
                inventoryItem.itembilgiIdx = item - 2000;
            }
            else
            {
                inventoryItem.KutuItemTipi = KutuItemTipi.PlayerEffect;
                inventoryItem.itembilgiIdx = item - 3000;
            }

            inventoryItem.inventoryManager = this;
            inventoryItem.siraIdx          = i;
            go.transform.SetParent(PanelInventoryContent.transform, false);
        }
    }

    public void On_PanelInventoryKapatClicked()
    {
        print("On_PanelInventoryKapatClicked");
        PanelInventory.SetActive(false);
    }

    public void On_ShopClicked()
    {
        GameState.mainMenuManager.RefreshGiveaway();
        shopManager.Reload();
        PanelInventory.SetActive(false);
        shopManager.PanelShop.SetActive(true);
    }
    private void OnApplicationFocus()
    {
        
    }
}
