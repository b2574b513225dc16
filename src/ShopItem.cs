/*
 * Fills one shop entry's picture, price and names from ItemBilgi by index, greys the buy button
 * when the price is above PlayerCoin, and removes itself when ShopManager accepts the purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
	public Color bgColor;
	public Image itemResim;
	public ItemBilgi ItemBilgi;
	public int bicakIdx;
	public Text txt_fiyat;
	public Text txt_isimbase;
	public Text txt_isim;
	public Image btn_satinal_bg;
	public ShopManager shopManager;
	public int PlayerCoin;

	private Color btnColor;
	
	void Start ()
	{
		btnColor = btn_satinal_bg.color;

		if (itemResim) {

			// Index ranges choose the arrays: below 1000 the base arrays, 1000–1999 gloves,
			// 2000–2999 capes, and 3000 and up player effects, each offset back to zero, so 2004
			// shows ResimlerCape[4].
			if (bicakIdx < 1000) {
				itemResim.sprite = ItemBilgi.Resimler [bicakIdx];
				txt_fiyat.text = ItemBilgi.Fiyatlar [bicakIdx].ToString ();
				
				txt_isimbase.text = ItemBilgi.IsimlerBase [bicakIdx];
				txt_isim.text = ItemBilgi.Isimler [bicakIdx];
			} else if (bicakIdx < 2000 && bicakIdx >= 1000) {
				itemResim.sprite = ItemBilgi.ResimlerGlove [bicakIdx - 1000];
				txt_fiyat.text = ItemBilgi.FiyatlarEldiven [bicakIdx - 1000].ToString ();
				txt_isimbase.text = "Glove";
				txt_isim.text = ItemBilgi.IsimlerEldiven [bicakIdx - 1000];
			} else if (bicakIdx < 3000 && bicakIdx >= 2000) {
				itemResim.sprite = ItemBilgi.ResimlerCape [bicakIdx - 2000];
				txt_fiyat.text = ItemBilgi.FiyatlarCape [bicakIdx - 2000].ToString ();
				txt_isimbase.text = "Cape";
				txt_isim.text = ItemBilgi.IsimlerCape [bicakIdx - 2000];
			} else {
				itemResim.sprite = ItemBilgi.ResimlerPlayerEffect [bicakIdx - 3000];
				txt_fiyat.text = ItemBilgi.FiyatlarPlayerEffect [bicakIdx - 3000].ToString ();
				txt_isimbase.text = "PlayerEffect";
				txt_isim.text = ItemBilgi.IsimlerPlayerEffect [bicakIdx - 3000];
			}

			ButonRenkAyarla();
		}
		
	}

	public void ButonRenkAyarla(){
		// The price is read back from the label that Start filled, and btnColor is captured only
		// in Start, so this needs Start to have run; a price equal to the coins keeps the normal
		// colour.
		int fiyat = int.Parse (txt_fiyat.text);
		if(fiyat > PlayerCoin){
			btn_satinal_bg.color = Color.gray;
		}else{
			btn_satinal_bg.color = btnColor;
		}
	}

	public void On_SatinalTiklandi(){
		if (shopManager.SatinAlDene (bicakIdx))
			Destroy(gameObject);
	}
}
