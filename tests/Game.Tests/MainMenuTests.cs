using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public abstract class MenuHarness : Harness
    {
        /// <summary>Opens the main menu (and DontDestroys beside it), with saved data of version 110 plus the given ints.</summary>
        protected void Menu(params (string key, int value)[] saved)
        {
            PlayerPrefs.SetInt("version", 110);
            foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
            Engine.LoadNow("mainmenu");
            Engine.Run(3);
        }

        protected void Escape()
        {
            Do("key Escape");
            Engine.Run(2);
        }

        protected static T Get<T>(string path) => Engine.FindAny(path).GetComponent<T>();
    }

    public class MainMenuTests : MenuHarness
    {
        [Fact]
        public void M2_TheMenuOpensWithItsStatsRankAndMapsAndLoadsDontDestroysOnce()
        {
            Menu(("coin", 500), ("toplam_puan", 2000), ("toplam_oyun", 5), ("toplam_sure", 100));
            Assert.Equal("1.10", Do("text txtVersion"));
            Assert.Equal("500", Do("text txtCoin"));
            Assert.Equal("Silver III", Do("text txtRank"));
            Assert.Equal("rank/3", Get<Image>("imgRank").sprite.name);
            Assert.Equal("01:40", Do("text txtPlayTime"));
            Assert.Equal("400.00", Do("text txtAvgScore"));
            var casual = Engine.FindAny("pnlCasualMapsContent").GetComponentsInChildren<PnlOnlineSay>(true).Select(p => p.txt_onlinesay.text).ToArray();
            Assert.Equal(34, casual.Length);
            Assert.Equal(new[] { "Casual-Classic-Easy", "Casual-Classic-Normal" }, new[] { casual[0], casual[17] });
            var surf = Engine.FindAny("pnlSurfMapsContent").GetComponentsInChildren<MapItemSurf>(true).Select(i => i.MapIdx);
            Assert.Equal(new[] { 12, 11, 10, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, surf);
            string date = PlayerPrefs.GetString("kayittarihi");
            Assert.Equal(18, date.Length);
            Assert.Equal("active: mainmenu; loaded: mainmenu, DontDestroys", Do("scene"));

            UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
            Engine.Run(4);
            Assert.Equal("active: mainmenu; loaded: mainmenu", Do("scene"));
            Assert.Single(Object.FindObjectsOfType<DebugHook>());
            Assert.Equal(date, Kullanici.KayitTarihi);
        }

        [Fact]
        public void M3_StatsAndRanksPanelsOpenAndCloseAndResetClearsTheStats()
        {
            Menu(("toplam_puan", 300));
            Do("click MainMenu OnStatsClicked");
            Assert.True(Engine.FindAny("PanelStats").activeSelf);
            Assert.Equal("300", Do("text txtTotalScore"));
            Do("click MainMenu OnStatsClose");
            Assert.False(Engine.FindAny("PanelStats").activeSelf);
            Do("click MainMenu OnRanksClicked");
            Assert.True(Engine.FindAny("PanelRanks").activeSelf);
            Do("click MainMenu OnRanksClicked");
            Assert.False(Engine.FindAny("PanelRanks").activeSelf);
            Do("click MainMenu OnResetClicked");
            Assert.Equal("0", Do("text txtTotalScore"));
            Assert.False(PlayerPrefs.HasKey("toplam_puan"));
        }

        [Theory]
        [InlineData(99, 0)]
        [InlineData(100, 7)]
        public void M3_VersionKontrolWipesDataOlderThanVersion100(int version, int coins)
        {
            Menu(("coin", 7), ("version", version));
            Assert.Equal(coins, PlayerPrefs.GetInt("coin"));
        }

        [Fact]
        public void M4_SoundTogglesAreSavedAndTheMenuMusicFollowsThem()
        {
            Menu();
            Do("wait 0.1");
            var music = GameState.mainMenuMusic.audioSource;
            Assert.True(music.playing);
            Do("click MainMenu OnMusicClicked");
            Assert.Equal("False", PlayerPrefs.GetString("b_music"));
            Assert.Equal(0.25f, Get<Image>("music").color.a);
            Assert.False(music.playing);
            Do("click MainMenu OnTutorialHintsClicked");
            Assert.Equal("Off", Do("text txt_hints"));
            Assert.True(Prefs.InGameHintsDisabled);

            var sounds = Object.FindObjectOfType<AudioManager>();
            Do("click AudioManager soundSfx caseopen");
            Assert.True(sounds.listSounds[1].soundSource.playing);
            sounds.listSounds[1].soundSource.Stop();
            Do("click MainMenu OnFxClicked");
            Do("click AudioManager soundSfx caseopen");
            Assert.False(sounds.listSounds[1].soundSource.playing);

            Do("click MainMenu OnMusicClicked");
            Assert.True(music.playing);
            Engine.RegisterScene("game2", () => { });
            Engine.LoadNow("game2");
            GameState.mainMenuMusic.Yenile();
            Assert.False(music.playing);
        }

        [Fact]
        public void M5_OptionsAreShownOnTheirButtonsAndSaved()
        {
            Menu();
            Do("click OptionsManager GrafikAyarla Fast");
            Assert.True(Engine.FindAny("PanelLoading").activeSelf);
            Do("wait 0.2");
            Assert.False(Engine.FindAny("PanelLoading").activeSelf);
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal(Color.white, Get<Image>("ButtonFast").color);
            Assert.Equal("Shadows Off", Do("text txtShadow"));
            Do("click OptionsManager On_GolgeClicked");
            Assert.Equal("Shadows Off", Do("text txtShadow"));
            Do("click OptionsManager On_OptionsAADegistir 4");
            Assert.Equal(4, PlayerPrefs.GetInt("opt_aa"));
            Assert.Equal(Color.white, Get<Image>("4").color);
            Do("slide sldSensivity 2.5");
            Assert.Equal("2.50", Do("text txtSensivity"));
            Do("click OptionsManager On_SensivityResetClicked");
            Assert.Equal(1f, PlayerPrefs.GetFloat("opt_sens"));
            Do("click OptionsManager ControlTypeDegistir 1");
            Assert.Equal(ControlTypes.Tap, Prefs.ControlType);
            Assert.Equal(Color.white, Get<Image>("ControlTap").color);
            Do("click OptionsManager OnBtn180Toggle");
            Assert.Equal("Off", Do("text txt180"));
            Do("type InputNick Hopper");
            Assert.Equal("Hopper", PlayerPrefs.GetString("ServerNick"));
        }

        [Theory]
        [InlineData("click pnlCasualMapItem(Clone) On_MapClicked", "Casual-Classic-Easy")]
        [InlineData("click MainMenu OnBtnCasualRandomClicked 1", "random Casual Normal")]
        [InlineData("click pnlSurfMapItem(Clone) On_SurfMapClicked", "Surf-Ice Spike")]
        [InlineData("click MainMenu OnBtnSurfRandomClicked", "random Surf")]
        [InlineData("click MainMenu OnSurfModeClicked", "Surf-Canyon")]
        [InlineData("click MainMenu OnParkourModeClicked Alter", "Parkour-Alter")]
        [InlineData("click MainMenu OnInfiniteModeClicked", "Infinite-Columns")]
        [InlineData("click MainMenu OnInfiniteMapClicked Lava", "Infinite-Lava")]
        [InlineData("click MainMenu OnSpeedrunMapClicked Niwa", "Speedrun-Niwa")]
        [InlineData("click MainMenu OnHighlineClicked", "Parkour-Highline")]
        [InlineData("click MainMenu OnInfinityClicked", "Parkour-Infinity")]
        [InlineData("click MainMenu OnIceWorldClicked", "Parkour-Iceworld")]
        [InlineData("click MainMenu OnOperationSafeBounceClicked", "Parkour-Safebounce")]
        [InlineData("click MainMenu OnShowcaseClicked", "Showcase")]
        [InlineData("click MainMenu OnCompetitiveClicked", "Competitive")]
        [InlineData("click MainMenu OnBtnRandomModeClicked", "random Speedrun")]
        public void M6_EveryWayOfStartingAGameSetsTheMapAndLoadsGame2WithTheLoadingPanel(string click, string map)
        {
            Menu();
            bool loading = false;
            var panel = Engine.FindAny("PanelLoading");
            Engine.RegisterScene("game2", () => loading = panel.activeSelf);
            Do(click);
            Do("wait 0.1");
            Assert.Equal("active: game2; loaded: game2", Do("scene"));
            Assert.True(loading);
            string level = GameState.OyunMode == OyunMode.Casual ? " " + GameState.OyunSeviye : "";
            Assert.Equal(map, GameState.randomMap ? "random " + GameState.OyunMode + level : GameState.ServerMapIsimGetir());
        }

        [Fact]
        public void M9_EscapeGoesBackToTheModesOrTogglesQuitAndPopupsShowOneAtATime()
        {
            Menu();
            Do("click MainMenu OnCasualClicked");
            Assert.False(Engine.FindAny("pnlMods").activeSelf);
            Escape();
            Assert.True(Engine.FindAny("pnlMods").activeSelf);
            Assert.False(Engine.FindAny("pnlCasualMaps").activeSelf);
            Escape();
            Assert.True(Engine.FindAny("pnlQuit").activeSelf);
            Escape();
            Assert.False(Engine.FindAny("pnlQuit").activeSelf);

            Do("click MainMenu MenuPopGoster PanelOptions");
            Do("click MainMenu MenuPopGoster pnlIAP");
            Assert.False(Engine.FindAny("PanelOptions").activeSelf);
            Assert.True(Engine.FindAny("pnlIAP").activeSelf);

            MainMenuScript.i.InfoGoster("hello", 1, true);
            Assert.Equal("hello", Do("text txtInfo"));
            Assert.True(Engine.FindAny("goInfo").activeSelf);
            Do("wait 1.1");
            Assert.False(Engine.FindAny("goInfo").activeSelf);
            Do("click MainMenu OnExitClicked");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void M10_TheFirstBoosterCaseIsGivenOnceAndTheTimerBarShowsTheSavedTime()
        {
            Menu(("BoostCaseTimer", 600));
            Assert.Equal("1x", Do("text txtBoostCaseCount"));
            Assert.Equal(0.5f, Engine.FindAny("GCasePgB").transform.localScale.x);
            Prefs.BoostCaseCount = 0;
            Engine.LoadNow("mainmenu");
            Engine.Run(2);
            Assert.Equal("0x", Do("text txtBoostCaseCount"));
        }

        [Fact]
        public void M11_TranslateManagerRegistersItselfAndTranslatesKeys()
        {
            Menu();
            string logged = null;
            Application.LogCallback log = (text, stack, type) => { if (type == LogType.Error) logged = text; };
            Application.logMessageReceived += log;
            Assert.Equal("G_Good", Managers.TranslateManager.getTranslation("G_Good"));
            Assert.Equal("", Managers.TranslateManager.getTranslation("no such key"));
            Application.logMessageReceived -= log;
            Assert.Contains("no such key", logged);
        }

        [Fact]
        public void M12_TheInfoMessageChangesEvery10Seconds()
        {
            Menu();
            var messages = Object.FindObjectOfType<MainMenuInfoText>().messages;
            var shown = Enumerable.Range(0, 6).Select(_ => { Do("wait 10"); return Do("text txtMenuInfo"); }).ToArray();
            Assert.All(shown, s => Assert.Contains(s, messages));
            Assert.True(shown.Distinct().Count() > 1);
        }
    }
}
