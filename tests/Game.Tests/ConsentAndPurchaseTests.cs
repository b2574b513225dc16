/*
 * Checks the consent prompt, which depends on the culture current when the menu starts, and
 * purchases, whose outcome the tests choose through the static CodelessIAPStoreListener.paid.
 * InCulture restores the previous culture in a finally block, so a failing start does not leave a
 * German or French culture for later tests.
 */
using System.Globalization;
using GleyMobileAds;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class ConsentAndPurchaseTests : MenuHarness
    {
        void InCulture(string culture)
        {
            var saved = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try { Menu(); }
            finally { CultureInfo.CurrentCulture = saved; }
        }

        [Theory]
        [InlineData("de-DE", "On_GdprPersonalizedAccepted_Clicked", GDPRConsent.Accept, "PanelPersonalizedAccepted")]
        [InlineData("fr-FR", "On_GdprRandomAccepted_Clicked", GDPRConsent.Deny, "PanelRandomAccepted")]
        public void GdprRegionAsks(string culture, string choice, GDPRConsent consent, string shown)
        {
            InCulture(culture);
            Assert.True(On("PanelGDPR"));
            Assert.True(On("btnGDPRSettings"));
            // Asking to start ads from the panel before choosing leaves them uninitialised; only
            // the personalised or random choice starts them, with Accept or Deny.
            Do("click GDPRPanel initAdsWithGDPR");
            Do("wait 2");
            Assert.False(Advertisements.initialized);
            Do("click GDPRPanel " + choice);
            Do("wait 1");
            Assert.Equal(consent, Advertisements.Instance.GetConsent());
            Assert.True(Advertisements.initialized);
            Assert.False(On("PanelGDPR"));
            Assert.True(Engine.FindAny(shown).activeSelf);
            Do("click GDPRPanel On_GdprLearnMore_Clicked");
            Assert.Contains("http://game-site.example/gdprlearnmore.html", Engine.OpenedUrls);
        }

        [Fact]
        public void ElsewhereConsentAtOnce()
        {
            // Outside the consent region neither the panel nor its settings button appears, and
            // consent is Accept from the start.
            InCulture("en-US");
            Assert.False(On("PanelGDPR"));
            Assert.False(On("btnGDPRSettings"));
            Assert.Equal(GDPRConsent.Accept, Advertisements.Instance.GetConsent());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RestoreAtStart(bool paid)
        {
            CodelessIAPStoreListener.paid = paid;
            // A saved RemoveAdsBuy flag alone grants nothing: after the 1.1 seconds given to the
            // restore, ad-free play follows only the store's answer.
            Menu(("RemoveAdsBuy", 1));
            Do("wait 1.1");
            Assert.Equal(paid, GameState.RemoveAdsActive);
        }

        [Fact]
        public void UnpaidGrantsNothing()
        {
            Menu();
            Do("click IAPManager BtnBuyRemoveAds");
            Do("click btnbppack1 PurchaseProduct");
            Do("wait 0.1");
            Assert.False(Prefs.RemoveAdsBuy);
            Assert.Equal(0, InventoryHelpers.Coin);
            Assert.False(On("pnlIAPInfo"));
            Assert.Equal("Watch an video ad", Text("txtBoosterHeader"));
        }

        [Fact]
        public void PaidIsGrantedOnce()
        {
            Menu();
            // Set after the menu starts, so only the purchases below are paid.
            CodelessIAPStoreListener.paid = true;
            Do("click btnbppack2 PurchaseProduct");
            Do("wait 0.1");
            Assert.Equal(100000, InventoryHelpers.Coin);
            Assert.Equal("thanks for your purchase 100000BP added to your inventory", Text("txtIAPInfo"));
            Assert.True(On("pnlIAPInfo"));
            var iap = Object.FindObjectOfType<IAPManager>();
            // Replaying the last transaction id and a made-up receipt both leave the coins at
            // 100000, and the made-up one puts an invalid-receipt exception in the info text.
            iap.IAPIsle("bppack2", "", IAPManager.lastTxId);
            iap.IAPIsle("bppack1", "forged", "GPA.forged");
            Assert.Equal(100000, InventoryHelpers.Coin);
            Assert.StartsWith("System.Exception Invalid receipt", Text("txtIAPInfo"));

            Do("click IAPManager BtnBuyRemoveAds");
            Do("wait 0.1");
            Assert.Equal("Remove Ads Activated", Text("txtIAPInfo"));
            Assert.True(Prefs.RemoveAdsBuy);
            Assert.Equal("Activate your booster", Text("txtBoosterHeader"));
            Assert.False(On("btnRemoveAds"));
        }
    }
}
