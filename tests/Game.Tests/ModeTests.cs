/*
 * Starts each game mode and map through the inherited Play helper. Each test then fires
 * collisions, triggers, clicks and waits by object name. Results are read from positions,
 * velocities, active objects, render settings, time scale, saved prefs and the log. Maps builds
 * the full table of modes, map numbers and scene names from GameState's scene dictionaries, so a
 * newly listed map is covered by the first theory with no further change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace Game.Tests
{
    public class ModeTests : GameHarness
    {
        /// <summary>
        /// Surf maps 0 to 12 share one scene, so they are listed by index. The other modes take
        /// their key and scene pairs from the dictionaries, and the showcase adds one entry.
        /// </summary>
        public static IEnumerable<object[]> Maps() =>
            Enumerable.Range(0, 13).Select(i => new object[] { OyunMode.Surf, i, "gameSurf" })
                .Concat(GameState.ParkourSceneNames.Select(p => new object[] { OyunMode.Parkour, (int)p.Key, p.Value }))
                .Concat(GameState.InfiniteSceneNames.Select(p => new object[] { OyunMode.Infinite, (int)p.Key, p.Value }))
                .Concat(GameState.SpeedrunSceneNames.Select(p => new object[] { OyunMode.Speedrun, (int)p.Key, p.Value }))
                .Append(new object[] { OyunMode.Showcase, 0, "gameShowcase" });

        [Theory]
        [MemberData(nameof(Maps))]
        public void EveryMapLoadsWithThePlayerAtItsStart(OyunMode mode, int map, string scene)
        {
            Play(mode, map);
            Assert.Contains("loaded: game2, " + scene, Do("scene"));
            // A surf map keeps its start under its own numbered group; every other mode uses the
            // course start.
            var start = Obj(mode == OyunMode.Surf ? "/Surf" + map + "/Start" : "/Course/Start").transform.position;
            // A distance of up to 1.6 units from the start counts as standing on it.
            Assert.InRange(Vector3.Distance(start, Player.transform.position), 0f, 1.6f);
            // No log line may begin with "Exception" or "Error" while the map loads.
            Assert.DoesNotContain(log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
        }
        [Theory]
        [InlineData(0, 1.0f, true)]
        [InlineData(11, 1.2f, false)]
        public void SurfShowsTheMapWithItsSkyAmbientAndSnow(int map, float ambient, bool snow)
        {
            Play(OyunMode.Surf, map);
            // Of the thirteen surf groups, only the chosen one may be active.
            for (int i = 0; i < 13; i++) Assert.Equal(i == map, Active("Surf" + i));
            Assert.Equal("sky/surf" + map, RenderSettings.skybox.name);
            Assert.Equal(ambient, RenderSettings.ambientIntensity);
            Assert.Equal(snow, Active("Snow"));
        }

        [Fact]
        public void RandomSurfPicksANewMapAfterAFall()
        {
            // After a fall onto the ground, random surf must move to a different map index and
            // swap which group is active.
            Play(OyunMode.Surf, random: true);
            int first = GameState.mapIdx;
            Do("collide Player Zemin");
            Assert.NotEqual(first, GameState.mapIdx);
            Assert.True(Active("Surf" + GameState.mapIdx) && !Active("Surf" + first));
        }

        [Fact]
        public void PortalShowsTheExitsMapTurnsTheSpeedAndSlowsTimeUnlessPaused()
        {
            Play(OyunMode.Surf, 0);
            // A test portal of 0 forces exit 0, which the table in the next test ties to map 1.
            Obj("PortalManager").GetComponent<PortalManager>().TestPortal = 0;
            // The player moves mainly along z before the portal, so the expected x velocity
            // afterwards shows the speed was turned.
            Body.velocity = new Vector3(0, -3, 20);
            Do("trigger /Surf0/Portal Player");
            Assert.Equal(Obj("Exit0").transform.position, Player.transform.position);
            Assert.True(Active("Surf1") && !Active("Surf0") && GameState.mapIdx == 1);
            Assert.Equal("sky/surf1", RenderSettings.skybox.name);
            Assert.Equal(15f, Body.velocity.x, 3);
            // Passing through the portal slows time to 0.3. Pausing keeps it there, and four
            // unpaused seconds bring it back to 1.
            Assert.Equal(0.3f, Time.timeScale);
            GameState.Paused = true;
            Do("wait 1");
            Assert.Equal(0.3f, Time.timeScale);
            GameState.Paused = false;
            Do("wait 4");
            Assert.Equal(1f, Time.timeScale);
        }

        [Theory]
        [InlineData(2, 2)]
        [InlineData(-1, -1)]
        [InlineData(3, -1)]
        public void PortalExitIsRandomUnlessAValidTestPortalIsSet(int testPortal, int exit)
        {
            Play(OyunMode.Surf, 0);
            var pm = Obj("PortalManager").GetComponent<PortalManager>();
            // Test portals 2 and -1 are used as given; 3 is out of range, so that case is expected
            // to fall back to a random exit.
            pm.TestPortal = testPortal;
            Do("trigger /Surf0/Portal Player");
            // The exit is found by matching the player's position with each exit transform.
            int k = Array.FindIndex(pm.PortalCikis, t => t.position == Player.transform.position);
            Assert.InRange(k, 0, 2);
            if (exit >= 0) Assert.Equal(exit, k);
            // Exits 0, 1 and 2 lead to maps 1, 3 and 10; for example, k = 2 must leave mapIdx at
            // 10.
            Assert.Equal(new[] { 1, 3, 10 }[k], GameState.mapIdx);
        }

        [Fact]
        public void MovingPlatformsCarryThePlayerWhileInside()
        {
            Play(OyunMode.Surf, 0);
            var platform = Obj("MovingPlatform1").transform;
            // Entering the platform's trigger parents the player to it, so moving the platform 4
            // units moves the player 4 units. Leaving clears the parent, and the platform stays
            // registered by name.
            Do("trigger MovingPlatform1 Player");
            Assert.Equal(platform, Player.transform.parent);
            float x = Player.transform.position.x;
            platform.position += Vector3.right * 4;
            Assert.Equal(x + 4, Player.transform.position.x, 3);
            Do("untrigger MovingPlatform1 Player");
            Assert.Null(Player.transform.parent);
            Assert.Equal(platform, PlatformCatcher.i.platforms["MovingPlatform1"]);
        }

        [Theory]
        [InlineData(ParkourMap.Iceworld, "sky/surf3", "game2", false)]
        [InlineData(ParkourMap.Safebounce, "sky/surf3", "game2", true)]
        [InlineData(ParkourMap.Airdrop, "sky/surf12", "game2", false)]
        [InlineData(ParkourMap.Danger, null, "gameDanger", false)]
        public void ParkourMapsChooseTheirSky(ParkourMap map, string sky, string active, bool snow)
        {
            Play(OyunMode.Parkour, (int)map);
            // A null sky skips the skybox check for the map that runs in its own active scene.
            if (sky != null) Assert.Equal(sky, RenderSettings.skybox.name);
            Assert.StartsWith("active: " + active + ";", Do("scene"));
            Assert.Equal(snow, Active("Snow"));
        }

        [Fact]
        public void OperationSafebounceSavesItsCompletion()
        {
            Play(OyunMode.Parkour, (int)ParkourMap.Safebounce);
            Do("collide /Course/End Player");
            Assert.Equal(1, PlayerPrefs.GetInt("OperationTamamlandiSafeBounce"));
            Assert.True(Active("ScoreBoard"));
        }

        [Theory]
        [InlineData("Teleporter", "TeleportTarget", false)]
        [InlineData("TeleporterKing", "/Course/Start", true)]
        public void TeleportersMoveAndStopThePlayer(string teleporter, string target, bool die)
        {
            Play(OyunMode.Parkour, (int)ParkourMap.Eztrap);
            // The velocity is set to nonzero first, so the zero read afterwards proves the
            // teleporter cleared it.
            Body.velocity = new Vector3(3, 4, 5);
            Do("collide " + teleporter + " Player");
            Assert.Equal(Obj(target).transform.position, Player.transform.position);
            Assert.Equal(Vector3.zero, Body.velocity);
            // Only the king teleporter, which returns the player to the start, sets
            // DieOnLevelComplete.
            Assert.Equal(die, GameState.DieOnLevelComplete);
        }

        [Fact]
        public void TrapTriggersRestOfflineAndTheManagerPlaysATrapByIndex()
        {
            Play(OyunMode.Parkour, (int)ParkourMap.TrapTest);
            for (int i = 0; i < 3; i++)
            {
                // The log is cleared before each trigger, so each expectation sees only that
                // trigger's warning.
                log.Clear();
                Do("trigger TrapTrigger1 Player");
                // The first trigger warns, the second at 9.9 seconds must not, and the third at
                // 10.1 seconds must warn again.
                Assert.Equal(i != 1, log.Contains("Warning TrapTrigger Network Sorunu, Trap aktifleştirilmiyor"));
                Do(i == 0 ? "wait 9.9" : "wait 0.2");
            }
            // Offline, the trigger must not start the trap's animator.
            Assert.False(Obj("Trap1").GetComponent<Animator>().enabled);
            // A network trap call with index 1 must enable trap 1 and its trigger, and leave index
            // 0 alone.
            Do("click TrapManager OnNetworkTrap 1");
            foreach (var n in new[] { "Trap0", "TrapTrigger0", "Trap1", "TrapTrigger1" })
                Assert.Equal(n.EndsWith("1"), Obj(n).GetComponent<Animator>().enabled);
        }

        [Fact]
        public void TheNearestStartBoxReportsOnlinePlayersDeathsByNick()
        {
            Play(OyunMode.Parkour, (int)ParkourMap.Arena);
            // An instance of the network player prefab gives an object whose nick text the loop
            // can change.
            var nick = UnityEngine.Object.Instantiate(Obj("Network").GetComponent<Network>().playerPrefab).GetComponent<NetworkPlayer>().txtNick;
            // Only the third entry, a real nick on the near box, is expected in the panel. The far
            // box and the placeholder "nickname" leave nothing.
            foreach (var (box, name) in new[] { ("StartBoxFar", "Ali"), ("StartBox", "nickname"), ("StartBox", "Veli") })
            {
                nick.text = name;
                Do("trigger " + box + " NetworkPlayer(Clone)");
            }
            Assert.Equal("Veli", Obj("DeathControlPanel").GetComponentsInChildren<Text>().Single().text);
        }

        [Fact]
        public void WallCountsDownThenAnimatesAndBlocksFollowServerTime()
        {
            Play(OyunMode.Parkour, (int)ParkourMap.Skyscraper);
            // The wall countdown starts at 5 and reads 1 after four seconds, with the animator
            // still off. One more second brings 0 and starts the animator.
            Assert.Equal("5", Do("text txtWallCountDown"));
            Do("wait 4");
            Assert.Equal("1", Do("text txtWallCountDown"));
            Assert.False(Obj("Wall").GetComponent<Animator>().enabled);
            Do("wait 1");
            Assert.Equal("0", Do("text txtWallCountDown"));
            Assert.True(Obj("Wall").GetComponent<Animator>().enabled);
            // With the check time set to now, the expected normalized time of 0.25 equals the
            // fractional part of the server time 100.25.
            GameState.ServerTime = 100.25;
            GameState.ServerTimeChecked = Time.time;
            Network.SyncAnims();
            Assert.Equal(0.25f, Obj("Swing").GetComponent<Animator>().normalizedTime, 3);
        }

        [Theory]
        [InlineData(InfiniteMap.Columns)]
        [InlineData(InfiniteMap.Lava)]
        public void InfiniteAddsColumnsAheadAsThePlayerNears(InfiniteMap map)
        {
            Play(OyunMode.Infinite, (int)map);
            // Infinite maps draw only 30 units ahead.
            Assert.Equal(30f, Camera.main.farClipPlane);
            // At z 9 no column exists. At z 11 one appears at 68, and at z 30 a second appears at
            // 86, 18 further on.
            foreach (var (z, columns) in new[] { (9f, ""), (11f, "68"), (30f, "68 86") })
            {
                Player.transform.position = new Vector3(0, 10, z);
                // Two frames let the column spawner react to the moved player.
                Engine.Run(2);
                Assert.Equal(columns, string.Join(" ", UnityEngine.Object.FindObjectsOfType<ScoreCollision>().Where(c => c.name.StartsWith("Column")).Select(c => c.transform.position.z)));
            }
        }

        [Theory]
        [InlineData(OyunMode.Infinite, (int)InfiniteMap.Helena, 30f, "infiniteHelena")]
        [InlineData(OyunMode.Speedrun, (int)SpeedrunMap.Fearless, 3000f, "gameFearless")]
        public void InfiniteAndSpeedrunActivateTheMapAndRewardedRestartKeepsThePlace(OyunMode mode, int map, float far, string scene)
        {
            Play(mode, map);
            Assert.Equal(far, Camera.main.farClipPlane);
            Assert.StartsWith("active: " + scene + ";", Do("scene"));
            // After a fall, the rewarded restart must resume the game with the scoreboard hidden,
            // at the same spot where the player fell.
            Do("collide Player Zemin");
            var at = Player.transform.position;
            Do("click ButonManager OnRewardedButton");
            Assert.True(GameState.gameStarted && !Active("ScoreBoard"));
            Assert.Equal(at, Player.transform.position);
        }

        [Fact]
        public void ShowcaseHidesTheHudAndSharesAScreenshot()
        {
            Play(OyunMode.Showcase, 0);
            // Showcase hides the HUD, the minimap and the touch controls, and freezes the body.
            Assert.False(Active("Hud") || Active("pnlMinimapHud") || Obj("MobileSingleStickControl").GetComponent<Canvas>().enabled);
            Assert.True(Body.isKinematic);
            Do("click ShareImageCanvas On_ButtonShareShowcase");
            Assert.False(Active("btnShareShowcase"));
            // One frame lets the screenshot be written into the saved-data folder, where it must
            // be the only PNG.
            Engine.Run(1);
            var png = Directory.GetFiles(DataPath, "*.png").Single();
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, File.ReadAllBytes(png).Take(4));
            // The share is only logged as an Android send intent carrying the file path.
            Assert.Contains("Log startActivity Intent { act=android.intent.action.SEND typ=image/png extras={android.intent.extra.STREAM=file://" + png
                + ", android.intent.extra.TEXT=, android.intent.extra.SUBJECT=SUBJECT} }", log);
            // Both share buttons come back once the share is sent.
            Assert.True(Active("btnShareShowcase") && Active("btnOyunIciPaylasFacebook"));
        }

        [Fact]
        public void InGameShareShowsUploadingThenDone()
        {
            Play(OyunMode.Casual);
            Assert.False(Active("btnShareShowcase"));
            Do("click ShareImageCanvas On_ButtonOyuniciPaylas");
            // Within 0.4 seconds the in-game share must be sent and show its done panel, which
            // hides again three seconds later.
            Do("wait 0.4");
            Assert.Contains(log, l => l.StartsWith("Log startActivity"));
            Assert.True(Active("pnlOyuniciPaylasDone") && !Active("pnlOyuniciPaylasUploading"));
            Do("wait 3");
            Assert.False(Active("pnlOyuniciPaylasDone"));
        }

        [Fact]
        public void TutorialBlocksPlayTheirVideoAndTheLastCompletes()
        {
            Play(OyunMode.Parkour, (int)ParkourMap.Tutorial);
            Assert.StartsWith("active: gameTutorial;", Do("scene"));
            Assert.False(Active("TutorialVideo") || Active("TutorialComplete"));
            // The first tutorial block freezes the body, hides the wheel control and plays clip 1.
            // Closing undoes all three.
            Do("collide Tutorial1 Player");
            var vp = Obj("TutorialVideo").GetComponent<VideoPlayer>();
            Assert.True(Active("TutorialVideo") && Body.isKinematic && !Active("split_leftWheel") && vp.playing);
            Assert.Equal("Tutorial 1", Do("text txtVideo"));
            Assert.Equal("tutorial/1", vp.clip.name);
            Do("click GameManagerTutorial OnBtnCloseClicked");
            Assert.False(Active("TutorialVideo") || Body.isKinematic || vp.playing);
            Assert.True(Active("split_leftWheel"));
            // The end block shows the completion panel; closing it returns to the menu alone.
            Do("collide TutorialEnd Player");
            Assert.True(Active("TutorialComplete"));
            Do("click GameManagerTutorial OnCloseTutorial");
            Do("wait 0.1");
            Assert.Equal("active: mainmenu; loaded: mainmenu", Do("scene"));
        }

        [Theory]
        [InlineData("Tutorial0 Tutorial0", false)]
        [InlineData("Tutorial0 Tutorial1", true)]
        [InlineData("Tutorial0 fall Tutorial0", true)]
        [InlineData("other:Tutorial0 Tutorial0", false)]
        public void ATutorialBlockDoesNotFireTwiceInARowUntilAFall(string touches, bool fires)
        {
            Play(OyunMode.Parkour, (int)ParkourMap.Tutorial);
            foreach (var t in touches.Split(' '))
            {
                // Closing before every touch means the video state at the end reflects only the
                // last touch.
                Do("click GameManagerTutorial OnBtnCloseClicked");
                // A "fall" is the player landing on the ground. "other:" makes a block collide
                // with the ground instead of the player, which must not fire it.
                Do(t == "fall" ? "collide Player Zemin" : t.StartsWith("other:") ? "collide " + t.Substring(6) + " Zemin" : "collide " + t + " Player");
            }
            Assert.Equal(fires, Active("TutorialVideo"));
        }

        [Fact]
        public void AFallAfterATutorialBlockStartsAgainAtThatBlock()
        {
            Play(OyunMode.Parkour, (int)ParkourMap.Tutorial);
            // After touching block 2 and falling, Try Again must restart near Start2 rather than
            // the course start.
            Do("collide Tutorial2 Player");
            Do("click GameManagerTutorial OnBtnCloseClicked");
            Do("collide Player Zemin");
            Assert.True(Active("ScoreBoard"));
            Do("click ButonManager OnTryAgain");
            Assert.InRange(Vector3.Distance(Obj("Start2").transform.position, Player.transform.position), 0f, 1.6f);
            AssertNoExceptions();
        }

        [Fact]
        public void HintPanelStepsThroughItsHintsThenFreesThePlayer()
        {
            Play(OyunMode.Parkour, (int)ParkourMap.Tutorial);
            Obj("pnlTutorialHint").SetActive(true);
            Body.isKinematic = true;
            // The first two clicks step to hint 1 and hint 2. The third closes the panels,
            // unfreezes the body and raises the hint counter to 1.
            for (int i = 1; i < 3; i++)
            {
                Do("click TutorialHintManager OnTutorialHintPanelClicked");
                Assert.True(Active("hint" + i) && !Active("hint" + (i - 1)));
            }
            Do("click TutorialHintManager OnTutorialHintPanelClicked");
            Assert.False(Active("pnlTutorialHint") || Active("pnlIngameHints") || Body.isKinematic);
            Assert.Equal(1, Prefs.InGameHintsSayac);
        }
    }
}
