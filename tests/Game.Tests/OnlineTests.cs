using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using SocketIO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The online jobs against the servers stand-in; a second player is a socket the test drives.</summary>
    public class OnlineTests : Harness
    {
        readonly Servers servers = new Servers(); // one a test: the saved data and stats it keeps stay the test's own
        /// <summary>
        /// Shared by every peer in a test; Got reads the newest event of a name.
        /// </summary>
        readonly List<SocketIOEvent> got = new List<SocketIOEvent>();
        /// <summary>
        /// Set by Play from the game's server map name and used by peers and checks to name the
        /// same room.
        /// </summary>
        string room;

        public override void Dispose()
        {
            base.Dispose();
            servers.Dispose();
        }

        static bool Until(Func<bool> done, float seconds = 10)
        {
            // The deadline is wall-clock time, because socket replies do not follow the engine's
            // game time.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end) { Engine.Frame(); Thread.Sleep(10); }
            // The condition is checked once more after the loop, so one that turns true just at
            // the deadline still passes. A timeout returns false instead of throwing, which lets
            // tests assert that something does not happen.
            return done();
        }

        /// <summary>
        /// Lets test JSON be written with single quotes; a value cannot contain an apostrophe.
        /// </summary>
        static JSONObject J(string json) => JSONObject.Parse(json.Replace('\'', '"'));
        static GameObject Obj(string path) => Engine.FindAny(path);
        static Color Mark(string button) => Obj(button).GetComponent<Image>().color;
        static string Url(string host) => "ws://" + host + "/socket.io/?EIO=4&transport=websocket";
        const string Classic = "Casual-Classic-Easy";
        /// <summary>
        /// Null when the menu holds no count dictionary, which the server-list test expects after
        /// the server is switched off.
        /// </summary>
        int? Count(string room) => NetworkMainMenu.i.dictMapOnline?.GetValueOrDefault(room);

        /// <summary>What the stats socket sent of a kind (playerstats' tip, or giveinfo), as the server kept it.</summary>
        JsonElement[] Stats(string kind) => JsonDocument.Parse(servers.Get("/stats")).RootElement.GetProperty("stats").EnumerateArray()
            .Where(s => s.GetProperty("ev").GetString() == kind || s.GetProperty("d").TryGetProperty("tip", out var t) && t.GetString() == kind).ToArray();
        /// <summary>
        /// The last event of that name any peer received, or null if none arrived.
        /// </summary>
        SocketIOEvent Got(string ev) => got.LastOrDefault(e => e.name == ev);

        /// <summary>A second player's socket, connected, recording what it receives.</summary>
        SocketIOComponent Peer(params string[] events)
        {
            var g = new GameObject("Peer");
            // Kept across scene loads, so Menu and Play do not destroy the peer.
            UnityEngine.Object.DontDestroyOnLoad(g);
            var s = g.AddComponent<SocketIOComponent>();
            // The peer connects to whatever server URL the game holds at creation time.
            s.url = GameState.ServerURL;
            foreach (var e in events) s.On(e, got.Add);
            // A peer that never connects fails the test here instead of later.
            Assert.True(Until(() => s.IsConnected));
            return s;
        }

        /// <summary>Opens the menu over saved data of this version and waits for the remote settings.</summary>
        void Menu()
        {
            PlayerPrefs.SetInt("version", 110);
            Engine.LoadNow("mainmenu");
            // Waits for the remote settings to be ready rather than a fixed time.
            Assert.True(Until(() => WebReklamId.i?.ready == true));
        }

        /// <summary>
        /// Starts a casual game on map 3 as the menu does; the peer, if any, joins the game's room
        /// first; returns once the game is in its room.
        /// </summary>
        void Play(SocketIOComponent peer = null, Action inGame = null)
        {
            Menu();
            GameState.OyunMode = OyunMode.Casual;
            GameState.OyunSeviye = OyunSeviye.Normal;
            GameState.randomMap = false;
            GameState.mapIdx = 3;
            SceneManager.LoadScene("game2");
            // Two frames let the game scene start before its room name is read.
            Engine.Run(2);
            room = GameState.ServerMapIsim;
            // The setup runs before the peer joins, so objects it adds already exist when the
            // room's events arrive.
            inGame?.Invoke();
            peer?.Emit("joinroom", J("{'room':'" + room + "'}"));
            // The room text naming the room marks the game as joined.
            Assert.True(Until(() => Do("text txtRoom").Contains(room)));
        }

        [Fact]
        public void GameJoinsItsRoomSendsItsPositionAndSyncsAnimations()
        {
            var peer = Peer("playersPos");
            // Zeroed first, so the later range check shows the server time came from the server.
            GameState.ServerTime = 0;
            Animator anim = null;
            // The animated object is added inside the game scene before joining, so it takes part
            // in the time sync.
            Play(peer, () => anim = new GameObject("Saw").AddComponent<Animator>().gameObject.AddComponent<ServerTimeAnimSync>().GetComponent<Animator>());
            var player = Obj("Player").transform;
            // True when the first position in the latest playersPos matches the player's current
            // x.
            Func<bool> sent = () => Got("playersPos")?.data["res"].list[0]["x"].f == player.position.x;
            Assert.True(Until(sent));
            // The move of 3 units must produce a new send with the new x.
            player.position += new Vector3(3, 0, 0);
            Assert.True(Until(sent));
            Assert.True(Until(() => Do("text txtPing").StartsWith("ping: ")));
            // The server time must be within 300 seconds of the local clock.
            Assert.InRange(GameState.ServerTime, DateTimeOffset.Now.ToUnixTimeSeconds() - 300, DateTimeOffset.Now.ToUnixTimeSeconds() + 300);
            Assert.True(anim.playCount > 0);
        }

        [Fact]
        public void OthersAppearWithTheirLooksMoveSmoothlyAndHideWhenTheyLeave()
        {
            var peer = Peer();
            Play(peer);
            peer.Emit("move", J("{'x':5,'y':1,'z':5,'lx':5,'ly':1,'lz':5,'ry':0,'rw':1,'pr':'-'}"));
            // Rank id 3 is expected to pick the scoreboard's fourth rank image. The cape and
            // effect strings turn on the cape, the first effect child and the nick background.
            peer.Emit("playerinfo", J("{'nick':'Ali','rank_str':'r','rank_id':3,'score':9,'cape_str':'cape-2','playereffect_str':'playereffect-1'}"));
            NetworkPlayer other = null;
            Assert.True(Until(() => (other = UnityEngine.Object.FindObjectOfType<NetworkPlayer>())?.txtNick.text == "Ali"));
            Assert.Equal(new Vector3(5, 1, 5), other.transform.position);
            Assert.Same(ScoreBoardManager.i.replaceImages[3], other.imgRank.sprite);
            Assert.Equal("cape/blue", other.goCape.GetComponent<MeshRenderer>().materials[0].name);
            Assert.True(other.goCape.activeSelf && other.goPlayerEffect.transform.GetChild(0).gameObject.activeSelf && other.goNickbg.activeSelf);
            // With no l fields, a move to x 9 is expected to glide. Part way it must sit strictly
            // between 5 and 9 and count as jumping in both the ground check and the animator.
            peer.Emit("move", J("{'x':9,'y':1,'z':5,'ry':0,'rw':1,'pr':'-'}"));
            Assert.True(Until(() => other.transform.position.x > 5));
            Assert.InRange(other.transform.position.x, 5.01f, 8.9f);
            Assert.True(other.GetComponent<MpGroundCheck>().isJumping && other.GetComponent<Animator>().bools["isJumping"]);
            // A move to x 50 must end with the player standing exactly at 50.
            peer.Emit("move", J("{'x':50,'y':1,'z':5,'ry':0,'rw':1,'pr':'-'}"));
            Assert.True(Until(() => other.transform.position.x == 50));
            // Closing the peer's socket must hide its player object.
            peer.Close();
            Assert.True(Until(() => !other.gameObject.activeSelf));
        }

        [Fact]
        public void APlayerWhoJoinsAfterAnotherSeesThatPlayerStandingStillWithItsNick()
        {
            var peer = Peer();
            Play(inGame: () =>
            {
                peer.Emit("joinroom", J("{'room':'" + room + "'}"));
                peer.Emit("move", J("{'x':5,'y':1,'z':5,'ry':0,'rw':1,'pr':'-'}"));
                peer.Emit("playerinfo", J("{'nick':'Ali','rank_str':'r','rank_id':3,'score':9}"));
                peer.Emit("updateinfo", J("{}")); // kept once the server has handled the peer's earlier events
                // Waits in real time with no engine frames until the server has logged the update,
                // so the game joins only after the peer's state is stored.
                Assert.True(SpinWait.SpinUntil(() => Stats("updateinfo").Length == 1, 10000));
            });
            NetworkPlayer other = null;
            // A player joining later must see the earlier player at its last position, with the
            // nick shown.
            Assert.True(Until(() => (other = UnityEngine.Object.FindObjectOfType<NetworkPlayer>())?.txtNick.text == "Ali" && other.txtNick.gameObject.activeSelf));
            Assert.Equal(new Vector3(5, 1, 5), other.transform.position);
        }

        [Fact]
        public void OthersRidePlatformsByNameAndHideAfterStayingStill()
        {
            var peer = Peer();
            Play(peer, () => new GameObject("Lift").AddComponent<PlatformCatcher>());
            Obj("Lift").transform.position = new Vector3(0, 20, 0);
            // The "pr" field names the platform, so the other player is parented to the object
            // called Lift.
            peer.Emit("move", J("{'x':1,'y':21,'z':0,'lx':1,'ly':1,'lz':0,'ry':0,'rw':1,'pr':'Lift'}"));
            NetworkPlayer other = null;
            Assert.True(Until(() => (other = UnityEngine.Object.FindObjectOfType<NetworkPlayer>()) != null));
            Assert.Same(Obj("Lift").transform, other.transform.parent);
            // After 181 seconds without a move, the other player's model and canvas are hidden.
            Engine.RunSeconds(181);
            Assert.False(other.playerModel.activeSelf || other.playerCanvas.activeSelf);
        }

        static string[] Chat => ChatCanvas.i.GetComponentsInChildren<ChatTextItem>().Select(c => c.chatText.text).ToArray();

        [Fact]
        public void LevelCompletesShowTheKingMakeOthersFallAndReachTheRoomAndChat()
        {
            Prefs.ServerNick = "Me";
            var peer = Peer("levelcomplete", "chatking");
            Play(peer);
            // The chat socket must be connected before the peer joins the game's chat room.
            Assert.True(Until(() => ChatServer.i.socket.IsConnected));
            peer.Emit("joinchat", J("{'chatroom':'" + ChatServer.i.gameServerName + "'}"));
            Engine.Run(2);
            Do("collide /Casual3/End Player");
            // Reaching the end sends a level complete whose nick starts with the local nick and a
            // bracket, and crowns the local player in chat.
            Assert.True(Until(() => Got("chatking") != null && Got("levelcomplete").data["res"]["nick"].str.StartsWith("Me [")));
            Assert.Equal("Me", Got("chatking").data["newking"].str);
            // With the die flag set, another player's level complete must stop this player's game
            // and show that player as king in both places.
            GameState.DieOnLevelComplete = true;
            GameState.gameStarted = true;
            peer.Emit("levelcomplete", J("{'nick':'Ali [00:12]','time':12,'score':40}"));
            Assert.True(Until(() => Do("text txtKingKose") == "Ali [00:12]"));
            Assert.True(Obj("pnlKingOrta").activeSelf && Do("text txtKingOrta") == "Ali [00:12]");
            Assert.False(GameState.gameStarted);
        }

        [Fact]
        public void ATrapTriggeredByOnePlaysForEveryoneInTheRoom()
        {
            var peer = Peer("trap");
            Trap trap = null;
            Play(peer, () =>
            {
                // A trap manager with one trap and one trigger, so the trap's index is 0.
                var tm = new GameObject("TrapManager").AddComponent<TrapManager>();
                trap = new GameObject("Trap").AddComponent<Animator>().gameObject.AddComponent<Trap>();
                var trigger = new GameObject("TrapTrigger").AddComponent<Animator>().gameObject.AddComponent<TrapTrigger>();
                trigger.trap = trap;
                tm.ListTraps = new List<Trap> { trap };
                tm.ListTrapsTriggers = new List<TrapTrigger> { trigger };
            });
            Do("trigger TrapTrigger Player");
            // The local trigger plays the trap once and sends index 0 to the room.
            Assert.True(Until(() => Got("trap") != null && trap.GetComponent<Animator>().playCount == 1));
            Assert.Equal(0, Got("trap").data["trapIdx"].n);
            peer.Emit("trap", J("{'trapIdx':0,'nick':'Ali'}"));
            // A trap event from the peer must play the trap a second time and enable its trigger
            // animator.
            Assert.True(Until(() => trap.GetComponent<Animator>().playCount == 2 && Obj("TrapTrigger").GetComponent<Animator>().enabled));
        }

        [Fact]
        public void ChatShowsInfoMessagesAndNotificationsForTenSecondsAndClosesOnDc()
        {
            // Nineteen letters, so the sent nick shows the cut to 15.
            Prefs.ServerNick = "ABCDEFGHIJKLMNOPQRS";
            var peer = Peer("chatmessage");
            Play();
            // The chat opens with an info line giving one player online in the game's server.
            Assert.True(Until(() => Chat.Any(t => t.Contains("Info:</color>1 online in " + ChatServer.i.gameServerName))));
            peer.Emit("joinchat", J("{'chatroom':'" + ChatServer.i.gameServerName + "'}"));
            Do("type inputChat hello");
            Do("click ChatServer ChatServer.ChatInputSend");
            Assert.True(Until(() => Got("chatmessage") != null));
            Assert.Equal("ABCDEFGHIJKLMNO", Got("chatmessage").data["nick"].str);
            // A 100-character message is expected to show cut to 80 characters after the sender's
            // nick and number.
            peer.Emit("chatmessage", J("{'nick':'Ali','msg':'" + new string('x', 100) + "'}"));
            servers.Emit("notification", "{\"noti\":\"hi\"}");
            Assert.True(Until(() => Chat.Any(t => t.EndsWith("Ali</color><color=#000000ff>#" + Got("chatmessage").data["numb"].str + ":</color> " + new string('x', 80)))));
            Assert.True(Until(() => Chat.Contains("<color=#0066ffff>Notification:</color>hi")));
            // After 10.1 seconds every chat line must be gone.
            Engine.RunSeconds(10.1f);
            Assert.Empty(Chat);
            // A server "dc" closes both the chat and game sockets, and the chat turns off
            // auto-connect.
            servers.Emit("dc", "{}");
            Assert.True(Until(() => !ChatServer.i.socket.IsConnected && !Network.i.socket.IsConnected));
            Do("wait 0.2");
            Assert.False(ChatServer.i.socket.IsConnected || ChatServer.i.socket.autoConnect);
        }

        [Fact]
        public void ChatSendButtonHidesWithoutAKnownServer()
        {
            Menu();
            // With the server switched off, the chat send button stays hidden in the game that
            // starts.
            Do("click btnServerOff ServerListPanelButton.OnServerListPanelButtonClicked");
            Do("click MainMenu OnBtnCasualRandomClicked 1");
            Engine.RunSeconds(1.5f);
            Assert.False(Obj("btnSendMessage").activeSelf);
        }

        [Fact]
        public void ServerListPingsEachServerAndLoadsMpmenuWithTheBest()
        {
            Engine.LoadNow("serverlist");
            // The server list is given 15 seconds to ping and move on to mpmenu with one of the
            // three listed servers.
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "mpmenu", 15));
            Assert.Contains(ServerListManager.SelectedServerName, new[] { "tr", "ovh-fr", "127" });
        }

        [Fact]
        public void ServerButtonsPickAndSwitchServers()
        {
            Engine.LoadNow("serverlist");
            Assert.True(Until(() => Do("text /Canvas/ServerList/socketio-ovh-fr/txt_ping").StartsWith("ping: ")));
            Do("click socketio-ovh-fr BtnServerList.On_BtnServerList");
            // After picking a server, 1.1 seconds brings the Menu scene.
            Do("wait 1.1");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            Assert.Equal("ovh-fr", ServerListManager.SelectedServerName);
            // The custom server button connects to its URL and shows it cut before the socket.io
            // path.
            Do("click btnServer BtnServer.On_BtnServer ws://203.0.113.10:3000/socket.io/?EIO=4&transport=websocket");
            Assert.True(Until(() => Do("text txt_ping").StartsWith("ping: ")));
            Assert.Equal("ws://203.0.113.10:3000/", Do("text txt_server"));
        }

        [Fact]
        public void MpManagerJoinsItsRoomOnRegisterAndCommandsReachTheServer()
        {
            Play();
            var res = "";
            // The listener is added to the game socket, so the command's reply comes back through
            // it.
            Network.i.socket.On("totalplayer", e => res = e.data["res"].ToString());
            Do("click Network Network.SendCommand totalplayer");
            Assert.True(Until(() => res != ""));
            // The room key is the room name followed by "/1", escaped as one path segment, and
            // must show one user.
            Assert.Contains("\"user\":1", servers.Get("/map/" + Uri.EscapeDataString(room + "/1")));
            // The interp button first reads False; clicking it must turn interpolation on.
            Assert.Equal("interp False", Do("text btnInterp"));
            Do("click btnInterp BtnInterp.On_btnInterp");
            Assert.True(Network.i.interp);
        }

        [Fact]
        public void MenuShowsTheCountsTimeInfoAndAdsKeepsAndRestoresTheSaveDataAndClosesOnDc()
        {
            // Coins are saved before the menu opens, so the stats sent to the server carry 700.
            PlayerPrefs.SetInt("coin", 700);
            Menu();
            Engine.RunSeconds(1.1f); // the menu connects again once the remote settings name the servers
            Assert.True(Until(() => NetworkMainMenu.i.socket.IsConnected));
            // One peer in the classic room must show the first casual item as having 1 player.
            Peer().Emit("joinroom", J("{'room':'" + Classic + "'}"));
            var classic = Obj("pnlCasualMapsContent").GetComponentsInChildren<PnlOnlineSay>(true)[0];
            Assert.True(Until(() => classic.gameObject.activeSelf && Do("text txtTotalOnline").EndsWith(" GAMERS ONLINE")));
            Assert.Equal("1 Players", classic.txt_onlinesay.text);
            // A count of 0 from the server must hide the item again.
            servers.Emit("onlineinfo", "{\"total\":1,\"roomlimit\":\"16\",\"map\":{\"" + Classic + "\":0}}", "menu");
            Assert.True(Until(() => !classic.gameObject.activeSelf));
            Assert.InRange(GameState.ServerTime, DateTimeOffset.Now.ToUnixTimeSeconds() - 300, DateTimeOffset.Now.ToUnixTimeSeconds() + 300);
            Assert.True(Until(() => servers.Get("/stats").Contains("\"coin\":700")));
            // An info with a time of 1 shows at once and must hide after 1.1 seconds.
            servers.Emit("info", "{\"msg\":\"hello\",\"time\":1,\"hide\":true}");
            Assert.True(Until(() => MainMenuScript.i.goInfo.activeSelf && MainMenuScript.i.txtInfo.text == "hello"));
            Engine.RunSeconds(1.1f);
            Assert.False(MainMenuScript.i.goInfo.activeSelf);
            // An ads update replaces the interstitial and rewarded ids.
            servers.Emit("adsupdate", "{\"unityadsidand\":\"9\",\"andinters\":\"new-inters\",\"andreward\":\"new-reward\"}");
            Assert.True(Until(() => GleyMobileAds.CustomAdmob.interstitialId + " " + GleyMobileAds.CustomAdmob.rewardedVideoId == "new-inters new-reward"));

            PlayerPrefs.DeleteAll(); // a fresh install on the same device gets its data back
            SceneManager.LoadScene("mainmenu");
            // After the prefs are wiped, reloading the menu must restore the 700 coins from the
            // server.
            Assert.True(Until(() => PlayerPrefs.GetInt("coin") == 700));
            servers.Emit("dc", "{}");
            Assert.True(Until(() => !NetworkMainMenu.i.socket.IsConnected));
        }

        [Fact]
        public void ARewardedVideoBecomesAvailableInTheMenuWithNoOperatorPost()
        {
            Menu();
            Assert.True(Until(() => Advertisements.Instance.IsRewardVideoAvailable()));
        }

        [Fact]
        public void AfterDcAnInfoSentLaterThanTheReconnectDelayIsNotShown()
        {
            Menu();
            Engine.RunSeconds(1.1f); // the menu connects again once the remote settings name the servers
            Assert.True(Until(() => NetworkMainMenu.i.socket.IsConnected));
            servers.Emit("dc", "{}");
            Assert.True(Until(() => !NetworkMainMenu.i.socket.IsConnected));
            // Once the reconnect delay plus one second has passed, the socket must still not
            // reconnect within two real seconds. An info sent then must not appear.
            Engine.RunSeconds(NetworkMainMenu.i.socket.reconnectDelay + 1);
            Assert.False(Until(() => NetworkMainMenu.i.socket.IsConnected, 2));
            servers.Emit("info", "{\"msg\":\"hello\",\"time\":5,\"hide\":true}");
            Assert.False(Until(() => MainMenuScript.i.goInfo.activeSelf, 1));
        }

        [Fact]
        public void RemoteSettingsSetAdsBoostCasesStatsControlAndTheServerListSwitchesServers()
        {
            // Saved as Tap so the check below shows the remote settings switched it to Standart.
            Prefs.ControlType = ControlTypes.Tap;
            Menu();
            Assert.Contains(GleyMobileAds.CustomAdmob.interstitialId, new[] { "ads-main-interstitial", "ads-second-interstitial" });
            Assert.Equal((90, 3f, 3, 2f, 5000), (WebReklamId.wait, GameState.BoostFactor, GameState.ExtraCaseCount, GameState.SocketStatsFreq, GameState.JumpForceKolaylastirPuan));
            Assert.True(GameState.BoostEnabled && GameState.ExtraCaseEnabled && GameState.SocketStatsEnabled);
            Assert.Equal(ControlTypes.Standart, Prefs.ControlType);
            // The server button for the current URL is the one marked active; the other must stay
            // white.
            var (now, other) = GameState.ServerURL.Contains("//eu.") ? ("btnServer-eu", "btnServer-us") : ("btnServer-us", "btnServer-eu");
            Assert.True(Until(() => Mark(now) == ServerListPanelManager.i.colorActive && Count(Classic) == 0));
            Assert.Equal(Color.white, Mark(other));
            // Clicking the other button marks it, and the menu socket moves to that button's URL.
            Do("click " + other + " ServerListPanelButton.OnServerListPanelButtonClicked");
            Assert.Equal(Color.white, Mark(now));
            Assert.True(Until(() => Mark(other) == ServerListPanelManager.i.colorActive && Obj("txtTotalOnline").activeSelf));
            Assert.Equal(Obj(other).GetComponent<ServerListPanelButton>().serverUrl, NetworkMainMenu.i.socket.url);
            // Switching the server off clears the URL, drops the counts and hides the online
            // total.
            Do("click btnServerOff ServerListPanelButton.OnServerListPanelButtonClicked");
            Assert.True(GameState.ServerURL == "" && Count(Classic) == null && !Obj("txtTotalOnline").activeSelf);
        }

        [Fact]
        public void AFullRoomAsksTheInfoServerAndConnectsToTheServerItNames()
        {
            Menu();
            // Sixteen peers fill the classic room, so a click reports every server full.
            var peers = Enumerable.Range(0, 16).Select(_ => Peer()).ToList();
            peers.ForEach(p => p.Emit("joinroom", J("{'room':'" + Classic + "'}")));
            Assert.True(Until(() => Count(Classic) == 16));
            Do("click pnlCasualMapItem(Clone) On_MapClicked");
            Assert.True(Until(() => MainMenuScript.i.txtInfo.text == "All servers full for " + Classic));
            peers[0].Close();
            Assert.True(Until(() => Count(Classic) == 15));
            servers.Emit("onlineinfo", "{\"total\":15,\"roomlimit\":\"15\",\"map\":{\"" + Classic + "\":15}}", "menu");
            Assert.True(Until(() => GameState.maxplayer == 15));
            Do("click pnlCasualMapItem(Clone) On_MapClicked");
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "game2"));
            Assert.Equal(Url("127.0.0.1:" + servers.Port), GameState.ServerURL);
        }

        [Fact]
        public void SocketStatsSendTheDeviceThePeriodsAndAFallsScoreAndAnswerGiveinfo()
        {
            Play();
            // One device report and at least two periodic reports must arrive within ten seconds,
            // the latest naming this room.
            Assert.True(Until(() => Stats("deviceinfo").Length == 1 && Stats("stats").Length >= 2, 10));
            Assert.Equal("StandIn Android Phone", Stats("deviceinfo")[0].GetProperty("d").GetProperty("deviceModel").GetString());
            Assert.Equal(room, Stats("stats").Last().GetProperty("d").GetProperty("ServerMapIsim").GetString());
            // Passing two planes with a z speed of 10.5 and then falling must report a score of
            // 20.
            Do("collide /Casual3/Plane1 Player");
            Obj("Player").GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10.5f);
            Do("collide /Casual3/Plane2 Player");
            Do("collide Player Zemin");
            Assert.True(Until(() => Stats("playerdustu").Length == 1));
            Assert.Equal(20, Stats("playerdustu")[0].GetProperty("d").GetProperty("score").GetInt32());
            // A giveinfo request is answered with the device's unique identifier.
            servers.Emit("giveinfo", "{\"id\":\"op\"}");
            Assert.True(Until(() => Stats("giveinfo").Length >= 1));
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, Stats("giveinfo")[0].GetProperty("d").GetProperty("deviceUniqueIdentifier").GetString());
        }

        [Fact]
        public void ANewerPublishedVersionShowsTheUpdatePanelsWhoseButtonsOpenTheStoreLink()
        {
            Menu();
            Assert.True(Until(() => Obj("PanelUpdateKontrol").activeSelf));
            // A newer published version shows the update panel with its message and the 1.11
            // version.
            Assert.Equal("A new version with new maps is out. 1.11", Do("text txtUpdateMessage") + " " + Do("text txtUpdateVersion"));
            Do("click UpdateControlManager UpdateBhopPro");
            Do("click UpdateManager ArayuzGuncelle");
            Assert.True(Obj("PanelNewUpdate").activeSelf);
            Do("click UpdateManager OnUpdateButtonClicked");
            // Both update buttons open the same store link.
            Assert.Equal(new[] { "market://details?id=com.example.bunnyhop", "market://details?id=com.example.bunnyhop" }, Engine.OpenedUrls);
        }

        [Fact]
        public void APublishedVersionOlderByItsNumbersShowsNoUpdatePanel()
        {
            int port = Servers.FreePort();
            using var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            // Answers one request with version "1.9".
            http.BeginGetContext(r => { var c = http.EndGetContext(r); c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"android_version\":\"1.9\"}")); c.Response.Close(); }, null);
            // The update host is mapped to the local listener ahead of any earlier mapping.
            Environment.SetEnvironmentVariable("STUB_HOSTS", "uc.updates.example=127.0.0.1:" + port + "," + Environment.GetEnvironmentVariable("STUB_HOSTS"));
            Menu(); // this is 1.10
            // Compared number by number, the 9 of "1.9" is below the 10 of "1.10", so no panel is
            // expected. A decimal comparison would rank 1.9 above 1.10.
            Assert.True(Until(() => GameState.UpdateDurum != -2));
            Assert.False(Obj("PanelUpdateKontrol").activeSelf);
        }

        [Theory]
        [InlineData("en-US", "", "Puzzle Friends", "market://details?id=com.example.puzzlefriends")]
        [InlineData("tr-TR", "", "Kelime Oyunu", "https://store.example/kelime")]
        [InlineData("en-US", "com.example.puzzlefriends", null, null)]
        public void GiveawayOffersForTheRegionOrGloballyOpenTheirLinkAndAnInstalledOneGivesTheKnife(string culture, string installed, string app, string link)
        {
            var ui = CultureInfo.CurrentUICulture;
            // The culture and the installed-apps variable are set for this case and put back in
            // the finally block, so later tests see the defaults.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            Environment.SetEnvironmentVariable("STUB_INSTALLED_APPS", installed);
            try
            {
                Menu();
                Assert.True(Until(() => WebOfferWall.ready));
                // An installed offer app is recorded in prefs. It hides both offer panels and adds
                // item 40 to the inventory.
                Assert.Equal(installed != "", PlayerPrefs.GetInt("AppInstalled_com.example.puzzlefriends") == 1);
                Engine.Run(2);
                Assert.Equal(app != null, Obj("pnlGivewayItem").activeSelf && Obj("pnlGivewayItemMarket").activeSelf);
                Assert.Equal(app == null, InventoryHelpers.inventory_idler.Contains(40));
                if (app == null) return;
                Assert.Equal("Install " + app + " to Unlock", Do("text txtOffer2"));
                // Installing opens the region's store link, which must be the only URL opened.
                Do("click MainMenu OnInstallGivewayOfferClicked");
                Assert.Equal(link, Engine.OpenedUrls.Single());
            }
            finally
            {
                CultureInfo.CurrentUICulture = ui;
                Environment.SetEnvironmentVariable("STUB_INSTALLED_APPS", null);
            }
        }
    }
}
