// The "game2" scene, the part every game mode shares: the player, the light, the HUD, the scoreboard,
// the in-game options, the controls and the sockets (game, chat, MPManager); GameManager adds the mode's own
// scene. The helpers at the end lay out what the mode scenes hold (start points, score planes, jump
// pads, the level end, the floor, a standard course).
using System.Collections.Generic;
using SocketIO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        // Start runs in the order the objects are made: the game manager (which sets the map data the
        // sockets read), the player (GameState.playerRigidBody), the split touch, tap buttons and minimap
        // before the control types and options that use them, the control types before the hints.
        static void Game2()
        {
            var gmGo = Go("GameManager");
            var player = GamePlayer(out var fpsCam, out var knife);
            var ui = UiGo("Canvas").Add<Canvas>().gameObject;

            // HUD
            var hud = UiGo("Hud", ui);
            var score = Label("txtScore", hud, "0");
            var time = Label("txtTime", hud, "00:00");
            var ctrl = player.GetComponent<RigidbodyFirstPersonController>();
            ctrl.TextSpeed = Label("txtSpeed", hud);
            ctrl.TextSpeedY = Label("txtSpeedY", hud);
            ctrl.TextBunny = Label("txtBunny", hud);
            ctrl.TextBunnyDelta = Label("txtBunnyDelta", hud);
            ctrl.TextInputX = Label("txtInputX", hud);
            var btnEasy = Label("btnEasy", ui, "EASY", false).gameObject;
            var btnPro = Label("btnPro", ui, "PRO", false).gameObject;
            var btnOptions = Picture("btnOptions", ui);
            var fbScores = UiGo("PanelFbFriendScores", ui);
            var ranked = UiGo("PanelRankedEndGame", ui, false);
            var tac = UiGo("TacAnimasyonu", ui, false);
            var info = UiGo("goInfo", ui);
            var kingKose = UiGo("pnlKingKose", ui);
            var kingOrta = UiGo("pnlKingOrta", ui);

            // Controls: the control canvas with each control type's buttons and the split-touch area.
            var cc = UiGo("MobileSingleStickControl").Add<Canvas>();
            var c = new Dictionary<string, GameObject>();
            foreach (var n in new[] { "joystick_leftWheel", "joystick_jump", "joystick_jump_pnl", "joystick_180", "tap_left", "tap_right",
                "tap_leftHalf", "tap_rightHalf", "split_jump", "split_leftWheel" })
                c[n] = Picture(n, cc.gameObject).gameObject;
            c["joystick_leftWheel"].Add<Joystick>();
            Go("SplitTouchControl", cc.gameObject).Add<SplitTouchControl>(s => s.dbg = new List<Text>());

            var music = Go("GameMusic").Add<AudioSource>();
            music.gameObject.Add<SesTercihKontrol>(s => s.Player = player);

            // Scoreboard
            var board = UiGo("ScoreBoard", ui, false);
            var buttons = UiGo("PnlScoreboardButtons", board);
            var newRank = UiGo("PanelNewRank", board, false).Add<Animator>();
            var sb = gmGo.Add<ScoreBoardManager>(s =>
            {
                s.m_ScoreBoard = board;
                s.m_PnlResetRewarded = UiGo("PnlResetRewarded", board);
                s.m_PnlScoreboardButtons = buttons;
                s.m_score = Label("sbScore", board);
                s.m_hiscore = Label("sbHiScore", board);
                s.m_time = Label("sbTime", board);
                s.m_rankImage = Picture("sbRankImage", board);
                s.m_bestbackground = Picture("sbBestBackground", board);
                s.background = UiGo("sbBackground", board).GetComponent<RectTransform>();
                s.m_rankText = Label("sbRankText", board);
                s.TextRankedScore = Label("txtRankedScore", ranked);
                s.TextRankedTime = Label("txtRankedTime", ranked);
                s.txtCoin = Label("sbCoin", board);
                s.txtCoinTotal = Label("sbCoinTotal", board);
                s.txtScoreboardNick = Label("sbNick", board);
                s.bgMusic = music;
                s.FBLoginMessage = UiGo("FBLoginMessage", board, false);
                s.BpAvatarPlayer = UiGo("BpAvatarPlayer", board).Add<RawImage>();
                s.txtInfo = Label("txtInfo", info);
                s.goInfo = info;
                s.txtKingKose = Label("txtKingKose", kingKose, "nickname");
                s.txtKingOrta = Label("txtKingOrta", kingOrta, "nickname");
                s.goTxtKose = kingKose;
                s.goTxtOrta = kingOrta;
            }).Data("ranks");
            Label("txtBoosterHeader", board).gameObject.Add<ScoreBoardBoosterHeader>(h => h.txtBoosterHeader = h.GetComponent<Text>());

            var minimapHud = UiGo("pnlMinimapHud", ui);
            var minimapPnl = UiGo("pnlMinimap", ui);
            var minimapBtn = Picture("btnToggleMinimap", ui).gameObject;
            var death = UiGo("DeathControlPanel", ui).Add<DeathControlPanel>();
            var deathItem = UiGo("DeathItem").Add<DeathControlPanelItem>();
            deathItem.txt_namedeath = Label("txt_namedeath", deathItem.gameObject);
            death.panelItem = Engine.Prefab(deathItem.gameObject);
            var chatCanvas = UiGo("ChatCanvas", ui).Add<ChatCanvas>();
            var chatItem = UiGo("ChatTextItem").Add<ChatTextItem>();
            chatItem.chatText = Label("chatText", chatItem.gameObject);
            chatCanvas.chatTextItem = Engine.Prefab(chatItem.gameObject);
            UiGo("ShareImageCanvas", ui).Add<ShareImageCanvas>(s =>
            {
                s.mensaje = "";
                s.buttonShare = Picture("btnShare", s.gameObject);
                s.btnShareShowcase = Picture("btnShareShowcase", s.gameObject).gameObject;
                s.btnOyunIciPaylasFacebook = UiGo("btnOyunIciPaylasFacebook", s.gameObject, false);
                s.OyuniciPaylas = UiGo("OyuniciPaylas", s.gameObject);
                s.pnlOyuniciPaylasUploading = UiGo("pnlOyuniciPaylasUploading", s.gameObject);
                s.pnlOyuniciPaylasDone = UiGo("pnlOyuniciPaylasDone", s.gameObject);
            });
            var loading = UiGo("PanelLoading", ui);
            var txtLoading = Label("txtLoading", loading, "Loading, please wait.");
            var hints = UiGo("pnlTutorialHint", ui);
            var hintList = new List<GameObject> { UiGo("hint0", hints), UiGo("hint1", hints), UiGo("hint2", hints) };
            var chatInput = UiGo("inputChat", ui).Add<InputField>();
            var btnSend = Picture("btnSendMessage", ui).gameObject;

            // Options panel
            var opt = UiGo("PanelOptionsIngame", ui);
            var nickInput = UiGo("inputNick", opt).Add<InputField>();
            var txtNick = Label("txtNick", nickInput.gameObject);
            Ui.OnChange(nickInput, () => txtNick.text = nickInput.text);

            Go("ButonManager").Add<ButonManager>();
            var minimapPlane = Go("MinimapPlane");
            Go("MinimapManager").Add<MinimapManager>(m =>
            {
                m.go_MinimapPlane = minimapPlane;
                m.go_Player = player;
                m.cam_Minimap = Go("MinimapCamera", minimapPlane).Add<Camera>();
                m.cam_MinimapHud = Go("MinimapHudCamera", minimapPlane).Add<Camera>();
                m.go_pnlMinimap = minimapPnl;
                m.go_pnlMinimapHud = minimapHud;
                m.go_btnToggleMinimap = minimapBtn;
            });
            var ctm = Go("ControlTypesManager").Add<ControlTypesManager>(m =>
            {
                m.joystick_leftWheel = c["joystick_leftWheel"]; m.joystick_jump = c["joystick_jump"];
                m.joystick_jump_pnl = c["joystick_jump_pnl"]; m.joystick_180 = c["joystick_180"];
                m.tap_left = c["tap_left"]; m.tap_right = c["tap_right"];
                m.tap_leftHalf = c["tap_leftHalf"]; m.tap_rightHalf = c["tap_rightHalf"];
                m.split_jump = c["split_jump"]; m.split_leftWheel = c["split_leftWheel"];
                m.controlCanvas = cc;
            });

            // The sockets: the game's code points them at GameState.ServerURL and the chat server.
            var chat = Go("ChatServer").Add<ChatServer>(s =>
            {
                s.socket = s.gameObject.Add<SocketIOComponent>(k => k.autoConnect = false);
                s.gameServerName = "";
                s.btnSendMessage = btnSend;
                s.chatCanvas = chatCanvas;
                s.m_InputField = chatInput;
            });
            var net = Go("Network");
            net.Add<SocketIOComponent>(k => k.autoConnect = false);
            net.Add<Network>(n => { n.socket = n.GetComponent<SocketIOComponent>(); n.chatServer = chat; n.thisPlayerId = ""; n.nick = ""; n.rank_str = ""; n.playerPrefab = NetworkPlayerPrefab(); });
            net.Add<NetworkTransformUpdate>(n => n.player = player.transform);
            net.Add<PingTxt>(p => p.txt_ping = Label("txtPing", ui));
            net.Add<RoomTxt>(r => r.txt_room = Label("txtRoom", ui));
            Label("btnInterp", ui).gameObject.Add<BtnInterp>(b => b.txt_interp = b.GetComponent<Text>());
            var mp = Go("MPManager");
            mp.Add<SocketIOComponent>();
            mp.Add<MPManager>(m => m.thisPlayerId = "");

            var om = Go("OptionsIngameManager").Add<OptionsIngameManager>(o =>
            {
                o.PanelOptionsIngame = opt;
                o.renkAktif = Color.white; o.renkPasif = new Color(1f, 1f, 1f, 0.5f); o.renkPasif2 = new Color(1f, 1f, 1f, 0.3f);
                o.txtSensivity = Label("txtSensivity", opt);
                o.txtFovVal = Label("txtFovVal", opt);
                o.sldSensivitySlider = UiGo("sldSensivity", opt).Add<Slider>();
                o.sldFovSlider = UiGo("sldFov", opt).Add<Slider>();
                o.iControlBoth = Picture("iControlBoth", opt);
                o.iControlJoystick = Picture("iControlJoystick", opt);
                o.iControlTap = Picture("iControlTap", opt);
                o.iFx = Picture("iFx", opt);
                o.iMusic = Picture("iMusic", opt);
                o.i180Btn = Picture("i180Btn", opt);
                o.t180Btn = Label("t180Btn", o.i180Btn.gameObject);
                o.iHideGuiBtn = Picture("iHideGuiBtn", opt);
                o.tHideGuiBtn = Label("tHideGuiBtn", o.iHideGuiBtn.gameObject);
                o.hideGuiObjectss = new[] { hud, fbScores };
                o.hideGuiImages = new[] { c["joystick_jump"].GetComponent<Image>(), c["joystick_180"].GetComponent<Image>(), c["split_leftWheel"].GetComponent<Image>() };
                o.guiButtonImages = new[] { btnOptions };
                o.ctm = ctm;
                o.txtNickPh = Label("txtNickPh", nickInput.gameObject);
                o.txtNick = txtNick;
                o.FovCamera = fpsCam;
                o.pnlKingKose = kingKose;
                o.pnlKingOrta = kingOrta;
                o.txtKingKose = sb.txtKingKose;
            });
            Ui.OnChange(om.sldSensivitySlider, om.On_SensivitySlider);
            Ui.OnChange(om.sldFovSlider, om.On_FovSlider);
            // The main menu's options (sensitivity, shadows, control type) that the game reads and updates
            // through GameState.Options, with its panel hidden.
            Go("OptionsManager").Add<OptionsManager>(o =>
            {
                var p = o.PanelOptions = UiGo("PanelOptions", ui, false);
                o.PanelGraphcsButtons = UiGo("PanelGraphcsButtons", p);
                o.PanelAAButtons = UiGo("PanelAAButtons", p);
                o.imgBtnShadow = Picture("menu_imgBtnShadow", p);
                o.txtBtnShadow = Label("menu_txtBtnShadow", p);
                o.txtSensivity = Label("menu_txtSensivity", p);
                o.sldSensivitySlider = UiGo("menu_sldSensivity", p).Add<Slider>();
                o.iControlBoth = Picture("menu_iControlBoth", p); o.iControlJoystick = Picture("menu_iControlJoystick", p);
                o.iControlTap = Picture("menu_iControlTap", p); o.iControlSplit = Picture("menu_iControlSplit", p);
                o.iControlStandart = Picture("menu_iControlStandart", p); o.iControlAutowalk = Picture("menu_iControlAutowalk", p);
                o.i180Btn = Picture("menu_i180Btn", p);
                o.t180Btn = Label("menu_t180Btn", p);
            });
            Go("TutorialHintManager").Add<TutorialHintManager>(t =>
            {
                t.pnlTutorialHint = hints;
                t.txt_cont1 = Label("txt_cont1", hints).gameObject;
                t.txt_cont2 = Label("txt_cont2", hints).gameObject;
                t.goIngameHints = hintList;
                t.pnlIngameHints = UiGo("pnlIngameHints", ui);
            });
            Go("LoadingManager").Add<LoadingManager>(l => { l.PanelLoading = loading; l.txtLoading = txtLoading; });

            var rank3d = Go("RankPanel3D", null, null, false);
            var light = Go("Directional Light", null, "mainLight").Add<Light>();
            var hb = Go("HaritaBilgi").Add<HaritaBilgi>().Data("maps");
            Engine.Prefab(hb.gameObject);
            gmGo.Add<TimeManager>(t => t.UITextTime = time);
            gmGo.Add<ScoreManager>(s => s.UITextScore = score);
            gmGo.Add<GameManager>(g =>
            {
                g.m_PanelRankedEndGame = ranked.GetComponent<RectTransform>();
                g.m_oyunSonuTacAnimasyonu = tac;
                g.m_MobileSingleStickControlCanvas = cc;
                g.m_AnimNewRank = newRank;
                g.r_avatar = UiGo("r_avatar", ui).Add<RawImage>();
                g.haritaBilgiPrefab = hb;
                g.btnEasy = btnEasy;
                g.btnPro = btnPro;
                g.randomSkybox = Go("RandomSkybox").Add<RandomSkybox>().Data("skies");
                g.PanelFbFriendScores = fbScores;
                g.PanelFbFriendScore = UiGo("PanelFbFriendScore", fbScores);
                g.ParticleKarlar = Go("Snow", null, null, false);
                g.ParticleKarlar.Add<PlayeraTasi>(s => s.offset = new Vector3(0, 10, 0));
                g.showcaseGizlenecekler = new[] { hud, minimapHud };
                g.m_playerRigidBody = player.GetComponent<Rigidbody>();
                g.RankPanel3D = rank3d;
                g.OldRank3D = Go("OldRank3D", rank3d).Add<SpriteRenderer>();
                g.NewRank3D = Go("NewRank3D", rank3d).Add<SpriteRenderer>();
                g.RankText3D = Go("RankText3D", rank3d).Add<TextMesh>();
            });
            knife.ItemBilgi = Go("ItemBilgi").Add<ItemBilgi>().Data("items");
        }

        /// <summary>
        /// The Player-tagged player: the controller with its rigidbody and capsule, audio, knife and
        /// fall check; the FPS camera (the main camera) with the hands and knife models, the TPS
        /// camera and model, and the CameraManager that switches them.
        /// </summary>
        static GameObject GamePlayer(out Camera fpsCam, out KnifeController knife)
        {
            var p = Go("Player", null, "Player");
            p.transform.position = new Vector3(0, 10, 0);
            // A mass that makes the controller's jump (45) a hop of about a metre and a half.
            p.Add<Rigidbody>(r => r.mass = 8f); p.Add<CapsuleCollider>(); p.Add<AudioSource>();
            var cam = fpsCam = MainCamera(p);
            var hands = Go("fpseller", cam.gameObject);
            var handsMesh = hands.Add<SkinnedMeshRenderer>();
            var knives = Go("fpsbicak", cam.gameObject);
            var models = new List<GameObject>();
            foreach (var n in new[] { "bayonet", "karambit", "butterfly", "flip", "gut", "spinner" })
                models.Add(Part(n, knives));
            Part("handle", models[2]);
            var blade = Part("blade", models[2]);
            Part("pin", blade); Part("metal", blade);
            var tpsCam = Go("TpsCamera", p, null, false);
            tpsCam.Add<Camera>();
            var tps = Go("tpsmodel", p);
            tps.Add<Animator>();
            tps.Add<TpsGroundCheck>(t => t.anim = t.GetComponent<Animator>());
            p.Add<RigidbodyFirstPersonController>(r => { r.cam = cam; r.DebugMode = false; r.BunnyArtisHizi = 80f; r.BunnysizYavaslamaHizi = 55f; });
            p.Add<PlayerAudioControl>();
            knife = p.Add<KnifeController>(k => { k.Modeller = models.ToArray(); k.PlayerMeshRenderer = handsMesh; k.PlayerAnimator = hands.Add<Animator>(); });
            p.Add<PlayerDownControl>();
            Go("CameraManager").Add<CameraManager>(m =>
            {
                m.cam_fps = cam.gameObject; m.cam_tps = tpsCam; m.go_tpsmodel = tps;
                m.rend_cape = Part("cape", tps).GetComponent<MeshRenderer>();
                m.rend_player = tps.Add<SkinnedMeshRenderer>();
                m.go_fpseller = hands; m.go_fpsbicak = knives;
            });
            return p;
        }

        static GameObject Part(string name, GameObject parent)
        {
            var g = Go(name, parent);
            g.Add<MeshRenderer>();
            return g;
        }

        // ---------------------------------------------------------------- helpers for the mode scenes

        /// <summary>A start point: `spawn`-tagged with a MeshRenderer (the game hides it at start).</summary>
        public static Transform StartPoint(string name, GameObject parent, Vector3 at)
        {
            var g = Part(name, parent);
            g.tag = "spawn";
            g.transform.position = at;
            return g.transform;
        }

        /// <summary>A solid object with a collider and a mesh, at a place; its collider is a box of its size (the unit cube by default).</summary>
        public static GameObject Solid(string name, GameObject parent, Vector3 at, string tag = null, Vector3? size = null)
        {
            var g = Part(name, parent);
            if (tag != null) g.tag = tag;
            g.Add<Collider>();
            g.transform.position = at;
            if (size.HasValue) g.transform.localScale = size.Value;
            return g;
        }

        /// <summary>An object whose collider is a trigger (a portal, a start box, a trap's trigger): it holds nothing up.</summary>
        public static GameObject TriggerArea(string name, GameObject parent, Vector3 at)
        {
            var g = Solid(name, parent, at);
            g.GetComponent<Collider>().isTrigger = true;
            return g;
        }

        /// <summary>A block of the lane's width (6) and the given length, its top's middle at TOP: a piece of a course to run on.</summary>
        public static GameObject Block(string name, GameObject parent, Vector3 top, float length, string tag = null) =>
            Solid(name, parent, top + new Vector3(0, -0.5f, 0), tag, new Vector3(6, 1, length));

        /// <summary>A score plane (ScoreCollision) with its multiplier; tag `surfslide` makes it a slide.</summary>
        public static ScoreCollision ScorePlane(string name, GameObject parent, Vector3 top, float length, float carpan = 1f, string tag = null) =>
            Block(name, parent, top, length, tag).Add<ScoreCollision>(s => s.SkorCarpani = carpan);

        public static JumpForce JumpPad(string name, GameObject parent, Vector3 top, float power = 30f) =>
            Block(name, parent, top, 6).Add<JumpForce>(j => j.JumpForcePower = power);

        public static LevelSonu LevelEnd(string name, GameObject parent, Vector3 top, float length) => Block(name, parent, top, length).Add<LevelSonu>();

        /// <summary>The `zemin`-tagged floor far below every map: landing on it ends the run.</summary>
        public static GameObject Floor() => Solid("Zemin", null, new Vector3(0, -50, 0), "zemin", new Vector3(20000, 1, 20000));

        /// <summary>
        /// A standard course under a root named NAME at AT, a lane 6 wide along +z: `Start` (a start point
        /// 10 above AT) standing on `StartBlock` (top 9), `JumpPad` (power 30) on its left, then the
        /// `kutular`-tagged `Blocks` group (`Block`, top 9, and two steps down, `Step1` 8.5 and `Step2` 8),
        /// score planes `Plane1` (x1) and `Plane2` (x2), a surf-slide plane `Slide`, `JumpPadLow` (power
        /// 10), whose lift carries a runner over a gap onto the long `End` (all at top 8).
        /// </summary>
        public static GameObject Course(string name, Vector3 at)
        {
            var root = Go(name);
            root.transform.position = at;
            Vector3 Top(float x, float y, float z) => at + new Vector3(x, y, z);
            StartPoint("Start", root, Top(0, 10, 0));
            Block("StartBlock", root, Top(0, 9, 0), 6);
            JumpPad("JumpPad", root, Top(-6, 9, 0));
            var blocks = Go("Blocks", root, "kutular");
            Block("Block", blocks, Top(0, 9, 7), 8);
            var steps = Go("Steps", blocks);
            Block("Step1", steps, Top(0, 8.5f, 14), 6);
            Block("Step2", steps, Top(0, 8, 20), 6);
            ScorePlane("Plane1", root, Top(0, 8, 27), 8);
            ScorePlane("Plane2", root, Top(0, 8, 35), 8, 2f);
            ScorePlane("Slide", root, Top(0, 8, 42), 6, 1f, "surfslide");
            JumpPad("JumpPadLow", root, Top(0, 8, 48), 10f);
            LevelEnd("End", root, Top(0, 8, 80), 50);
            return root;
        }

        /// <summary>The mode scene's tuning of the controller and its ambient sound.</summary>
        public static void LevelSettings()
        {
            Go("LevelFizik").Add<LevelFizik>();
            Go("AmbientAudio").Add<AmbientAudioManager>(a => a.clip = new AudioClip { name = "ambient" });
        }
    }
}
