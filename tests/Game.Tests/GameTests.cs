/*
 * Checks the game scene from a player's side. Each test writes the PlayerPrefs, Prefs or static
 * GameState values it needs before Play, because Play reloads mainmenu and then game2, and the
 * game reads them as it starts. The test then drives the running game with Do commands, which
 * collide, click, press, touch, slide, type or wait, and with Engine.Run frames. It asserts on
 * scene objects found by path, on GameState, on the saved prefs and on the captured engine log.
 * Expected numbers in one test often match those of another, so changing a score or speed rule can
 * break several tests together.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Static GameState fields and saved prefs last beyond a test's scene, so a test that changes
    /// one for a moment, like RemoveAdsActive, sets it back before it asserts.
    /// </summary>
    public class GameTests : GameHarness
    {
        /// <summary>
        /// The cases cover a fixed Casual map, the same map on Easy, a random Casual map, whose
        /// index is passed as -1, and Competitive map 0.
        /// </summary>
        [Theory]
        [InlineData(OyunMode.Casual, 3, OyunSeviye.Normal, false)]
        [InlineData(OyunMode.Casual, 3, OyunSeviye.Easy, false)]
        [InlineData(OyunMode.Casual, -1, OyunSeviye.Normal, true)]
        [InlineData(OyunMode.Competitive, 0, OyunSeviye.Normal, false)]
        public void GameStartsAtTheMapsStartWithItsSettings(OyunMode mode, int map, OyunSeviye level, bool random)
        {
            Play(mode, map, level, random);
            // Easy only counts in Casual, so a Competitive game expects the Normal sizes and
            // multipliers whatever level is passed.
            bool casual = mode == OyunMode.Casual, easy = casual && level == OyunSeviye.Easy;
            // Casual and Competitive both load the same additional scene, gameCasualCompetitive,
            // next to game2.
            Assert.EndsWith("loaded: game2, gameCasualCompetitive", Do("scene"));
            // The path is built from mapIdx as read after Play, so in the random case it follows
            // the map the game picked; mapIdx 3 gives "/Casual3/Start".
            var start = Obj(casual ? "/Casual" + GameState.mapIdx + "/Start" : "/Competitive/Start");
            Assert.InRange(GameState.mapIdx, 0, 16);
            // The spawn may sit up to 1.5 units to either side of the start marker but only 0.5
            // units along z.
            Assert.InRange(Player.transform.position.x - start.transform.position.x, -1.5f, 1.5f);
            Assert.InRange(Player.transform.position.z - start.transform.position.z, -0.5f, 0.5f);
            Assert.False(start.GetComponent<MeshRenderer>().enabled);
            Assert.StartsWith("sky/random", RenderSettings.skybox.name);
            Assert.True(Active("Snow") && Active("split_leftWheel") && GameState.gameStarted);
            Assert.Equal("00:00", Do("text txtTime"));
            // Easy widens the block on x and the first step on z from 6 to 7.5.
            Assert.Equal(easy ? 7.5f : 6f, Obj("/Casual3/Blocks/Block").transform.localScale.x);
            Assert.Equal(easy ? 7.5f : 6f, Obj("/Casual3/Blocks/Steps/Step1").transform.localScale.z);
            // Easy scales score by 0.35 and BpCarpan to 0.5; Normal keeps both at 1.
            Assert.Equal(easy ? 0.35f : 1f, Gm.SkorCarpan);
            Assert.Equal(easy ? 0.5f : 1f, Gm.BpCarpan);
            // Only one of the two level buttons shows: btnEasy on Easy, btnPro on Casual Normal,
            // and neither in Competitive.
            Assert.Equal(easy, Active("btnEasy"));
            Assert.Equal(casual && !easy, Active("btnPro"));
            AssertNoExceptions();
        }

        /// <summary>
        /// A plane scores only when the last plane touched was a different one, and Slide leaves
        /// the sliding state on until another plane is touched.
        /// </summary>
        [Fact]
        public void ScorePlanesCountWhenAnotherPlaneWasTouchedLast()
        {
            // Coins start at 100 so that the coins this run earns can be read as the difference.
            PlayerPrefs.SetInt("coin", 100);
            Play(OyunMode.Casual);
            Body.velocity = new Vector3(0, 0, 10.5f);
            // The second Plane2 touch follows a Plane2 touch and adds nothing. The 30 equals
            // Plane1's 10 plus Plane2's 20, which the next theory gives at speed 10.5.
            foreach (var plane in new[] { "Plane1", "Plane2", "Plane2", "Slide" })
                Do("collide /Casual3/" + plane + " Player");
            Assert.Equal("30", Do("text txtScore"));
            // A third of the 30 points is 10 coins; the range also accepts 9 to allow for
            // rounding.
            Assert.InRange(PlayerPrefs.GetInt("coin"), 109, 110);
            Assert.Equal("Slide", GameState.LastPlane);
            Assert.True(GameState.SurfSliding);
            // Touching any other plane ends the slide that Slide started.
            Do("collide /Casual3/Plane1 Player");
            Assert.False(GameState.SurfSliding);
        }

        /// <summary>
        /// At speed 10.5, Plane1 scores 10 and Plane2 scores 20. On Easy, Plane2 at speed 30 scores
        /// 21, with 3 coins after the 0.5 coin multiplier. At speed 0.9 nothing is scored and no
        /// coins are earned.
        /// </summary>
        [Theory]
        [InlineData(OyunSeviye.Normal, "Plane1", 10.5f, 10, 3, 3)]
        [InlineData(OyunSeviye.Normal, "Plane2", 10.5f, 20, 6, 7)]
        [InlineData(OyunSeviye.Easy, "Plane2", 30f, 21, 3, 3)]
        [InlineData(OyunSeviye.Normal, "Plane2", 0.9f, 0, 0, 0)]
        public void ScoreIsSpeedTimesMultipliersAndCoinsAThird(OyunSeviye level, string plane, float speed, int score, int minCoin, int maxCoin)
        {
            Play(OyunMode.Casual, 3, level);
            // Slide is touched first, so the plane under test counts as a change of plane.
            Do("collide /Casual3/Slide Player");
            // The velocity points straight up, so the score depends on the speed's size and not on
            // its forward part.
            Body.velocity = new Vector3(0, speed, 0);
            Do("collide /Casual3/" + plane + " Player");
            Assert.Equal(score, Gm.m_ScoreManager.Score);
            Assert.InRange(PlayerPrefs.GetInt("coin"), minCoin, maxCoin);
        }

        /// <summary>
        /// Scoring past the next rank opens RankPanel3D at once. After the death the new rank panel
        /// plays its animation, and the 3D panel closes once eight seconds have passed.
        /// </summary>
        [Fact]
        public void NewRankShows3DPanelForEightSecondsThenItsAnimation()
        {
            // 240 is 10 short of the 250 that rank 0 needs in the theory below, so the Plane2
            // points scored here cross the threshold.
            PlayerPrefs.SetInt("toplam_puan", 240);
            Play(OyunMode.Casual);
            Do("collide /Casual3/Plane1 Player");
            Body.velocity = new Vector3(0, 0, 20);
            Do("collide /Casual3/Plane2 Player");
            Assert.True(Active("RankPanel3D"));
            Assert.Equal("rank/0", Gm.OldRank3D.sprite.name);
            Assert.Equal("rank/1", Gm.NewRank3D.sprite.name);
            Assert.Equal("SILVER I", Do("text RankText3D"));
            // Three of the eight seconds pass before the death, so the 3D panel is still open
            // while PanelNewRank appears.
            Do("wait 3");
            Do("collide Player Zemin");
            Assert.True(Active("PanelNewRank"));
            Assert.Contains("Oynat", Obj("PanelNewRank").GetComponent<Animator>().triggers);
            Assert.Equal("SILVER I", Do("text sbRankText"));
            // 3 plus 5.1 seconds is just over eight, so the 3D panel must be closed by now.
            Do("wait 5.1");
            Assert.False(Active("RankPanel3D"));
        }

        /// <summary>
        /// Without a game running, only the two saved totals vary. 250 points with no games moves
        /// rank 0 up and 249 does not. Rank 3 at 4000 points needs 10 games, and 9 is not enough.
        /// </summary>
        [Theory]
        [InlineData(250, 0, 0, true)]
        [InlineData(249, 0, 0, false)]
        [InlineData(4000, 9, 3, false)]
        [InlineData(4000, 10, 3, true)]
        public void RankChangesWhenTotalsReachTheNextRank(int total, int games, int rankId, bool changed)
        {
            PlayerPrefs.SetInt("toplam_puan", total);
            PlayerPrefs.SetInt("toplam_oyun", games);
            Assert.Equal(changed, GameManagerHelpers.rankDegisimKontrol(rankId));
        }

        /// <summary>
        /// Each pad sets its own vertical cap and lift and briefly lowers the running sound. The
        /// two cases are the tall JumpPad with cap 100 and JumpPadLow with cap 15.
        /// </summary>
        [Theory]
        [InlineData("JumpPad", 100f, 45.2f)]
        [InlineData("JumpPadLow", 15f, 15.2f)]
        public void JumpPadLiftsSetsVerticalCapAndResets180(string pad, float maxY, float lift)
        {
            Play(OyunMode.Casual);
            // LeftControl starts the 180 turn; after 0.6 seconds the yaw has reached 180.
            Do("key LeftControl");
            Do("wait 0.6");
            Assert.Equal(180f, Player.transform.eulerAngles.y, 0);
            // The small downward part keeps the player pressed to the ground, so the test starts
            // from a grounded run at 12 forward.
            Body.velocity = Player.transform.forward * 12 + Vector3.down;
            Engine.Run(2); // running on the ground, its sound on
            float forward = Forward;
            Do("collide /Casual3/" + pad + " Player");
            Assert.Equal(maxY, Ctrl.MaxHizY);
            Assert.True(Player.GetComponent<AudioSource>().volume < 1f);
            Engine.Run(2);
            // Two frames after the pad, the upward speed lies within 1 below the case's lift, 45.2
            // or 15.2.
            Assert.InRange(Body.velocity.y, lift - 1f, lift);
            // The pad may cost at most 1 unit of forward speed.
            Assert.True(Forward > forward - 1f);
            // After 0.2 seconds the running sound is back at full volume.
            Do("wait 0.2");
            Assert.Equal(1f, Player.GetComponent<AudioSource>().volume);
        }

        /// <summary>
        /// Both ways of dying must end the run the same way: the scoreboard shows the 20 points
        /// from Plane2 at 10.5, the totals and daily counters are saved, and the player is stopped
        /// back at height 10.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FallingOrTouchingTheFloorEndsTheRun(bool floor)
        {
            PlayerPrefs.SetInt("coin", 100);
            PlayerPrefs.SetString("ServerNick", "Ali");
            Play(OyunMode.Casual);
            // Plane1 is touched first so that Plane2 counts, as in the scoring theory.
            Do("collide /Casual3/Plane1 Player");
            Body.velocity = new Vector3(0, 0, 10.5f);
            Do("collide /Casual3/Plane2 Player");
            if (floor) Do("collide Player Zemin");
            else
            {
                // Stopped, then running back off the start block.
                Body.velocity = Vector3.zero;
                // Running backwards moves the player off the start block, and four seconds lets
                // the player fall until the run ends.
                Do("axis Vertical -1");
                Do("wait 4");
            }
            Assert.True(Active("ScoreBoard") && Body.isKinematic && !GameState.gameStarted);
            Assert.Equal("20", Do("text sbScore"));
            Assert.Equal("BEST SCORE : 20", Do("text sbHiScore"));
            Assert.StartsWith("time: 00:0", Do("text sbTime"));
            // The coin line shows only what this run earned, the new total minus the 100 set
            // before Play.
            Assert.Equal($"+{PlayerPrefs.GetInt("coin") - 100} bp", Do("text sbCoin"));
            Assert.Equal(PlayerPrefs.GetInt("coin").ToString(), Do("text sbCoinTotal"));
            // Only this run's 20 points are in the saved total, and it is counted as the first
            // game.
            Assert.Equal(20, PlayerPrefs.GetInt("toplam_puan"));
            Assert.Equal(1, PlayerPrefs.GetInt("toplam_oyun"));
            Assert.Equal(1, Prefs.QuestDailyGameCount);
            // Both timers are stamped with the time manager's seconds at the moment of death.
            Assert.Equal(Gm.m_TimeManager.Seconds, Prefs.BoostCaseTimer);
            Assert.Equal(Gm.m_TimeManager.Seconds, Prefs.LuckyWheelTimer);
            Assert.Equal(10f, Player.transform.position.y);
            // Silenced at the death, also when a fall lands the stopped player back on the start block; heard again in the next run.
            var audio = Player.GetComponent<AudioSource>();
            Assert.Equal(0f, audio.volume);
            // DeathControlPanel has exactly one Text, and it shows the nick saved before Play.
            Assert.Equal("Ali", Obj("DeathControlPanel").GetComponentsInChildren<Text>().Single().text);
            // Trying again and moving forward must bring the running sound back at full volume and
            // playing.
            Do("click ButonManager OnTryAgain");
            Do("axis Vertical 1");
            Do("wait 0.5");
            Assert.True(audio.volume == 1f && audio.playing);
        }

        /// <summary>
        /// An interstitial is due at the death, and it is shown only when ads have not been
        /// removed.
        /// </summary>
        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void DeathShowsADueInterstitialUnlessAdsRemoved(bool removed, bool shown)
        {
            // As at a fresh start of the game, which keeps one interstitial holder per run.
            typeof(ReklamInterstitial).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // A new holder is added after its static flag is cleared, so it acts as the first one
            // of the run.
            new GameObject("ReklamInterstitial").AddComponent<ReklamInterstitial>();
            // These two values make an interstitial due at the next death.
            GameState.reklam_sayac = 1;
            GameState.reklam_beklendi = false;
            GameState.RemoveAdsActive = removed;
            // Initialize runs before Play so the game finds the ads ready. The show call is then
            // seen in the log as the log type "Log", a space and the message.
            Advertisements.Instance.Initialize();
            Play(OyunMode.Casual);
            Do("wait 2");
            Do("collide Player Zemin");
            Assert.True(Active("ScoreBoard"));
            Assert.Equal(shown, log.Contains("Log Advertisements.ShowInterstitial"));
            // reklam_beklendi must stay false when the interstitial is shown and be true when it
            // is held back.
            Assert.Equal(shown, !GameState.reklam_beklendi);
        }

        /// <summary>
        /// Touching End finishes the level at once. Casual then shows the scoreboard, and
        /// Competitive shows its crown animation and ranked end panel instead.
        /// </summary>
        [Theory]
        [InlineData(OyunMode.Casual)]
        [InlineData(OyunMode.Competitive)]
        public void ReachingTheEndCompletesTheLevel(OyunMode mode)
        {
            Play(mode);
            Do("collide /" + (mode == OyunMode.Casual ? "Casual3" : "Competitive") + "/End Player");
            Assert.True(GameState.b_levelTamamlandi && Body.isKinematic);
            // No frames run between Play and the End touch, so the time shown is still zero.
            Assert.Equal("time: 00:00", Do("text sbTime"));
            Assert.Equal(1, Prefs.QuestDailyLevelComplete);
            Assert.Equal(mode == OyunMode.Casual, Active("ScoreBoard"));
            Assert.Equal(mode == OyunMode.Competitive, Active("TacAnimasyonu") && Active("PanelRankedEndGame"));
            AssertNoExceptions();
        }

        /// <summary>
        /// Both scoreboard buttons start a fresh run from the start; only the rewarded one sets
        /// scoreBoardRewarded.
        /// </summary>
        [Theory]
        [InlineData("OnTryAgain")]
        [InlineData("OnRewardedButton")]
        public void ScoreboardRestartsANewRunFromTheStart(string button)
        {
            Play(OyunMode.Casual);
            Do("collide Player Zemin");
            Do("click ButonManager " + button);
            Assert.False(Active("ScoreBoard"));
            Assert.True(GameState.gameStarted && !Body.isKinematic);
            Assert.Equal(button == "OnRewardedButton", GameState.scoreBoardRewarded);
            Assert.Equal("00:00", Do("text txtTime"));
            // The fresh run puts the player back at the start height of 10 used elsewhere in these
            // tests.
            Assert.Equal(10f, Player.transform.position.y);
            Assert.True(Active("split_leftWheel"));
        }

        /// <summary>
        /// The cases are the scoreboard button, the Escape key and the options button.
        /// </summary>
        [Theory]
        [InlineData("click ButonManager OnMainMenu")]
        [InlineData("key Escape")]
        [InlineData("click OptionsIngameManager OnBackToMenuClicked")]
        public void MainMenuButtonsAndEscapeGoBackToTheMenu(string command)
        {
            Play(OyunMode.Casual);
            Do("wait 3");
            Do(command);
            // The key needs one more frame before the loading panel is active; the clicks act at
            // once.
            if (command.StartsWith("key")) Engine.Run(1);
            Assert.True(Active("PanelLoading"));
            Do("wait 0.1");
            // After 0.1 seconds, mainmenu is both the active scene and the only one loaded.
            Assert.Equal("active: mainmenu; loaded: mainmenu", Do("scene"));
        }

        /// <summary>
        /// Competitive is left out of the modes a random pick may choose.
        /// </summary>
        [Fact]
        public void RandomPickSetsAModeAndLoadsANewGame()
        {
            Play(OyunMode.Casual);
            var before = Gm;
            Do("click ButonManager OnRandomClicked");
            Assert.True(GameState.ScoreboardRandom && Active("PanelLoading"));
            Assert.Contains(GameState.OyunMode, new[] { OyunMode.Casual, OyunMode.Parkour, OyunMode.Surf, OyunMode.Infinite, OyunMode.Speedrun });
            Do("wait 0.1");
            Assert.NotSame(before, Gm);
            Assert.StartsWith("active: game2", Do("scene"));
        }

        /// <summary>
        /// Pausing freezes the player and stops audio, the animator and the wheel. Resuming
        /// restores the saved velocity, and a nick typed meanwhile is saved and shown on the
        /// scoreboard.
        /// </summary>
        [Fact]
        public void OptionsPauseAndResumeThePlayerAndSaveTheNick()
        {
            Play(OyunMode.Casual);
            Body.velocity = new Vector3(1, 2, 3);
            Do("click OptionsIngameManager ShowOptions");
            Assert.True(Active("PanelOptionsIngame") && GameState.Paused && AudioListener.pause);
            Assert.False(KnifeController.i.PlayerAnimator.enabled || Active("split_leftWheel"));
            Do("wait 0.5");
            Do("type inputNick Zeynep");
            Do("click OptionsIngameManager HideOptions");
            Assert.Equal(new Vector3(1, 2, 3), Body.velocity);
            Assert.True(KnifeController.i.PlayerAnimator.enabled && !GameState.Paused && !AudioListener.pause && !Body.isKinematic);
            Assert.Equal("Zeynep", Prefs.ServerNick);
            Assert.Equal("Zeynep", Do("text sbNick"));
        }

        /// <summary>
        /// FOV starts at 60 and sensitivity resets to 1; both are shown with two decimals.
        /// </summary>
        [Fact]
        public void OptionsSlidersAndResets()
        {
            Play(OyunMode.Casual);
            Assert.Equal("60.00", Do("text txtFovVal"));
            Do("slide sldFov 90");
            Do("slide sldSensivity 2.5");
            Assert.Equal(90f, Camera.main.fieldOfView);
            Assert.Equal("90.00", Do("text txtFovVal"));
            Assert.Equal("2.50", Do("text txtSensivity"));
            Assert.Equal(2.5f, GameState.Options.Sensivity);
            Do("click OptionsIngameManager On_FovResetClicked");
            Do("click OptionsIngameManager On_SensivityResetClicked");
            Assert.Equal(60f, Camera.main.fieldOfView);
            Assert.Equal("60.00", Do("text txtFovVal"));
            Assert.Equal("1.00", Do("text txtSensivity"));
        }

        [Fact]
        public void OptionsToggle180HideGuiSoundAndControlType()
        {
            Prefs.InGameHintsDisabled = true;
            Play(OyunMode.Casual);
            Do("click OptionsIngameManager OnBtn180Toggle");
            Assert.Equal("180 Off", Do("text t180Btn"));
            Do("click OptionsIngameManager On_HideGuiToggle");
            Assert.Equal("Hide GUI On", Do("text tHideGuiBtn"));
            // Hide GUI hides the HUD panels and makes joystick_jump fully transparent instead of
            // hiding it.
            Assert.False(Active("Hud") || Active("pnlMinimapHud") || Active("pnlKingKose"));
            Assert.Equal(0f, Obj("joystick_jump").GetComponent<Image>().color.a);
            Do("click OptionsIngameManager OnFxClicked");
            Do("click OptionsIngameManager OnMusicClicked");
            Assert.False(Player.GetComponent<AudioSource>().enabled || Camera.main.GetComponent<AudioSource>().playing);
            // The music choice is saved as the string "False", not as an int.
            Assert.Equal("False", PlayerPrefs.GetString("b_music"));
            Assert.True(Prefs.InGameHintsDisabled);
            Do("click OptionsIngameManager ShowOptions");
            Do("click OptionsIngameManager ControlTypeDegistir 2");
            Assert.Equal(ControlTypes.Tap, Prefs.ControlType);
            Assert.True(Active("tap_left") && !Active("split_leftWheel") && !Active("PanelOptionsIngame"));
        }

        /// <summary>
        /// Each child of MobileSingleStickControl must be active exactly when its name is in the
        /// case's list, and no other child may be. Standart and Split expect the same panels.
        /// </summary>
        [Theory]
        [InlineData(ControlTypes.Standart, "split_leftWheel joystick_jump joystick_jump_pnl joystick_180 SplitTouchControl")]
        [InlineData(ControlTypes.Split, "split_leftWheel joystick_jump joystick_jump_pnl joystick_180 SplitTouchControl")]
        [InlineData(ControlTypes.Tap, "tap_left tap_right")]
        [InlineData(ControlTypes.Joystick, "joystick_leftWheel joystick_jump joystick_180")]
        [InlineData(ControlTypes.Both, "joystick_leftWheel joystick_jump joystick_180 tap_leftHalf tap_rightHalf")]
        public void ControlCanvasShowsTheControlTypesPanels(ControlTypes type, string shown)
        {
            Prefs.ControlType = type;
            Prefs.controls160Reset = true;
            Play(OyunMode.Casual);
            foreach (Transform t in Obj("MobileSingleStickControl").transform)
                Assert.Equal(shown.Split(' ').Contains(t.name), t.gameObject.activeSelf);
        }

        /// <summary>
        /// Holding both tap sides cancels the steering. A drag on the split wheel steers without
        /// the jump flag, and a finger lifted on the right half makes the player jump.
        /// </summary>
        [Fact]
        public void TapSteersAndJumpsSplitTouchTurnsAndMovesTheWheel()
        {
            Play(OyunMode.Casual);
            Do("click ButonManager OnTabControllerLeft true");
            Engine.Run(2);
            Assert.True(GameState.TapMode && Ctrl.m_Jump);
            Assert.Equal(-1f, Ctrl.input_x);
            // Two frames of left tap turn the yaw from 0 to 350, a turn of 10 degrees to the left.
            Assert.Equal(350f, Player.transform.eulerAngles.y, 1);
            Do("click ButonManager OnTabControllerRight true");
            Engine.Run(1);
            Assert.Equal(0f, Ctrl.input_x);
            Do("click ButonManager OnTabControllerRight false");
            Do("click ButonManager OnTabControllerLeft false");
            Do("touch 1 began 100 500");
            Engine.Run(1);
            // A 100-pixel drag to the right gives nearly full right input and moves the wheel to x
            // 40.
            Do("touch 1 moved 200 500");
            Engine.Run(2);
            Assert.True(Ctrl.input_x > 0.9f && !GameState.TapMode && !Ctrl.m_Jump);
            Assert.Equal(40f, Obj("split_leftWheel").transform.position.x, 1);
            Do("wait 2");
            Assert.True(Ctrl.Grounded);
            Do("touch 2 began 1500 500");
            Engine.Run(1);
            Do("touch 2 ended 1500 500"); // a finger lifted on the right half jumps
            Do("wait 0.3");
            Assert.False(Ctrl.Grounded);
        }

        /// <summary>
        /// Forward speed is capped at 16 when running, 8 after the 180 turn and 14 while sliding.
        /// </summary>
        [Theory]
        [InlineData("", 16f)]
        [InlineData("180", 8f)]
        [InlineData("slide", 14f)]
        public void ControllerCapsForwardSpeed(string state, float cap)
        {
            Play(OyunMode.Casual);
            if (state == "180") { Do("key LeftControl"); Do("wait 0.6"); }
            GameState.SurfSliding = state == "slide";
            Body.velocity = Player.transform.forward * 30;
            // Up to three frames are run until the controller applies the cap; the loop stops
            // early once the forward speed falls below 29.
            for (int i = 0; i < 3 && Forward > 29f; i++) Engine.Run(1);
            // The cap holds; the ground's braking, gathered in the same step, acts after it.
            Assert.InRange(Forward, cap - 1f, cap);
        }

        /// <summary>
        /// A jump must leave the ground by over half a unit and land back at the same height,
        /// raising GroundEvent exactly once.
        /// </summary>
        [Fact]
        public void AJumpLeavesTheGroundAndLandsAgain()
        {
            Play(OyunMode.Casual);
            Do("wait 0.5");
            int landings = 0;
            // The handler is added after the first half second of settling, so the landing at the
            // start of the game is not counted.
            Ctrl.GroundEvent += (s, e) => landings++;
            float y = Player.transform.position.y;
            Assert.True(Ctrl.Grounded);
            Do("button Jump 1");
            Do("wait 0.3");
            Do("button Jump 0");
            Assert.True(!Ctrl.Grounded && Player.transform.position.y > y + 0.5f);
            Do("wait 1.5");
            Assert.True(Ctrl.Grounded);
            Assert.Equal(y, Player.transform.position.y, 2);
            Assert.Equal(1, landings);
        }

        /// <summary>
        /// Running forward with Jump held for six seconds must score at least once and still be in
        /// play.
        /// </summary>
        [Fact]
        public void RunningAndHoppingOnToTheScorePlanesScores()
        {
            Play(OyunMode.Casual);
            Do("axis Vertical 1");
            Do("button Jump 1");
            Do("wait 6");
            Assert.True(GameState.gameStarted);
            Assert.InRange(Gm.m_ScoreManager.Score, 1, 40);
            Assert.Contains(ScoreCollision.LastTrigger.name, new[] { "Plane2", "Slide" });
        }

        /// <summary>
        /// Strafing with Jump held builds ground speed above 13 within half a second. Axis and tap
        /// inputs are merged into input_x, and Autowalk supplies input_forward.
        /// </summary>
        [Fact]
        public void ControllerGainsByStrafingAndMergesInputs()
        {
            Play(OyunMode.Casual);
            Do("axis Horizontal 1");
            Do("button Jump 1");
            Do("wait 0.5");
            Assert.True(new Vector2(Body.velocity.x, Body.velocity.z).magnitude > 13f);
            Do("axis Horizontal 0.5");
            Engine.Run(1);
            Assert.Equal(0.5f, Ctrl.input_x);
            Do("click ButonManager OnTabControllerRight true");
            Engine.Run(1);
            // A held right tap wins over the axis's 0.5 and gives full input.
            Assert.Equal(1f, Ctrl.input_x);
            Assert.Equal(0f, Ctrl.input_forward);
            Prefs.ControlType = ControlTypes.Autowalk;
            Engine.Run(1);
            Assert.Equal(1f, Ctrl.input_forward);
        }

        [Fact]
        public void LevelTuningAnimatorAndBoosterHeaderFollowInputs()
        {
            Play(OyunMode.Casual);
            // The level's BunnyMaxHiz is changed after Play, and the controller must pick it up
            // again.
            Obj("LevelFizik").GetComponent<LevelFizik>().BunnyMaxHiz = 20f;
            GameState.RemoveAdsActive = true;
            Do("collide Player Zemin");
            Engine.Run(2);
            // The flag is set back at once because it is static and would otherwise carry into
            // other tests.
            GameState.RemoveAdsActive = false;
            Assert.Equal(20f, Ctrl.BunnyMaxHiz);
            Assert.Equal(-9.8f, Physics.gravity.y);
            Assert.Equal("Booster", Do("text txtBoosterHeader"));
            // The third-person animator is idle after the death and shows the jump in the next
            // run.
            var anim = Obj("tpsmodel").GetComponent<Animator>();
            Assert.True(anim.bools["isIdle"] && !anim.bools["isJumping"]);
            Do("click ButonManager OnTryAgain");
            Do("button Jump 1");
            Do("wait 0.3");
            Assert.True(anim.bools["isJumping"]);
        }

        /// <summary>
        /// The TPS camera shows the cape and hides the first-person hands. The minimap toggle flips
        /// both the panel and the saved setting, and Infinite has no minimap at all.
        /// </summary>
        [Fact]
        public void CameraModeAndMinimapToggle()
        {
            Play(OyunMode.Casual);
            Do("click CameraManager toggleCameraMode");
            Assert.True(Active("TpsCamera") && !Active("fpseller") && Obj("cape").GetComponent<MeshRenderer>().enabled);
            Do("click MinimapManager On_MinimapToggle_Click");
            Assert.True(!Active("pnlMinimapHud") && Prefs.IsMinimapDisabled);
            Do("click MinimapManager On_MinimapToggle_Click");
            Assert.True(Active("pnlMinimapHud") && !Prefs.IsMinimapDisabled);
            Play(OyunMode.Infinite);
            Assert.False(Active("pnlMinimap") || Active("btnToggleMinimap"));
        }

        /// <summary>
        /// Only the active knife's model is shown under fpsbicak; spinner takes a blade material
        /// and the other knives a handle material.
        /// </summary>
        [Theory]
        [InlineData(8, 2, "karambit")]
        [InlineData(14, 0, "butterfly")]
        [InlineData(36, 7, "spinner")]
        public void HandsShowTheActiveKnifeAndGloveMaterials(int knife, int glove, string model)
        {
            PlayerPrefs.SetInt("aktifbicak", knife);
            PlayerPrefs.SetInt("aktifeldiven", glove);
            Play(OyunMode.Casual);
            foreach (Transform t in Obj("fpsbicak").transform) Assert.Equal(t.name == model, t.gameObject.activeSelf);
            var mats = Obj(model).GetComponent<MeshRenderer>().materials;
            Assert.Equal(model == "spinner" ? "knife/blade" + knife : "knife/handle" + knife, mats[0].name);
            Assert.Equal("Gloves/glove" + glove, Obj("fpseller").GetComponent<SkinnedMeshRenderer>().materials[0].name);
        }
    }
}
