/*
 * Drives the main menu scene through the command runner. MenuHarness writes saved ints, loads the
 * menu scene and runs a few frames. Its helpers read object state by path or printed text through
 * the "text" command. Each test then clicks handlers by object and method name, waits in game
 * time, and compares texts, panels, saved prefs and the loaded scenes with fixed expectations.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public abstract class MenuHarness : Harness
    {
        /// <summary>Opens the menu (and DontDestroys) over saved data of version 110 plus the given ints.</summary>
        protected void Menu(params (string key, int value)[] saved)
        {
            // The version is written before the caller's pairs, so a ("version", n) pair overrides
            // it; OldDataIsWiped relies on this.
            PlayerPrefs.SetInt("version", 110);
            foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
            Engine.LoadNow("mainmenu");
            // Three frames let the menu's start-up code run before any assertion reads its texts.
            Engine.Run(3);
        }

        protected void Escape()
        {
            Do("key Escape");
            // Two more frames after the key's own wait, so the panel change from Escape shows in
            // activeSelf.
            Engine.Run(2);
        }

        protected static bool On(string path) => Engine.FindAny(path).activeSelf;
        protected string Text(string path) => Do("text " + path);
        protected static T Get<T>(string path) => Engine.FindAny(path).GetComponent<T>();
    }

    public class MainMenuTests : MenuHarness
    {
        [Fact]
        public void MenuOpens()
        {
            // Worked values: a total score of 2000 over 5 games gives the 400.00 average, and 100
            // seconds of play shows as 01:40.
            Menu(("coin", 500), ("toplam_puan", 2000), ("toplam_oyun", 5), ("toplam_sure", 100));
            Assert.Equal("1.10 500", Text("txtVersion") + " " + Text("txtCoin"));
            Assert.Equal("Silver III rank/3 01:40 400.00", Text("txtRank") + " " + Get<Image>("imgRank").sprite.name + " " + Text("txtPlayTime") + " " + Text("txtAvgScore"));
            var casual = Engine.FindAny("pnlCasualMapsContent").GetComponentsInChildren<PnlOnlineSay>(true).Select(p => p.txt_onlinesay.text).ToArray();
            // Thirty-four casual entries, with the Normal list starting at index 17, means two
            // runs of 17 maps.
            Assert.Equal(34, casual.Length);
            Assert.Equal(new[] { "Casual-Classic-Easy", "Casual-Classic-Normal" }, new[] { casual[0], casual[17] });
            var surf = Engine.FindAny("pnlSurfMapsContent").GetComponentsInChildren<MapItemSurf>(true).Select(i => i.MapIdx);
            // The surf list is expected to put maps 12, 11 and 10 ahead of 0 through 9.
            Assert.Equal(new[] { 12, 11, 10, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, surf);
            string date = PlayerPrefs.GetString("kayittarihi");
            // The menu writes a registration date string of 18 characters on first open; it is
            // checked again after the reload.
            Assert.Equal(18, date.Length);
            Assert.Equal("active: mainmenu; loaded: mainmenu, DontDestroys", Do("scene"));

            // Loading the menu a second time must not load the persistent scene again. It must
            // leave a single DebugHook and keep the stored registration date.
            UnityEngine.SceneManagement.SceneManager.LoadScene("mainmenu");
            Engine.Run(4);
            Assert.Equal("active: mainmenu; loaded: mainmenu", Do("scene"));
            Assert.Single(Object.FindObjectsOfType<DebugHook>());
            Assert.Equal(date, Kullanici.KayitTarihi);
        }

        [Fact]
        public void StatsRanksAndReset()
        {
            // A saved total score of 300 must appear in the stats panel. Opening ranks must close
            // stats. Reset must zero the text and delete the saved key.
            Menu(("toplam_puan", 300));
            Do("click MainMenu OnStatsClicked");
            Assert.True(On("PanelStats"));
            Assert.Equal("300", Text("txtTotalScore"));
            Do("click MainMenu OnStatsClose");
            Do("click MainMenu OnRanksClicked");
            Assert.Equal((false, true), (On("PanelStats"), On("PanelRanks")));
            Do("click MainMenu OnResetClicked");
            Assert.Equal("0", Text("txtTotalScore"));
            Assert.False(PlayerPrefs.HasKey("toplam_puan"));
        }

        /// <summary>
        /// Saved data from version 99 has its coins wiped to 0, while data from version 100 keeps
        /// its 7 coins.
        /// </summary>
        [Theory]
        [InlineData(99, 0)]
        [InlineData(100, 7)]
        public void OldDataIsWiped(int version, int coins)
        {
            Menu(("coin", 7), ("version", version));
            Assert.Equal(coins, PlayerPrefs.GetInt("coin"));
        }

        [Fact]
        public void SoundToggles()
        {
            Menu();
            // A short wait lets the menu music start before it is read.
            Do("wait 0.1");
            var music = GameState.mainMenuMusic.audioSource;
            Assert.True(music.playing);
            Do("click MainMenu OnMusicClicked");
            // Turning music off saves "False", fades the icon to alpha 0.25 and stops the source.
            Assert.Equal(("False", 0.25f, false), (PlayerPrefs.GetString("b_music"), Get<Image>("music").color.a, music.playing));
            Do("click MainMenu OnTutorialHintsClicked");
            Assert.Equal("Off", Text("txt_hints"));
            Assert.True(Prefs.InGameHintsDisabled);

            // The second entry in the AudioManager list is the source the "caseopen" sound plays
            // on.
            var caseopen = Object.FindObjectOfType<AudioManager>().listSounds[1].soundSource;
            Do("click AudioManager soundSfx caseopen");
            Assert.True(caseopen.playing);
            // The source is stopped by hand, so the later false reading comes from the effects
            // toggle and not from the earlier play.
            caseopen.Stop();
            Do("click MainMenu OnFxClicked");
            Do("click AudioManager soundSfx caseopen");
            Assert.False(caseopen.playing);

            Do("click MainMenu OnMusicClicked");
            Assert.True(music.playing);
            // Starting a map with music on must stop the menu music within 0.2 seconds.
            Do("click pnlCasualMapItem(Clone) On_MapClicked");
            Do("wait 0.2");
            Assert.False(music.playing);
        }

        [Fact]
        public void MenuOptions()
        {
            Menu();
            // Choosing Fast graphics shows the loading panel, hides it by 0.2 seconds and sets
            // quality level 1.
            Do("click OptionsManager GrafikAyarla Fast");
            Assert.True(On("PanelLoading"));
            Do("wait 0.2");
            Assert.False(On("PanelLoading"));
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal(Color.white, Get<Image>("ButtonFast").color);
            Assert.Equal("Shadows Off", Text("txtShadow"));
            // With Fast graphics, toggling shadows still shows "Shadows Off".
            Do("click OptionsManager On_GolgeClicked");
            Assert.Equal("Shadows Off", Text("txtShadow"));
            Do("click OptionsManager On_OptionsAADegistir 4");
            Assert.Equal(Color.white, Get<Image>("4").color);
            Do("slide sldSensivity 2.5");
            Assert.Equal("2.50", Text("txtSensivity"));
            Do("click OptionsManager On_SensivityResetClicked");
            // The sensitivity reset writes 1 to the saved value, whatever the slider held.
            Assert.Equal(1f, PlayerPrefs.GetFloat("opt_sens"));
            Do("click OptionsManager ControlTypeDegistir 2");
            Assert.Equal(Color.white, Get<Image>("ControlTap").color);
            Do("click OptionsManager OnBtn180Toggle");
            Assert.Equal("Off", Text("txt180"));
            Do("type InputNick Hopper");
            Assert.Equal("Hopper", PlayerPrefs.GetString("ServerNick"));
        }

        [Theory]
        [InlineData("pnlCasualMapItem(Clone) On_MapClicked", "Casual-Classic-Easy")]
        [InlineData("OnBtnCasualRandomClicked 1", "random Casual Normal")]
        [InlineData("pnlSurfMapItem(Clone) On_SurfMapClicked", "Surf-Ice Spike")]
        [InlineData("OnBtnSurfRandomClicked", "random Surf")]
        [InlineData("OnSurfModeClicked", "Surf-Canyon")]
        [InlineData("OnParkourModeClicked Alter", "Parkour-Alter")]
        [InlineData("OnInfiniteModeClicked", "Infinite-Columns")]
        [InlineData("OnInfiniteMapClicked Lava", "Infinite-Lava")]
        [InlineData("OnSpeedrunMapClicked Niwa", "Speedrun-Niwa")]
        [InlineData("OnHighlineClicked", "Parkour-Highline")]
        [InlineData("OnInfinityClicked", "Parkour-Infinity")]
        [InlineData("OnIceWorldClicked", "Parkour-Iceworld")]
        [InlineData("OnOperationSafeBounceClicked", "Parkour-Safebounce")]
        [InlineData("OnShowcaseClicked", "Showcase")]
        [InlineData("OnCompetitiveClicked", "Competitive")]
        [InlineData("OnBtnRandomModeClicked", "random Speedrun")]
        public void GameStarts(string click, string map)
        {
            Menu();
            bool loading = false;
            var panel = Engine.FindAny("PanelLoading");
            // The scene callback runs when game2 loads and records whether the loading panel was
            // up at that moment.
            Engine.RegisterScene("game2", () => loading = panel.activeSelf);
            // Cloned list items are clicked by their own name; every other handler lives on
            // MainMenu.
            Do("click " + (click.Contains("(Clone)") ? click : "MainMenu " + click));
            Do("wait 0.1");
            Assert.Equal("active: game2; loaded: game2", Do("scene"));
            Assert.True(loading);
            // A random casual pick is described by mode and level, other random picks by mode
            // only, and fixed picks by the server map name.
            string level = GameState.OyunMode == OyunMode.Casual ? " " + GameState.OyunSeviye : "";
            Assert.Equal(map, GameState.randomMap ? "random " + GameState.OyunMode + level : GameState.ServerMapIsimGetir());
        }

        [Fact]
        public void EscapePopupsInfoQuit()
        {
            Menu();
            // Opening casual hides the mode panel. The first Escape returns to it, the second
            // opens the quit popup and the third closes it.
            Do("click MainMenu OnCasualClicked");
            Assert.False(On("pnlMods"));
            Escape();
            Assert.Equal((true, false), (On("pnlMods"), On("pnlCasualMaps")));
            Escape();
            Assert.True(On("pnlQuit"));
            Escape();
            Assert.False(On("pnlQuit"));

            // Opening a second popup must close the one already shown.
            Do("click MainMenu MenuPopGoster PanelOptions");
            Do("click MainMenu MenuPopGoster pnlIAP");
            Assert.Equal((false, true), (On("PanelOptions"), On("pnlIAP")));

            // An info message with a time of 1 is shown at once and expected to be hidden after
            // 1.1 seconds.
            MainMenuScript.i.InfoGoster("hello", 1, true);
            Assert.True(On("goInfo") && Text("txtInfo") == "hello");
            Do("wait 1.1");
            Assert.False(On("goInfo"));
            Do("click MainMenu OnExitClicked");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void BoosterCase()
        {
            // A saved booster timer of 600 is expected to show one case and a half-filled bar.
            Menu(("BoostCaseTimer", 600));
            Assert.Equal("1x", Text("txtBoostCaseCount"));
            Assert.Equal(0.5f, Engine.FindAny("GCasePgB").transform.localScale.x);
            // Zeroing the count and reloading the menu checks that the text is read from the saved
            // count and not kept from the earlier load.
            Prefs.BoostCaseCount = 0;
            Engine.LoadNow("mainmenu");
            Engine.Run(2);
            Assert.Equal("0x", Text("txtBoostCaseCount"));
        }

        [Fact]
        public void Translate()
        {
            Menu();
            string logged = null;
            // Keeps the text of the last error log, so the missing-key lookup below can be checked
            // for its message.
            Application.LogCallback log = (text, stack, type) => { if (type == LogType.Error) logged = text; };
            Application.logMessageReceived += log;
            Assert.Equal("G_Good", Managers.TranslateManager.getTranslation("G_Good"));
            // A missing key gives an empty string and logs an error naming the key.
            Assert.Equal("", Managers.TranslateManager.getTranslation("no such key"));
            // The handler is removed before the assert, so later logs in the test cannot overwrite
            // the captured text.
            Application.logMessageReceived -= log;
            Assert.Contains("no such key", logged);
        }

        [Fact]
        public void InfoMessages()
        {
            Menu();
            var messages = Object.FindObjectOfType<MainMenuInfoText>().messages;
            // Six ten-second waits, each read after the wait. Every text shown must come from the
            // message list, and at least two must differ.
            var shown = Enumerable.Range(0, 6).Select(_ => { Do("wait 10"); return Text("txtMenuInfo"); }).ToArray();
            Assert.All(shown, s => Assert.Contains(s, messages));
            Assert.True(shown.Distinct().Count() > 1);
        }
    }
}
