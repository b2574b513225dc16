/*
 * Drives the menu scene through the harness commands to test the shop and the inventory. For the
 * shop it checks the listing, the greyed buy buttons, buying with too few and with enough coin,
 * and the refresh. For the inventory it checks loading from PlayerPrefs, equipping, selling and
 * switching panels. Coin lives in InventoryHelpers and is read back from the shown texts.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : MenuHarness
    {
        /// <summary>
        /// The 0.1 s wait after each command lets the handler's UI updates land before the next
        /// assert.
        /// </summary>
        void Click(string target)
        {
            Do("click " + target);
            Do("wait 0.1");
        }

        /// <summary>
        /// Rows are taken below the named content object, and the index-based asserts below depend
        /// on their order.
        /// </summary>
        static T[] Items<T>(string content) where T : Component => Engine.FindAny(content).GetComponentsInChildren<T>();

        [Fact]
        public void ShopListsPricedItemsGreysOutAndBuys()
        {
            Menu(("coin", 5000));
            // Closing and reopening leaves earlier layouts behind, so what follows checks the
            // listing after a reopen.
            Click("Shop InventoryManager.On_ShopClicked");
            Click("Shop ShopManager.On_PanelKapatClicked");
            Click("Shop ShopManager.On_PanelAcClicked");
            Assert.True(On("PanelShop"));
            var shop = Items<ShopItem>("ShopContent");
            // Expected order is 3003 to 2001, then 34 down to 1, then 41 down to 35, then 1007
            // down to 1002: 54 rows.
            var ids = new[] { 3003, 3002, 3001, 2004, 2003, 2002, 2001 }.Concat(Enumerable.Range(1, 34).Reverse())
                .Concat(Enumerable.Range(35, 7).Reverse()).Concat(Enumerable.Range(1002, 6).Reverse());
            Assert.Equal(ids, shop.Select(s => s.bicakIdx));
            Assert.Equal("9000 PlayerEffect Halo", string.Join(" ", shop[0].txt_fiyat.text, shop[0].txt_isimbase.text, shop[0].txt_isim.text));
            // With 5000 coin, a row is grey exactly when its price is above 5000.
            Assert.All(shop, s => Assert.Equal(int.Parse(s.txt_fiyat.text) > 5000, s.btn_satinal_bg.color == Color.gray));

            // The first row costs 9000, above the 5000 held, so the coin popup opens and no coin
            // is taken.
            Click("/Canvas/PanelShop/ShopContent/ShopItem(Clone) ShopItem.On_SatinalTiklandi");
            Assert.Equal((true, false, 5000), (On("pnlBuyCoinPopup"), On("pnlBuyComplete"), InventoryHelpers.Coin));
            // 9500 minus the 9000 price leaves 500, which the next assert expects.
            InventoryHelpers.Coin = 9500;
            Click("/Canvas/PanelShop/ShopContent/ShopItem(Clone) ShopItem.On_SatinalTiklandi");
            Assert.Equal((true, 500, "500"), (On("pnlBuyComplete"), InventoryHelpers.Coin, Text("txtShopCoin")));
            Assert.Equal("You have bought PlayerEffect Halo for 9000", Text("txtBuyCompleteDesc"));
            Assert.Contains(3003, InventoryHelpers.inventory_idler);
            // With 500 left, every row in the rebuilt list is grey.
            Assert.All(Items<ShopItem>("ShopContent"), s => Assert.Equal(Color.gray, s.btn_satinal_bg.color));
            int refreshed = 0; // the refresh reaches the rows shown, not those of earlier layouts
            // One log line starting "b: " is counted per refreshed row.
            Application.logMessageReceived += (text, stack, type) => refreshed += text.StartsWith("b: ") ? 1 : 0;
            Click("Shop ShopManager.ButonlariGuncelle");
            Assert.Equal(Items<ShopItem>("ShopContent").Length, refreshed);
        }

        [Fact]
        public void InventoryListsSelectsSellsAndSwitchesToTheShop()
        {
            PlayerPrefs.SetString("inventory", "5,1003,2001");
            Menu();
            Click("Shop ShopManager.On_InventoryClicked");
            Assert.Equal((true, false, "items: 8"), (On("PanelInventory"), On("PanelShop"), Text("txtTotalItem")));
            // Loading yields eight entries. Index 3 holds 2001 and index 7 holds 5, the rows
            // clicked below.
            Assert.Equal(new[] { 1000, 1001, 1003, 2001, 2000, 3000, 0, 5 }, InventoryHelpers.inventory_idler);
            var items = Items<InventoryItem>("InventoryContent");
            Assert.Equal("Bayonet Frost 2375 BP", string.Join(" ", items[7].txt_isimbase.text, items[7].txt_isim.text, items[7].txt_fiyatSat.text));
            items[3].On_InventoryItemClicked();
            items[7].On_InventoryItemClicked();
            // Row 3 sets the cape values and row 7 sets the knife values, each with its list
            // index.
            Assert.Equal((1, 3, 5, 7), (PlayerPrefs.GetInt("aktifCape"), PlayerPrefs.GetInt("aktifCapeSiraIdx"), PlayerPrefs.GetInt("aktifbicak"), PlayerPrefs.GetInt("aktifbicakinvindex")));
            // After both clicks, only row 7 shows SeciliColor.
            Assert.Equal(new[] { 7 }, items.Select((item, i) => (item, i)).Where(x => x.item.GetComponent<UnityEngine.UI.Image>().color == items[7].SeciliColor).Select(x => x.i));

            // Selling the equipped knife adds its 2375 to coin and drops the count to 7. It also
            // resets aktifbicak to 0, while aktifCape stays 1.
            items[7].ItemSat();
            Do("wait 0.1");
            Assert.Equal((2375, "2375", "items: 7"), (InventoryHelpers.Coin, Text("txtInventoryCoin"), Text("txtTotalItem")));
            Assert.Equal((0, 1), (PlayerPrefs.GetInt("aktifbicak"), PlayerPrefs.GetInt("aktifCape")));
            Assert.Equal(7, Items<InventoryItem>("InventoryContent").Length);
            Click("Shop InventoryManager.On_ShopClicked");
            Assert.Equal((false, true), (On("PanelInventory"), On("PanelShop")));
        }
    }
}
