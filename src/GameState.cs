/*
 * Holds process-wide game state as static fields: the current mode, map and difficulty, references
 * to manager objects that scenes set, tuning values, and server settings. Lookup tables map each
 * map enum to its Unity scene name. The map-name helpers turn either the current state, or a mode
 * and map given as strings, into a label such as Parkour-Danger, falling back to a placeholder
 * when no label applies. A few properties read PlayerPrefs, the offer-wall status or the operating
 * system string on each access.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using System;
using UnityEngine.SceneManagement;

public static class GameState {
    public static bool reklam_beklendi = false;
    public static int reklam_sayac = 60;

    public static LoadingManager LoadingManager;
    public static Sprite avatarSprite;
    public static OptionsManager Options;
    internal static GameObject btnShareShowcase;
    public static string FacebookIsim;

	internal static OyunMode OyunMode = OyunMode.Speedrun;//baslangic paketi test
	internal static ParkourMap ParkourMap = ParkourMap.Danger;
    internal static InfiniteMap InfiniteMap = InfiniteMap.Lava;
	public static SpeedrunMap SpeedrunMap = SpeedrunMap.MoodNight;//baslangic paketi test
    /// <summary>
    /// Index into haritaBilgi.Isımler for casual maps and into IsımlerSurf for surf maps. A value
    /// of -1 means no map is chosen: GameManagerCasual then draws a random start, and the label
    /// helpers leave the map out.
    /// </summary>
    internal static int mapIdx = 11;
    internal static Texture2D avatarTexture;
    public static OyunSeviye OyunSeviye = OyunSeviye.Normal;
    public static Dictionary<string, string> RemoteConfig=new Dictionary<string, string>();
    public static bool randomMap = false;
    /// <summary>
    /// A value of -1 makes GameManagerCasual pick a random skybox; any other value is passed to
    /// SkyboxDegistir.
    /// </summary>
    public static int downRandomSky = -1;
    public static AnalyticsManager AnalyticsManager;
    public static bool internetConnection = false;
    public static string LastPlane;
    public static bool IsAndroid;

    /// <summary>
    /// Compared with SceneManager scene names. GameSceneName matches the literal that
    /// GameManagerHelpers.EditordenBaslatmaFixi loads.
    /// </summary>
    public const string MainMenuSceneName = "mainmenu";
    public const string GameSceneName = "game2";
    public const string CasualCompetitiveSceneName = "gameCasualCompetitive";
    public const string InfinitySceneName = "gameInfinity";
    public const string ShowcaseSceneName = "gameShowcase";
    public const string SurfSceneName = "gameSurf";

    /// <summary>
    /// Maps each Parkour map to its scene; Infinity reuses the shared infinity scene constant. A
    /// map missing from this table has no scene to look up.
    /// </summary>
    public static Dictionary<ParkourMap, string> ParkourSceneNames = new Dictionary<ParkourMap, string> {
        {ParkourMap.Highline, "gameHighline"},
        {ParkourMap.Infinity, InfinitySceneName},
        {ParkourMap.Iceworld, "gameIceworld"},
        {ParkourMap.Safebounce, "gameOperationSafebounce"},
        {ParkourMap.BeyondSpace, "gameBeyondSpace"},
        {ParkourMap.Airdrop, "gameAirdrop"},
        {ParkourMap.OnTheClouds, "gameOnTheClouds"},
        {ParkourMap.Alter, "gameAlter"},
        {ParkourMap.Tutorial, "gameTutorial"},
        {ParkourMap.Eztrap, "gameEztrap"},
        {ParkourMap.Arena, "gameArena"},
        {ParkourMap.Skyscraper, "gameSkyscraper"},
        {ParkourMap.TrapTest, "gameTrapTest"},
        {ParkourMap.Danger, "gameDanger"}
    };

    /// <summary>
    /// The four Infinite-mode maps and their scenes.
    /// </summary>
    public static Dictionary<InfiniteMap, string> InfiniteSceneNames = new Dictionary<InfiniteMap, string> {
        {InfiniteMap.Columns,"infiniteColumns"},
        {InfiniteMap.Helena,"infiniteHelena"},
        {InfiniteMap.Cyberpunk,"infiniteCyberpunk"},
        {InfiniteMap.Lava,"infiniteLava"},
    };

    /// <summary>
    /// Maps Speedrun maps to scenes; the default SpeedrunMap, MoodNight, is included.
    /// </summary>
    public static Dictionary<SpeedrunMap, string> SpeedrunSceneNames = new Dictionary<SpeedrunMap, string> {
        {SpeedrunMap.Careful, "gameCareful"},
        {SpeedrunMap.Mood, "gameMood"},
        {SpeedrunMap.Serenity, "gameSerenity"},
        {SpeedrunMap.Ether, "gameEther" },
        {SpeedrunMap.Fearless, "gameFearless"},
        {SpeedrunMap.Niwa, "gameNiwa"},
        {SpeedrunMap.Blocks, "gameBlocks"},
        {SpeedrunMap.Pillar, "gamePillar"},
        {SpeedrunMap.Starlight, "gameStarlight"},
        {SpeedrunMap.MoodNight, "gameMoodNight"},
    };
    public static KutuCesidi KutuCesidi = KutuCesidi.Booster;
    public static LuckyWheelManager luckyWheelManager;
    public static float ChartboostGosterimOran = 0.1f;
    public static BhopProVersionInfo VersionInfo {
        get;
        set;
    }
    public static string reklam_id;
    public static bool ScoreboardRandom;
    public static ReklamInterstitial ReklamInterstitial { get; set; }
    public static bool Paused;

	public static int UpdateDurum = -2;

	public static MainMenuMusic mainMenuMusic;
	public static RigidbodyFirstPersonController playerRigidBody;

	public static bool BoostEnabled = false;
    public static int BoostTime = 600;
    public static float BoostFactor = 3;
    public static float ActiveBoost = 1;

    /// <summary>
    /// Reset to false by GameManagerCasual.StartGame. b_casualBaslangicAyarlandi is the
    /// once-per-scene guard for casual start placement.
    /// </summary>
    public static bool b_levelTamamlandi = false;
    public static bool b_casualBaslangicAyarlandi = false;
    public static bool gameStarted;

    public static bool ExtraCaseEnabled = true;
    public static int ExtraCaseCount = 3;
    public static int ExtraCaseTime = 60;

    public static GameObject goLastPlane;
    public static ChartBoostManager ChartBoostManager {
        get;
        set;
    }

    /// <summary>
    /// Created during type initialization, so it is non-null from the first access on, even before
    /// any scene sets it.
    /// </summary>
    public static MPManager MPManager = new MPManager();
    public static bool scoreBoardRewarded = false;
    public static float unityintersfactor;
    public static float unityintersfactor_android;
    public static float unityintersfactor_ios;
    #region MP
    public static HaritaBilgi haritaBilgi;
    /// <summary>
    /// Socket.IO endpoints that use Engine.IO protocol 4 over the websocket transport, as their
    /// query strings state.
    /// </summary>
    public static string ServerURL = "ws://game-server.example:80/socket.io/?EIO=4&transport=websocket";
    public static int ServerRoom = 1;
    public static string SocketStatsUrl = "ws://127.0.0.1:3333/socket.io/?EIO=4&transport=websocket";
    public static bool SocketStatsEnabled = false;
    public static float ScoreboardReklamBekle = 0.1f;
    public static float SocketStatsFreq = 1;
    public static bool TapMode;

    public static List<GameServer> GameServers;

    public static ChartBoostManagerWheel ChartBoostManagerWheel;

    public static string ServerNick = "Player00000";
    public static int ServerScore = 0;
    public static int maxplayer = 16;
    public static bool SurfSliding;

    /// <summary>
    /// Returns "-" while the active scene is the main menu, kutu or wheel; otherwise it builds the
    /// label from the current mode. The scene list is rebuilt on each read.
    /// </summary>
    public static string ServerMapIsim
    {
        get {
            string mapismi = "-";
            List<string> listmapname = new List<string>();
            listmapname.Add(MainMenuSceneName);
            listmapname.Add("kutu");
            listmapname.Add("wheel");
            if(listmapname.Contains(SceneManager.GetActiveScene().name)) {
                return mapismi;
            }
            return ServerMapIsimGetir();
        }
    }
    public static string ServerMapIsimGetir() {
        string mapismi = "-";
        // The mode checks are independent ifs, and since OyunMode holds one value, at most one
        // branch sets the name. For example, Casual with mapIdx 2 on Easy gives Casual-, then
        // Isımler[2], then -Easy.
        if(OyunMode == OyunMode.Casual && mapIdx >= 0) {
            mapismi = string.Format("Casual-{0}-{1}",
                haritaBilgi.Isımler[mapIdx],OyunSeviye.ToString()
                );
        }
        if(OyunMode == OyunMode.Competitive) {
            mapismi = "Competitive";
        }
        if(OyunMode == OyunMode.Parkour) {
            mapismi = string.Format("Parkour-{0}",
                ParkourMap.ToString()
                );
        }
        if(OyunMode == OyunMode.Infinite) {
            mapismi = string.Format("Infinite-{0}",
                InfiniteMap.ToString()
                );
        }
        if(OyunMode == OyunMode.Speedrun) {
            mapismi = string.Format("Speedrun-{0}",
                SpeedrunMap.ToString()
                );
        }
        if(OyunMode == OyunMode.Showcase) {
            mapismi = "Showcase";
        }
        // Surf labels use the separate IsımlerSurf list with the same mapIdx, and only when mapIdx
        // is not negative.
        if(OyunMode == OyunMode.Surf && mapIdx >= 0) {
            mapismi = string.Format("Surf-{0}",
                haritaBilgi.IsımlerSurf[mapIdx]
                );
        }
        return mapismi;
    }

    /// <summary>
    /// Builds the same labels from a mode name and a map name given as strings. Enum.Parse is
    /// case-sensitive and throws ArgumentException on an unknown name, so "Parkour" with "Danger"
    /// gives Parkour-Danger while "parkour" throws. An enum value with no branch returns "---".
    /// </summary>
    public static string GetServerMapIsim(string gameMode,string mapname="",int mapidx=0,OyunSeviye os=OyunSeviye.Easy) {
        string mapismi = "---";
        OyunMode oyunmod = (OyunMode)Enum.Parse(typeof(OyunMode), gameMode);
        // mapname is parsed only inside the Parkour, Infinite and Speedrun branches, so other
        // modes ignore it and its empty default never reaches Enum.Parse.
        if(oyunmod == OyunMode.Parkour) {
            ParkourMap gelenmap = (ParkourMap)Enum.Parse(typeof(ParkourMap), mapname);
            mapismi = string.Format("Parkour-{0}",
                gelenmap.ToString()
            );
        }
        if(oyunmod == OyunMode.Infinite) {
            InfiniteMap gelenmap = (InfiniteMap)Enum.Parse(typeof(InfiniteMap), mapname);
            mapismi = string.Format("Infinite-{0}",
                gelenmap.ToString()
                );
        }
        if(oyunmod == OyunMode.Speedrun) {
            SpeedrunMap gelenmap = (SpeedrunMap)Enum.Parse(typeof(SpeedrunMap), mapname);
            mapismi = string.Format("Speedrun-{0}",
                gelenmap.ToString()
                );
        }
        // Surf and Casual index haritaBilgi with mapidx instead, and os affects only Casual.
        if(oyunmod == OyunMode.Surf) {
            mapismi = string.Format("Surf-{0}",
                haritaBilgi.IsımlerSurf[mapidx]
                );
        }
        if(oyunmod == OyunMode.Casual) {
            mapismi = string.Format("Casual-{0}-{1}",
                haritaBilgi.Isımler[mapidx],os.ToString()
                );
        }
        if(oyunmod == OyunMode.Showcase) {
            mapismi = "Showcase";
        }
        if(oyunmod == OyunMode.Competitive) {
            mapismi = "Competitive";
        }
        return mapismi;
    }

    #endregion
    public static DebugLogHandler DebugLogHandler {
        get;
        set;
    }

    /// <summary>
    /// Stored in PlayerPrefs as 1 or 0; a missing key reads as 0, giving false.
    /// </summary>
    public static bool SubferInstalled22 {
        get {
            return PlayerPrefs.GetInt("SubferInstalled") == 1;
        }
        set {
            if(!value)
                PlayerPrefs.SetInt("SubferInstalled", 0);
            if(value)
                PlayerPrefs.SetInt("SubferInstalled", 1);
        }
    }

    /// <summary>
    /// Returns false with a warning until WebOfferWall.ready is set, then mirrors
    /// WebOfferWall.appinstalled. Assignments are discarded.
    /// </summary>
    public static bool SubferInstalled {
        get {
            if(!WebOfferWall.ready) {
                Debug.LogWarning("WebOfferWall.ready olmadan kontrol yapildi");
                return false;
            }
            return WebOfferWall.appinstalled;
        }
        set {
        }
    }

    public static bool RemoveAdsActive;
    public static OptionsIngameManager OptionsInGame { get; internal set; }

    /// <summary>
    /// Evaluated and logged on every read by searching SystemInfo.operatingSystem for "iPhone OS"
    /// or "iOS", and the match is case-sensitive.
    /// </summary>
    public static bool iOS {
        get {
            if(SystemInfo.operatingSystem.Contains("iPhone OS") || SystemInfo.operatingSystem.Contains("iOS") ) {
                Debug.Log("iOS true");
                return true;
            } else {
                Debug.Log("iOS false");
                return false;
            }
        }
    }
    public static GameManager gameManagerSingle;
    public static double ServerTime;
    public static float JumpForceCarpan = 1;
    public static float JumpForceKolaylastir = 1;
    public static int JumpForceKolaylastirPuan = 5000;
    public static ControlTypes ControlTypeCache;
    public static IGameManager GameManager;//interface arayüzdür bu sekilde her sahnenin kendiside uygular.
    internal static float ServerTimeChecked;
    public static PortalManager portalManager;
    public static MainMenuScript mainMenuManager;
    public static KutuAcManager kutuManager;
	public static bool DieOnLevelComplete;
}
