/*
 * Drives one row of the inventory list: InventoryManager sets its category, category index and
 * list position right after instantiating it, and Start then fills the sprite, names and sell
 * price from ItemBilgi. Selling removes the entry through InventoryHelpers.ItemSat, clears the
 * equipped slot of that category and has the manager rebuild every row. Clicking stores this row
 * as the equipped item of its category and moves the highlight to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour
{
    public Color bgColor;
    public Image BicakResim;
    /// <summary>
    /// Two references are used: ItemBilgi feeds sprites and names, itemBilgi feeds prices, so both
    /// must be assigned.
    /// </summary>
    public ItemBilgi ItemBilgi;

    public int itembilgiIdx;
    public Text txt_isimbase;
    public Text txt_isim;
    public Text txt_fiyatSat;
    public ItemBilgi itemBilgi;
    public GameObject btnSat;

    public KutuItemTipi KutuItemTipi;
    public InventoryManager inventoryManager;

    private Color btnColor;
    Image bg;

    public Color SeciliColor;

    /// <summary>
    /// Position in InventoryHelpers.inventory_idler, set by InventoryManager.PanelDoldur; selling
    /// removes by this position.
    /// </summary>
    public int siraIdx;

    private int satisFiyat;

    /// <summary>
    /// Runs after PanelDoldur has set the fields, since Start follows Instantiate. The sell price
    /// is half the category price rounded down, so a price of 1 shows 0 BP and hides the sell
    /// button; a type with no branch, such as Bp, also stays at 0.
    /// </summary>
    private void Start()
    {
        bg = GetComponent<Image>();
        bgColor = bg.color;

        if (this.KutuItemTipi == KutuItemTipi.Knife)
        {
            BicakResim.sprite = this.ItemBilgi.Resimler[this.itembilgiIdx];
            txt_isimbase.text = this.ItemBilgi.IsimlerBase[this.itembilgiIdx];
            txt_isim.text = this.ItemBilgi.Isimler[this.itembilgiIdx];

            satisFiyat = this.itemBilgi.Fiyatlar[itembilgiIdx] / 2;
        }
        if (this.KutuItemTipi == KutuItemTipi.Glove)
        {
            BicakResim.sprite = this.ItemBilgi.ResimlerGlove[this.itembilgiIdx];
            txt_isimbase.text = "Glove";
            txt_isim.text = this.ItemBilgi.IsimlerEldiven[this.itembilgiIdx];

            satisFiyat = this.itemBilgi.FiyatlarEldiven[itembilgiIdx] / 2;
        }

        if (this.KutuItemTipi == KutuItemTipi.Cape)
        {

            BicakResim.sprite = this.ItemBilgi.ResimlerCape[this.itembilgiIdx];
            txt_isimbase.text = "Cape";
            txt_isim.text = this.ItemBilgi.IsimlerCape[this.itembilgiIdx];

            satisFiyat = this.itemBilgi.FiyatlarCape[itembilgiIdx] / 2;
        }

        if (this.KutuItemTipi == KutuItemTipi.PlayerEffect)
        {

            BicakResim.sprite = this.ItemBilgi.ResimlerPlayerEffect[this.itembilgiIdx];
            txt_isimbase.text = "Player Effect";
            txt_isim.text = this.ItemBilgi.IsimlerPlayerEffect[this.itembilgiIdx];

            satisFiyat = this.itemBilgi.FiyatlarPlayerEffect[itembilgiIdx] / 2;
        }

        txt_fiyatSat.text = string.Format("{0} BP", satisFiyat);

        if (satisFiyat == 0)
        {
            btnSat.SetActive(false);
        }

        // On start only knife rows shown by a manager get the highlight.
        if (inventoryManager != null && this.KutuItemTipi == KutuItemTipi.Knife && (this.siraIdx == InventoryHelpers.aktifBicakSiraIdx))
            bg.color = SeciliColor;
    }

    /// <summary>
    /// The equipped slot of this category resets to 0 even if another row was equipped, and Reload
    /// rebuilds every row because positions after the sold entry shift down by one.
    /// </summary>
    public void ItemSat()
    {
        gameObject.SetActive(false);

        InventoryHelpers.ItemSat(this.siraIdx);

        inventoryManager.txtTotalItem.text = string.Format("items: {0}", InventoryHelpers.inventory_idler.Count);
        inventoryManager.txtCoin.text      = InventoryHelpers.Coin.ToString();

        if (KutuItemTipi == KutuItemTipi.Knife)
        {
            InventoryHelpers.aktifBicakSiraIdx = 0;
            InventoryHelpers.aktifBicak        = 0;
        }

        if (KutuItemTipi == KutuItemTipi.Glove)
        {
            InventoryHelpers.aktifEldivenSiraIdx   = 0;
            InventoryHelpers.aktifEldiven          = 0;
        }

        if (KutuItemTipi == KutuItemTipi.Cape)
        {
            InventoryHelpers.aktifCape = 0;
            InventoryHelpers.aktifCapeSiraIdx = 0;
        }

        if (KutuItemTipi == KutuItemTipi.PlayerEffect)
        {
            InventoryHelpers.aktifPlayerEffect = 0;
            InventoryHelpers.aktifPlayerEffectSiraIdx = 0;
        }
        inventoryManager.Reload();
    }

    public void On_InventoryItemClicked()
    {
        print("On_InventoryItemClicked");
        print("itembilgiIdx: " + this.itembilgiIdx);

        SeciliAyarla();
    }

    /// <summary>
    /// Every sibling with an Image is painted with this row's bgColor, captured in Start, before
    /// this row takes SeciliColor, so only this row stays highlighted.
    /// </summary>
    void SeciliAyarla()
    {
        if (this.KutuItemTipi == KutuItemTipi.Knife)
        {
            Debug.LogWarning("+++ SeciliAyarla Knife | siraidx: " + this.siraIdx + " | itembilgiIdx: " + this.itembilgiIdx);

            InventoryHelpers.aktifBicakSiraIdx = this.siraIdx;
            InventoryHelpers.aktifBicak        = this.itembilgiIdx;
        }

        if (this.KutuItemTipi == KutuItemTipi.Glove)
        {
            Debug.LogWarning("+++ SeciliAyarla Glove | siraidx: " + this.siraIdx + " | itembilgiIdx: " + this.itembilgiIdx);
            InventoryHelpers.aktifEldivenSiraIdx = this.siraIdx;
            InventoryHelpers.aktifEldiven        = this.itembilgiIdx;
        }

        if (this.KutuItemTipi == KutuItemTipi.Cape)
        {
            InventoryHelpers.aktifCapeSiraIdx = this.siraIdx;
            InventoryHelpers.aktifCape        = this.itembilgiIdx;
            Debug.LogWarning("+++ SeciliAyarla Cape | aktifCape: " + InventoryHelpers.aktifCape + " | aktifCapeSiraIdx: " + InventoryHelpers.aktifCapeSiraIdx);
        }

        if (this.KutuItemTipi == KutuItemTipi.PlayerEffect)
        {
            InventoryHelpers.aktifPlayerEffectSiraIdx = this.siraIdx;
            InventoryHelpers.aktifPlayerEffect        = this.itembilgiIdx;
            Debug.LogWarning("+++ SeciliAyarla PlayerEffect | PlayerEffect: " + InventoryHelpers.aktifPlayerEffect + " | aktifPlayerEffectSiraIdx: " + InventoryHelpers.aktifPlayerEffectSiraIdx);
        }

        foreach (Transform t in transform.parent)
        {
            Image img = t.gameObject.GetComponent<Image>();
            if (img)
            {
                img.color = bgColor;
            }
        }
        bg.color = SeciliColor;
    }
}
