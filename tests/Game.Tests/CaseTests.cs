/*
 * Exercises the case screens, the lucky wheel, case odds, selling and inventory order through the
 * menu harness: Menu starts the main menu, Do sends text commands such as click, wait, key and
 * text, and Engine.Run advances frames. Most tests enter a screen through Open, which clicks the
 * menu's case button with a kind name, then press manager methods and animation-end hooks by
 * object and method name and check texts, prefs and inventory. Ad-free state is static, so the
 * constructor clears it before each test and the theory that sets it clears it again at its end.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CaseTests : MenuHarness
    {
        public CaseTests()
        {
            GameState.RemoveAdsActive = false;
        }

        /// <summary>Opens a case screen with the menu's case buttons, ads initialised as the menu's consent would online.</summary>
        void Open(string kind)
        {
            Menu();
            Advertisements.Instance.Initialize();
            Do("click MainMenu loadKutuScene " + kind);
            Engine.Run(2);
        }

        [Fact]
        public void KnifeCaseTakesItsPriceLaysOut50ItemsAndGivesThe48th()
        {
            // The coins equal the knife case's price, 1500, as the button text shows afterwards,
            // so after paying the balance is 0 plus the prize, which is why the coin total must
            // equal the prize's number.
            InventoryHelpers.Coin = 1500;
            Open("knife");
            Assert.Equal("KNIFE CASE", Do("text txtHeader"));
            Do("click KutuAcManager KutuAc");
            Do("wait 0.1");
            var items = Engine.FindAny("KutuAcContent").transform;
            Assert.Equal(50, items.childCount);
            // Of the 50 items laid out, index 47 (the 48th) is the one awarded.
            var prize = items.GetChild(47).GetComponent<KutuItem>();
            Assert.Equal("BP Coin", prize.txt_isimbase.text);
            Assert.Equal(int.Parse(prize.txt_isim.text), InventoryHelpers.Coin);
            Do("click PanelKutuAnim KutuAnimasyonBittiKontrol.AnimasyonBitti");
            Assert.Equal(prize.txt_isim.text, Do("text txt_coin"));
            Assert.Equal("1500", Do("text txtBtnKutuAc"));
            Assert.Equal(Color.gray, Get<Image>("BtnKutuAc").color);
            Do("key Escape");
            Do("wait 0.1");
            Assert.StartsWith("active: mainmenu", Do("scene"));
        }

        [Fact]
        public void BoosterCaseGivesAKnifeShownInTheKnifeViewAtTheAnimationsEnd()
        {
            // One booster case in prefs makes the button read "1x BOOSTER CASE"; opening it takes
            // the count to 0 and the button then shows the play-time requirement.
            Prefs.BoostCaseCount = 1;
            Open("booster");
            Assert.Equal("BOOSTER CASE", Do("text txtHeader"));
            Assert.Equal("1x BOOSTER CASE", Do("text txtBtnKutuAc"));
            Do("click KutuAcManager KutuAc");
            Do("wait 0.1");
            Assert.Equal(0, Prefs.BoostCaseCount);
            Assert.Equal("Rare Item", Engine.FindAny("KutuAcContent").transform.GetChild(47).GetComponent<KutuItem>().txt_isimbase.text);
            int id = InventoryHelpers.inventory_idler.Last();
            // The knife view stays hidden until the animation-end hook, which then shows the drawn
            // knife's name, base name and the model object named by the lowercased base name.
            Assert.False(Engine.FindAny("PanelBicakSahne").activeSelf);
            Do("click PanelKutuAnim KutuAnimasyonBittiKontrol.AnimasyonBitti");
            var items = InventoryHelpers.ItemBilgi;
            Assert.Equal(items.Isimler[id], Do("text txtIsim"));
            Assert.Equal(items.IsimlerBase[id], Do("text txtIsimBase"));
            Assert.True(Engine.FindAny(items.IsimlerBase[id].ToLowerInvariant()).activeSelf);
            Assert.Equal("PLAY 20:00 TO GET BOOSTER CASE", Do("text txtBtnKutuAc"));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ExtraFreeCasesComeWithAVideoOrAtOnceForAdFreePlayersAndOpenCases(bool adFree)
        {
            // Without ad-free the click only starts a video, so ExtraCase stays 0 until the 0.1 s
            // wait; ad-free players get all 3 at once.
            GameState.RemoveAdsActive = adFree;
            Open("knife");
            Assert.Equal(adFree ? "GET 3 FREE CASE" : "GET 3 FREE CASE WITH VIDEO AD", Do("text txtBtnExtraCase"));
            Do("click UnityAdsManagerKutu OnShowAdClicked");
            Assert.Equal(adFree ? 3 : 0, Prefs.ExtraCase);
            Do("wait 0.1");
            Assert.Equal(3, Prefs.ExtraCase);
            Assert.Equal("EXTRA CASE: 3", Do("text txtBtnExtraCase"));
            // Either 01:00 or 00:59 is accepted, since a second may pass between the grant and the
            // read.
            Assert.Matches("^GET 3 FREE CASE IN 0(1:00|0:59)$", Do("text txtBtnExtraCaseBanner"));
            // With cases in stock the same button opens one instead of fetching more: 3 becomes 2
            // and the paid open button is hidden.
            Do("click UnityAdsManagerKutu OnShowAdClicked");
            Assert.Equal(2, Prefs.ExtraCase);
            Assert.False(Engine.FindAny("BtnKutuAc").activeSelf);
            GameState.RemoveAdsActive = false;
        }

        [Fact]
        public void TheFirstWheelSpinComesWithAVideoAndGivesTheSlotsPrize()
        {
            Open("wheel");
            Assert.Same(UnityEngine.Object.FindObjectOfType<ChartBoostManagerWheel>(), GameState.ChartBoostManagerWheel);
            Assert.Equal("00:00:00", Do("text txt_nextbonus"));
            Assert.Equal("NO WHEEL CREDIT", Do("text txtBtnKutuAc"));
            Assert.True(Engine.FindAny("btn_extraspin").activeSelf);
            // Without wheel credit the spin does nothing and the wheel stays at 0 degrees.
            Do("click LuckyWheelManager On_BtnLuckyWheel");
            Assert.Equal(0f, Engine.FindAny("imgWheel").transform.eulerAngles.z);
            // The rewarded video grants a spin that is used at once: credit ends at 0, the
            // extra-spin button hides and the 20-minute bonus timer starts.
            Do("click btn_extraspin ReklamButtonManagerUnity.ShowRewardBasedVideo");
            Do("wait 1");
            Assert.Equal(0, InventoryHelpers.WheelCredit);
            Assert.False(Engine.FindAny("btn_extraspin").activeSelf);
            Assert.Equal("00:20:00", Do("text txt_nextbonus"));
            Assert.Equal("You must play 20:00 minutes to turn the wheel.", Do("text txt_bonusdesc"));
            // The 12 slots are 30 degrees wide with centres offset by 15, so 195 degrees gives
            // (195 − 15) / 30 = 6; rounding absorbs small drift in the final angle.
            int slot = (int)Math.Round((Engine.FindAny("imgWheel").transform.eulerAngles.z - 15) / 30);
            Assert.Equal("bp500", UnityEngine.Object.FindObjectOfType<LuckyWheelManager>().WheelItemTipleri[slot]);
            // The coins are already in the inventory while the text still shows 0 until the
            // animation-end hook.
            Assert.Equal((500, "0"), (InventoryHelpers.Coin, Do("text txt_coin")));
            Do("click imgWheel LuckyWheelAnimasyonBittiKontrol.AnimasyonBitti");
            Assert.Equal("500", Do("text txt_coin"));
        }

        [Theory]
        [InlineData(KutuCesidi.Knife)]
        [InlineData(KutuCesidi.Glove)]
        [InlineData(KutuCesidi.Spinner)]
        public void CaseOddsAreCumulativeAndDrawEachItemByItsWeight(KutuCesidi kind)
        {
            Open(kind.ToString().ToLowerInvariant());
            var items = InventoryHelpers.ItemBilgi;
            int[] w = kind == KutuCesidi.Glove ? items.KutuEldivenOlasiliklar : kind == KutuCesidi.Spinner ? items.KutuSpinnerOlasiliklar : items.Kuru1Olasilik;
            // The expected table is an exclusive prefix sum: weights {3, 0, 5} give {0, 3, 3} and
            // a total of 8, and the case screen's manager and a fresh OlasilikManager must both
            // build it.
            var cumulative = w.Select((_, i) => w.Take(i).Sum()).ToArray();
            Assert.Equal(cumulative, KutuAcManager.i.OlasilikKumulatif);
            Assert.Equal(w.Sum(), KutuAcManager.i.OlasilikToplam);
            var odds = new OlasilikManager { ItemBilgi = items };
            odds.BaslangicDegerleriniAyarla();
            Assert.Equal(cumulative, odds.OlasilikKumulatif);
            var counts = new int[w.Length];
            for (int n = 0; n < 5000; n++) counts[odds.RastgeleItemId()]++;
            // Each share must be within 0.02 of weight over total, so a weight of 5 in 8 (0.625)
            // allows about 3025 to 3225 hits of 5000; a zero weight, whose start equals the next
            // item's, must never be drawn.
            for (int i = 0; i < w.Length; i++)
                Assert.True(w[i] == 0 ? counts[i] == 0 : Math.Abs(counts[i] / 5000.0 - (double)w[i] / w.Sum()) < 0.02, "item " + i);
        }

        [Theory]
        [InlineData(5, 2375)]
        [InlineData(1003, 1250)]
        [InlineData(2001, 1500)]
        [InlineData(3002, 3000)]
        public void SellingAnItemAddsHalfThePriceFromItsIdsRange(int id, int coins)
        {
            // The coins start at 0, so the balance is half the item's price: id 5 gives 2375 of
            // 4750, 1003 gives 1250 of 2500, 2001 gives 1500 of 3000, 3002 gives 3000 of 6000.
            Menu();
            InventoryHelpers.inventory_idler = new() { 1, id };
            // The argument is a list index: selling index 1 removes the second entry and leaves
            // the item with id 1.
            InventoryHelpers.ItemSat(1);
            Assert.Equal(coins, InventoryHelpers.Coin);
            Assert.Equal(new[] { 1 }, InventoryHelpers.inventory_idler);
        }

        [Fact]
        public void TheInventoryKeepsFreeGlovesThenOtherItemsThenDefaultsThenKnivesByIdRange()
        {
            Menu();
            InventoryHelpers.inventory_idler = new() { 5, 1003, 0, 2001, 1001, 2000 };
            // Adding 3002 also brings in 1000 and 3000, which were not listed, and groups
            // everything: 1000, 1001, 1003, then 2001 and 3002, then 2000 and 3000, then 0 and 5.
            InventoryHelpers.InventoryEkle(3002);
            Assert.Equal(new[] { 1000, 1001, 1003, 2001, 3002, 2000, 3000, 0, 5 }, InventoryHelpers.inventory_idler);
        }
    }
}
