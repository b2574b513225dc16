/*
 * Covers the debug tools, analytics events, sign-in and small scene behaviours in three classes.
 * DebugTests and RemoteDebugTests start from the menu harness and record each message Unity logs
 * so assertions can look for exact lines; GameDebugTests plays a game through its own harness.
 * RemoteDebugTests shares one Servers fixture across its tests and waits on real time for its
 * replies, while the others step time with Do("wait …") and Engine.Run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The debug tools, analytics, sign-in and small behaviours from the menu and their own scenes.</summary>
    public class DebugTests : MenuHarness
    {
        readonly List<string> log = new List<string>();

        public DebugTests()
        {
            // Entries are the LogType name, a space and the text, so Debug.LogWarning("x") is
            // stored as "Warning x", the form the assertions match.
            Application.logMessageReceived += (text, stack, type) => log.Add(type + " " + text);
        }

        void Load(string scene, int frames = 2)
        {
            SceneManager.LoadScene(scene);
            Engine.Run(frames);
        }

        void Key(string key)
        {
            Do("key " + key);
            Engine.Run(1);
        }

        bool Logged(string start) => log.Any(l => l.StartsWith(start));

        [Fact]
        public void VersionClickTurnsDebuggingOnAndDebugHookKeepsTheLog()
        {
            Menu();
            Do("click MainMenu OnVersionNumberClicked");
            Assert.True(TouchDebug.DebugActive && DebugHook.DebugActive);
            Debug.Log("first");
            Debug.LogWarning("second");
            // The on-screen log puts the newest entry first, each as type, text, a space and a
            // newline.
            Assert.StartsWith("Warning second \nLog first \n", Text("txtDebug"));
            Assert.Contains("second", DebugHook.logWarning);
            DebugHook.SafeLog("queued");
            // SafeLog only queues the line; it appears after the next frame.
            Assert.DoesNotContain("queued", Text("txtDebug"));
            Engine.Run(1);
            Assert.StartsWith("Log queued", Text("txtDebug"));
            Debug.Log(new string('x', 6000));
            // A 6000-character line leaves the debug text cut to 5000 characters.
            Assert.Equal(5000, Text("txtDebug").Length);
            DebugHook.txtInfoText = "info";
            Assert.Equal("info", Text("/DontDestorysCanvas/txtInfo"));
            Load("mainmenu");
            // Reloading the menu keeps a single TouchDebug, so the object that survives scene
            // loads is not duplicated.
            Assert.Single(Object.FindObjectsOfType<TouchDebug>());
        }

        [Fact]
        public void DebugKeysInTheMenu()
        {
            Menu(("coin", 500));
            // The baseline is taken first so that only the two key presses are counted; keys 1 and
            // 2 each add one warning.
            int refreshed = log.Count(l => l == "Warning RefreshGiveaway");
            Key("1");
            Key("2");
            Assert.Equal(refreshed + 2, log.Count(l => l == "Warning RefreshGiveaway"));
            Key("3");
            Assert.Contains("Warning GameState.SubferInstalled = False", log);
            Key("r");
            // Key r deletes the saved prefs, so the coin key set at start is gone.
            Assert.False(PlayerPrefs.HasKey("coin"));
        }

        [Fact]
        public void IAPHackThenTheRestoreAsksTheStoreWhichAnswersUnpaid()
        {
            Menu();
            Do("click MainMenu OnIAPHackClicked");
            // The hack only writes the saved flag; once the menu reloads, the restore asks the
            // store, which answers unpaid, and ad-free stays off.
            Assert.True(Prefs.RemoveAdsBuy);
            Load("mainmenu");
            Do("wait 1.1");
            Assert.Contains("Log CodelessIAPStoreListener.InitiatePurchase removeads unpaid", log);
            Assert.False(GameState.RemoveAdsActive);
        }

        [Fact]
        public void DebugSceneToolsFromTheLogoClicks()
        {
            Menu(("toplam_puan", 300));
            // Ten logo clicks open DebugScene, which logs the saved toplam_puan; later three
            // clicks on its touch-debug button open TouchDebugScene.
            for (int i = 0; i < 10; i++) Do("click imgLogo On_DebugSceneLoaderClick");
            Engine.Run(2);
            Assert.StartsWith("active: DebugScene", Do("scene"));
            Assert.Contains("Log toplam_puan: 300", log);
            Do("wait 1");
            Assert.Equal("a p", Text("txtRemoveAds") + " " + Text("txtRemoveAdsBuy"));
            Do("click WebReklamIdBtnManager basInfo");
            // With no ad id fetched yet, basInfo writes this message instead of the ad details.
            Assert.Equal("GlobalsWebReklamId == null", Text("/DontDestorysCanvas/txtInfo"));
            Do("click btnDeleteAll OnDeleteAllPrefs");
            Assert.False(PlayerPrefs.HasKey("toplam_puan"));
            for (int i = 0; i < 3; i++) Do("click btnTouchDebug On_DebugSceneLoaderClick");
            Engine.Run(1);
            Assert.StartsWith("active: TouchDebugScene", Do("scene"));
        }

        [Fact]
        public void TouchDebugKeysAndTaps()
        {
            Menu();
            Key("V");
            Assert.StartsWith("active: mainmenu", Do("scene"));
            Do("click MainMenu OnVersionNumberClicked");
            Key("B");
            Assert.True(On("DontDestorysCanvas"));
            Key("B");
            Assert.True(On("DontDestorysCanvas"));
            Do("wait 2");
            // Each command is touch, finger id, phase, x, y and tap count; four fingers with 4, 4,
            // 4 and 3 taps hide the persistent canvas, and five fingers with 3 taps open
            // TouchDebugScene and show it again.
            foreach (var (id, taps) in new[] { (0, 4), (1, 4), (2, 4), (3, 3) }) Do($"touch {id} Began 0 0 {taps}");
            Engine.Run(1);
            Assert.False(On("DontDestorysCanvas"));
            for (int id = 0; id < 5; id++) Do($"touch {id} Began 0 0 3");
            Engine.Run(2);
            Assert.StartsWith("active: TouchDebugScene", Do("scene"));
            Assert.True(On("DontDestorysCanvas"));
            Assert.False(On("PanelButtons"));
            // In that scene a single double tap logs "1 2 " and, after the wait, the button panel
            // is shown again.
            Do("touch 0 Began 0 0 2");
            Do("wait 2");
            Assert.Contains("Log 1 2 ", log);
            Assert.True(On("PanelButtons"));
        }

        [Fact]
        public void IAPTestShowsTheLogAndChecksTheReceipt()
        {
            Engine.LoadNow("IAPTest");
            Do("click btnremoveads PurchaseProduct");
            Engine.Run(2);
            // Unpaid, the scene's on-screen log shows the failure; paid, a valid-receipt message
            // is logged and the on-screen log shows the valid purchase.
            Assert.Contains("[Log] : PurchaseFailed !!!", Do("show"));
            CodelessIAPStoreListener.paid = true;
            Do("click btnremoveads PurchaseProduct");
            Engine.Run(2);
            Assert.Contains("Log Receipt is valid. Contents:", log);
            Assert.Contains("[Log] : !! validPurchase removeads", Do("show"));
        }

        [Theory]
        [InlineData("BicakResim", "karambit", 10)]
        [InlineData("BicakDynamicResim", "butterfly", 0)]
        public void KnifePicturesLayOutAKnifePerMaterialOnA5UnitGrid(string scene, string model, int first)
        {
            Engine.LoadNow(scene);
            Engine.Run(2);
            var knives = Object.FindObjectsOfType<KnifeController>();
            Assert.Equal(10, knives.Length);
            for (int i = 0; i < 10; i++)
            {
                // Knife i sits at column i % 5 and row i / 5, 5 units apart: i = 7 gives (10, 0,
                // −5). The check expects FindObjectsOfType to return the knives in layout order.
                Assert.Equal(new Vector3(i % 5 * 5, 0, -(i / 5) * 5), knives[i].transform.position);
                var shown = knives[i].Modeller.Single(m => m.activeSelf);
                Assert.Equal(model, shown.name);
                var items = knives[i].ItemBilgi;
                var mats = shown.GetComponentsInChildren<MeshRenderer>().SelectMany(r => r.materials).Select(m => m.name);
                // Knife i wears the materials of item first + i, so BicakResim shows items 10 to
                // 19 and BicakDynamicResim items 0 to 9.
                Assert.Contains(items.MaterialsSap[first + i].name, mats);
                Assert.Contains(items.Materials[first + i].name, mats);
            }
        }

        [Fact]
        public void CaseExitAndTheAnalyticsManagerLiveOnceAndLog()
        {
            Menu(("coin", 1500));
            var manager = GameState.AnalyticsManager;
            GameState.KutuCesidi = KutuCesidi.Knife;
            Load("kutu");
            Do("click KutuAcManager KutuAc");
            Do("wait 0.1");
            Do("click PanelKutuAnim KutuAnimasyonBittiKontrol.AnimasyonBitti");
            Assert.True(Logged("Warning AnalyticsKutuBpDusuruldu"));
            Do("click KutuAcManager On_BtnClose");
            // The event is matched up to toplam_coin, whose value is left open; say_kutu counts
            // the one case opened.
            Assert.True(Logged("Log Analytics.CustomEvent kutu_exit {kutu=Knife, say_sn=0, say_kutu=1, toplam_bicak=0, toplam_coin="));
            Engine.Run(2);
            Assert.StartsWith("active: mainmenu", Do("scene"));
            Assert.Same(manager, Object.FindObjectsOfType<AnalyticsManager>().Single());
        }

        [Fact]
        public void SceneEventEveryMinute()
        {
            Menu();
            Do("wait 60");
            Load("DebugScene");
            Do("wait 60");
            // The minute count runs on across the scene change: the event from DebugScene reports
            // say_dk=2 after only 60 seconds there.
            Assert.Contains("Log Analytics.CustomEvent scene {scene=mainmenu, say_dk=1}", log);
            Assert.Contains("Log Analytics.CustomEvent scene {scene=DebugScene, say_dk=2}", log);
        }

        [Fact]
        public void SignInAtStartAndInTheMenuAnswersNotSignedIn()
        {
            Engine.LoadNow("init");
            Do("wait 1.2");
            Assert.StartsWith("active: mainmenu", Do("scene"));
            Do("wait 1.2");
            // Sign-in is tried once in init and once in the menu, and each try logs a failure.
            Assert.Equal(2, log.Count(l => l == "Log GameCenterManager: Failed to authenticate"));
            Assert.False(Social.localUser.authenticated);
        }

        [Fact]
        public void LoadingIconStepsAtItsPace()
        {
            Engine.LoadNow("init");
            Engine.Run(1);
            var icon = Engine.FindAny("imgLoading").transform;
            Do("wait 0.25");
            Assert.Equal(300f, icon.localEulerAngles.z, 1);
        }

        [Fact]
        public void MenuCameraSwaysAndTheRewardedButtonWaitsForItsTime()
        {
            Menu();
            var cam = Camera.main.transform;
            Assert.False(On("ChartboostPlay"));
            Do("wait 10");
            // The camera's y angle reaches 10 degrees after 10 seconds and is back within a degree
            // of 0 after 20; adding 1 before the modulo lets 359.5 count as near 0.
            Assert.Equal(10f, cam.eulerAngles.y, 0);
            Assert.Contains("Kalan: 5", Text("txtChartboostDebug"));
            Do("wait 10");
            Assert.InRange((cam.eulerAngles.y + 1) % 360, 0f, 2f);
            Do("wait 41");
            // The rewarded button appears only once 61 seconds have passed in all.
            Assert.True(On("ChartboostPlay"));
            Do("click ChartBoostManager ExampleSceneYukle");
            Engine.Run(1);
            Key("Escape");
            Assert.StartsWith("active: mainmenu", Do("scene"));
        }

        [Fact]
        public void DebugSceneBehaviours()
        {
            Menu();
            Load("DebugScene");
            var knife = Engine.FindAny("/Knife/bayonet").transform;
            float y = knife.eulerAngles.y;
            Do("wait 1");
            // The knife turns 150 degrees about y in one second, while TouchRotate's private
            // rotStart, read by reflection, stays identity.
            Assert.Equal(150f, knife.eulerAngles.y - y, 0);
            Assert.Equal(Quaternion.identity, typeof(TouchRotate).GetField("rotStart", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(knife.GetComponent<TouchRotate>()));
            Assert.Equal("Android", Text("txtPlatform"));
            Assert.True(On("txtHint"));
            Do("wait 2.1");
            // The hint is still on after one second and off 2.1 seconds later.
            Assert.False(On("txtHint"));
            Do("click btnIAPTest LoadScene IAPTest");
            Engine.Run(1);
            Assert.StartsWith("active: IAPTest", Do("scene"));
            Key("Escape");
            Assert.StartsWith("active: mainmenu", Do("scene"));
        }

        [Fact]
        public void AdvertiserTakesItsNetworkFromTheMediationSettings()
        {
            var a = new Advertiser(null, new GleyMobileAds.MediationSettings { advertiser = GleyMobileAds.SupportedAdvertisers.Unity }, null);
            Assert.Equal(GleyMobileAds.SupportedAdvertisers.Unity, a.advertiser);
            // Passing no settings throws NullReferenceException from the constructor.
            Assert.Throws<System.NullReferenceException>(() => new Advertiser(null, null, null));
        }
    }

    /// <summary>The tools that read the remote settings, against the servers stand-in.</summary>
    public class RemoteDebugTests : MenuHarness, IClassFixture<Servers>
    {
        readonly List<string> log = new List<string>();

        public RemoteDebugTests(Servers s)
        {
            // Unlike DebugTests, entries here are the text alone, without the type.
            Application.logMessageReceived += (text, stack, type) => log.Add(text);
        }

        void Until(System.Func<bool> done)
        {
            // Runs a frame every 10 ms of wall-clock time for up to 5 seconds until the condition
            // holds, then asserts it, so a reply that never arrives fails the test instead of
            // hanging it.
            for (var end = System.DateTime.Now.AddSeconds(5); !done() && System.DateTime.Now < end; System.Threading.Thread.Sleep(10)) Engine.Frame();
            Assert.True(done());
        }

        [Fact]
        public void UpdateCheckWritesTheDebugTexts()
        {
            Menu();
            SceneManager.LoadScene("mainmenu");
            Until(() => Text("txt_debug1").Contains("android_version"));
            // Reloading the menu runs the update check again; its second debug text lists both
            // platform versions and updatedurum.
            Assert.Contains("json.android_version: 1.11\njson.ios_version: 1.11\nupdatedurum: 1\n", Text("txt_debug2"));
        }

        [Fact]
        public void AdInfoDistributionTestAdsAndANewFetch()
        {
            Menu();
            Until(() => WebReklamId.randomReklam != null);
            SceneManager.LoadScene("DebugScene");
            Engine.Run(2);
            Do("click WebReklamIdBtnManager basInfo");
            var alias = WebReklamId.randomReklam.alias;
            var info = Text("/DontDestorysCanvas/txtInfo");
            Assert.StartsWith($"random reklam:\n{alias}\nads-{alias}-interstitial\nads-{alias}-rewarded\n", info);
            Assert.EndsWith("sayac:90", info);
            Do("click WebReklamIdBtnManager RandomReklamIdTest");
            // RandomReklamIdTest logs lines "main N" and "second N"; together they must cover all
            // 100000 draws, with the first, about 70%, between 69000 and 71000.
            var counts = log.Select(l => Regex.Match(l, "^(main|second) (\\d+)$")).Where(m => m.Success).Select(m => int.Parse(m.Groups[2].Value)).ToArray();
            Assert.Equal(100000, counts.Sum());
            Assert.InRange(counts[0], 69000, 71000);
            Do("click WebReklamIdBtnManager ForceTestReklam");
            Do("click WebReklamIdBtnManager basInfo");
            // ForceTestReklam replaces the pick with the test entry; getRandomReklam then fetches
            // a new one, awaited until the alias differs.
            Assert.StartsWith("random reklam:\nGoogle Tests Ads\n", Text("/DontDestorysCanvas/txtInfo"));
            Do("click WebReklamIdBtnManager getRandomReklam");
            Until(() => WebReklamId.randomReklam.alias != "Google Tests Ads");
        }
    }

    /// <summary>The analytics and small behaviours of a game.</summary>
    public class GameDebugTests : GameHarness
    {
        [Fact]
        public void LevelExitReachesAnalyticsWithTheGamesState()
        {
            Play(OyunMode.Casual, 3, OyunSeviye.Easy);
            Do("wait 1");
            Do("collide Player Zemin");
            Do("wait 1");
            Do("click ButonManager OnMainMenu");
            // The collision with Zemin counts as one fall and the two one-second waits give
            // say_sn=2; map 3 is reported as Stairs.
            Assert.Contains("Log Analytics.CustomEvent level_exit {mode=Casual, map=Stairs, seviye=Easy, control_type=Standart, say_dusme=1, say_sn=2, "
                + "say_coin=0, toplam_oyun=1, toplam_sure=1, rank_str=}", log);
        }

        [Fact]
        public void GameBehaviours()
        {
            PlayerPrefs.SetString("b_music", "False");
            PlayerPrefs.SetString("b_fx", "False");
            Play(OyunMode.Casual);
            // Saved music and effects flags of "False" zero the music's volume and disable the
            // player's AudioSource, while the camera's ambient clip still plays and answers
            // StopClip and PlayClip.
            Assert.Equal(0, Obj("GameMusic").GetComponent<AudioSource>().volume);
            Assert.False(Player.GetComponent<AudioSource>().enabled);
            var ambient = Camera.main.GetComponent<AudioSource>();
            Assert.True(ambient.clip.name == "ambient" && ambient.playing);
            Do("click AmbientAudio StopClip");
            Assert.False(ambient.playing);
            Do("click AmbientAudio PlayClip");
            Assert.True(ambient.playing);
            var other = Object.Instantiate(Obj("Network").GetComponent<Network>().playerPrefab);
            Camera.main.transform.rotation = Quaternion.Euler(10, 70, 0);
            Engine.Run(1);
            // After one frame the snow sits 10 units above the player, and a spawned other
            // player's canvas faces the way the camera looks, within a degree.
            Assert.Equal(Player.transform.position + new Vector3(0, 10, 0), Obj("Snow").transform.position);
            Assert.Equal(0f, Vector3.Angle(Camera.main.transform.forward, other.transform.Find("playerCanvas").forward), 1);
        }
    }
}
