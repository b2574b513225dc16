// The "mainmenu" scene: the menu with its panels, the options, the shop and inventory, the online
// counts, consent, purchases and the booster case; and the `mainmenumusic` resource prefab.
using System;
using System.Linq;
using SocketIO;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        static void MainMenu()
        {
            // MainMenuScript comes first: its Start wipes saved data older than version 100 before the others read it.
            var m = Go("MainMenu").Add<MainMenuScript>();
            m.haritaBilgi = Go("HaritaBilgi").Add<HaritaBilgi>().Data("maps");
            var items = Go("ItemBilgi").Add<ItemBilgi>().Data("items");
            MainCamera().gameObject.Add<RotateMenuCamera>();
            Go("DebugKeys").Add<DebugKeys>();
            m.eventSystem = Go("EventSystem").Add<EventSystem>();
            Go("DontDestroysLoader").Add<DontDestroysLoader>();
            var canvas = UiGo("Canvas").Add<Canvas>().gameObject;

            // The menu's top bar, stats and ranks (found by name at Start).
            var top = UiGo("PanelTop", canvas);
            m.txtVersion = Label("txtVersion", top);
            Picture("imgLogo", top).gameObject.Add<DebugSceneLoader>(d => { d.hedef_say = 10; d.hedef_sahne = "DebugScene"; });
            m.txtCoin = Label("txtCoin", top);
            var rank = Picture("imgRank", top);
            rank.gameObject.Add<RankResimGosterici>(r => r.m_rankImage = rank).Data("ranks");
            Label("txtRank", top);
            Picture("music", top);
            Picture("fx", top);
            Label("txt_hints", Picture("btn_hints", top).gameObject);
            m.btnFeedback = UiGo("btnFeedback", top);
            m.btnGiveaways = UiGo("btnGiveaways", top);
            Picture("btnRemoveAds", top).gameObject.Add<RemoveAdsButton>();
            Label("txtMenuInfo", top).gameObject.Add<MainMenuInfoText>(t => t.txt_info = t.GetComponent<Text>()).Data("messages");
            Label("txtBoosterHeader", top).gameObject.Add<MainMenuBoosterText>(t => t.txtBoosterHeader = t.GetComponent<Text>());
            m.PanelStats = UiGo("PanelStats", canvas);
            foreach (var n in new[] { "txtTotalScore", "txtGames", "txtPlayTime", "txtAvgScore", "txtScoreTime" }) Label(n, m.PanelStats);
            m.m_ranksPanel = UiGo("PanelRanks", canvas);

            // The modes panel and the panels it opens.
            m.pnlMods = UiGo("pnlMods", canvas);
            var modes = UiGo("Content", UiGo("Viewport", m.pnlMods));
            foreach (var n in new[] { "btnCasual", "btnSurf", "btnParkour", "btnInfinite", "btnSpeedrun", "btnCompetitive", "btnRandom" }) Picture(n, modes);
            m.glowMods = UiGo("glowMods", canvas);
            (m.pnlCasualMaps, m.pnlCasualMapsScroll, m.pnlCasualMapsContent) = MapList("pnlCasualMaps", canvas);
            (m.pnlSurfMaps, m.pnlSurfMapsScroll, m.pnlSurfMapsContent) = MapList("pnlSurfMaps", canvas);
            m.pnlParkourMaps = ModePanel(canvas, "pnlParkourMaps", OyunMode.Parkour, typeof(ParkourMap));
            m.pnlInfiniteMaps = ModePanel(canvas, "pnlInfiniteMaps", OyunMode.Infinite, typeof(InfiniteMap));
            m.pnlSpeedrunMaps = ModePanel(canvas, "pnlSpeedrunMaps", OyunMode.Speedrun, typeof(SpeedrunMap));
            m.pnlDeathRunMaps = UiGo("pnlDeathRunMaps", canvas);
            m.pnlKutular = Popup("pnlKutular", canvas);
            m.pnlQuests = Popup("pnlQuests", canvas);
            m.pnlIAP = Popup("pnlIAP", canvas);
            foreach (var pack in IAPManager.dicIAP.Keys) UiGo("btn" + pack, m.pnlIAP).Add<IAPButton>(b => b.productId = pack);
            m.pnlBoosterPencere = Popup("pnlBoosterPencere", canvas);
            m.pnlGivewayBonus = UiGo("pnlGivewayBonus", canvas);
            m.pnlGivewayItem = UiGo("pnlGivewayItem", canvas);
            m.txtOffer1 = Label("txtOffer1", m.pnlGivewayItem);
            m.pnlGivewayItemMarket = UiGo("pnlGivewayItemMarket", canvas);
            m.txtOffer2 = Label("txtOffer2", m.pnlGivewayItemMarket);
            m.pnlQuit = UiGo("pnlQuit", canvas, false);
            m.pnlBuyCoinPopup = UiGo("pnlBuyCoinPopup", canvas, false);
            m.pnlIAPInfo = UiGo("pnlIAPInfo", canvas);
            var iapInfo = Label("txtIAPInfo", m.pnlIAPInfo);
            m.pnlBuyComplete = UiGo("pnlBuyComplete", canvas);
            m.txtpnlBuyCompleteDesc = Label("txtBuyCompleteDesc", m.pnlBuyComplete);
            m.pnlPrivacy = UiGo("pnlPrivacy", canvas);
            m.goInfo = UiGo("goInfo", canvas);
            m.txtInfo = Label("txtInfo", m.goInfo);
            m.PanellerGizlenecek = new[] { m.pnlMods, m.glowMods, m.pnlCasualMaps, m.pnlSurfMaps, m.pnlParkourMaps, m.pnlInfiniteMaps,
                m.pnlSpeedrunMaps, m.pnlDeathRunMaps, m.pnlKutular, m.pnlQuests, m.pnlIAP, m.pnlGivewayBonus };

            // Map item prefabs, each with its online-count panel.
            var casual = UiGo("pnlCasualMapItem").Add<MapItem>(i =>
            {
                i.Isim = Label("txtIsim", i.gameObject);
                i.Resim = Picture("imgResim", i.gameObject);
                i.btnEasy = UiGo("btnEasy", i.gameObject, false);
                i.btnPro = UiGo("btnPro", i.gameObject, false);
            });
            OnlineSay(casual.gameObject);
            m.pnlCasualMapItem = Engine.Prefab(casual.gameObject);
            var surf = UiGo("pnlSurfMapItem").Add<MapItemSurf>(i => { i.Isim = Label("txtIsim", i.gameObject); i.Resim = Picture("imgResim", i.gameObject); });
            OnlineSay(surf.gameObject);
            m.pnlSurfMapItem = Engine.Prefab(surf.gameObject);

            // Consent.
            m.go_GDPRPanel = Popup("PanelGDPR", canvas);
            m.go_PersonalizedAccepted = UiGo("PanelPersonalizedAccepted", canvas);
            m.go_RandomAccepted = UiGo("PanelRandomAccepted", canvas);
            Go("GDPRPanel").Add<GDPRPanel>(g =>
            {
                g.go_GDPRPanel = m.go_GDPRPanel;
                g.go_PersonalizedAccepted = m.go_PersonalizedAccepted;
                g.go_RandomAccepted = m.go_RandomAccepted;
                g.go_btnGDPRSettings = UiGo("btnGDPRSettings", top);
            });

            // Loading panel, shared by the menu and LoadingManager.
            m.pnlLoading = UiGo("PanelLoading", canvas);
            Go("LoadingManager").Add<LoadingManager>(l => { l.PanelLoading = m.pnlLoading; l.txtLoading = Label("txtLoading", m.pnlLoading); });

            Options(canvas);
            Shop(canvas, items);

            // Online counts and the server list.
            var net = Go("Network");
            net.Add<SocketIOComponent>(s => s.autoConnect = false);
            net.Add<NetworkMainMenu>(n => n.socket = n.GetComponent<SocketIOComponent>());
            net.Add<OnlineSayManager>(o => o.txtTotalOnline = Label("txtTotalOnline", top));
            var servers = Popup("PanelServerList", canvas);
            var off = Picture("btnServerOff", servers);
            off.gameObject.Add<ServerListPanelButton>(b => { b.txtServerName = Label("txtServerName", off.gameObject, "Offline"); b.serverUrl = ""; });
            var serverButton = Picture("btnServer", null);
            serverButton.gameObject.Add<ServerListPanelButton>(b => { b.autoGen = true; b.txtServerName = Label("txtServerName", serverButton.gameObject); });
            Go("ServerListPanelManager").Add<ServerListPanelManager>(s =>
            {
                s.serverListButton = Engine.Prefab(serverButton.gameObject);
                s.pnlServerListPanel = servers;
                s.colorActive = new Color(0, 1, 0, 1);
                s.colorPassive = Color.white;
                s.listImgButtons = new System.Collections.Generic.List<Image> { off };
            });

            // Booster case, purchases, updates, ads and the rest of the menu's managers.
            var boost = UiGo("PanelBoostCase", canvas);
            Go("BoostCaseManager").Add<BoostCaseManager>(b =>
            {
                b.txtBoostCaseCount = Label("txtBoostCaseCount", boost);
                b.GCasePgB = (RectTransform)UiGo("GCasePgB", boost).transform;
            });
            var iap = Go("IAPManager").Add<IAPManager>(i => { i.pnlIAPInfo = m.pnlIAPInfo; i.txt_info = iapInfo; });
            iap.gameObject.Add<IAPListener>(l => { l.onPurchaseComplete = iap.PurchaseComplete; l.onPurchaseFailed = iap.PurchaseFailed; });
            var update = UiGo("PanelUpdateKontrol", canvas, false);
            Go("UpdateControlManager").Add<UpdateControlManager>(u =>
            {
                u.PanelUpdateKontrol = update;
                u.txt_updateMessage = Label("txtUpdateMessage", update);
                u.txt_updateVersion = Label("txtUpdateVersion", update);
            });
            Go("UpdateManager").Add<UpdateManager>(u => u.PanelNewUpdate = UiGo("PanelNewUpdate", canvas));
            Go("TranslateManager").Add<TranslateManager>();
            Go("GameCenterManager").Add<GameCenterManager>();
            var chartboost = Go("ChartBoostManager");
            var colony = chartboost.Add<AdColonyManager>();
            chartboost.Add<ChartBoostManager>(c => { c.adColonyManager = colony; c.goPlayRewarded = UiGo("ChartboostPlay", top); c.txtDebug = Label("txtChartboostDebug", top); });
            Go("WebOfferWall").Add<WebOfferWall>();
            Go("InfoServer").Add<InfoServer>();
            Go("AudioManager").Add<AudioManager>(a => a.listSounds = new[]
            {
                new Sound { soundName = "menusong", soundClip = new AudioClip { name = "menusong" }, soundVolume = 1, soundPitch = 1, soundLoop = true },
                new Sound { soundName = "caseopen", soundClip = new AudioClip { name = "caseopen" }, soundVolume = 1, soundPitch = 1 }
            });
        }

        /// <summary>The `mainmenumusic` resource: the menu music that lives across scenes.</summary>
        static UnityEngine.Object MainMenuMusicPrefab()
        {
            var g = Go("mainmenumusic");
            var source = g.Add<AudioSource>(s => { s.clip = new AudioClip { name = "mainmenumusic" }; s.loop = true; });
            g.Add<MainMenuMusic>(mm => mm.audioSource = source);
            return g;
        }

        static GameObject Popup(string name, GameObject parent)
        {
            var g = UiGo(name, parent);
            g.tag = "menupop";
            return g;
        }

        static (GameObject, GameObject, GameObject) MapList(string name, GameObject parent)
        {
            var panel = UiGo(name, parent);
            var scroll = UiGo(name + "Scroll", panel);
            scroll.Add<ScrollRect>();
            return (panel, scroll, UiGo(name + "Content", scroll));
        }

        static PnlOnlineSay OnlineSay(GameObject parent) =>
            UiGo("PnlOnlineSay", parent).Add<PnlOnlineSay>(p => p.txt_onlinesay = Label("txt_onlinesay", p.gameObject));

        /// <summary>A mode's panel with a button a map, each with its online-count panel set by hand.</summary>
        static GameObject ModePanel(GameObject parent, string name, OyunMode mode, Type maps)
        {
            var panel = UiGo(name, parent);
            foreach (var map in Enum.GetNames(maps))
            {
                var p = OnlineSay(Picture("btn" + map, panel).gameObject);
                p.mainmenuElle = true;
                p.gameMode = mode.ToString();
                p.ServerMapIsim = map;
            }
            return panel;
        }

        static void Options(GameObject canvas)
        {
            var panel = Popup("PanelOptions", canvas);
            var o = Go("OptionsManager").Add<OptionsManager>(o =>
            {
                o.PanelOptions = panel;
                o.renkAktif = Color.white;
                o.renkPasif = new Color(1, 1, 1, 0.25f);
                o.renkPasif2 = new Color(1, 1, 1, 0.5f);
                o.PanelGraphcsButtons = UiGo("PanelGraphicsButtons", panel);
                foreach (var q in QualitySettings.names) Picture("Button" + q, o.PanelGraphcsButtons);
                o.PanelAAButtons = UiGo("PanelAAButtons", panel);
                foreach (var aa in new[] { "0", "2", "4", "8" }) Picture(aa, o.PanelAAButtons);
                o.imgBtnShadow = Picture("btnShadow", panel);
                o.txtBtnShadow = Label("txtShadow", o.imgBtnShadow.gameObject);
                o.txtSensivity = Label("txtSensivity", panel);
                o.sldSensivitySlider = UiGo("sldSensivity", panel).Add<Slider>();
                o.iControlBoth = Picture("ControlBoth", panel);
                o.iControlJoystick = Picture("ControlJoystick", panel);
                o.iControlTap = Picture("ControlTap", panel);
                o.iControlSplit = Picture("ControlSplit", panel);
                o.iControlStandart = Picture("ControlStandart", panel);
                o.iControlAutowalk = Picture("ControlAutowalk", panel);
                o.i180Btn = Picture("btn180", panel);
                o.t180Btn = Label("txt180", o.i180Btn.gameObject);
            });
            Ui.OnChange(o.sldSensivitySlider, o.On_SensivitySlider);
            var nick = UiGo("InputNick", panel).Add<InputField>();
            o.txtNick = Label("Text", nick.gameObject);
            o.txtNickPh = Label("Placeholder", nick.gameObject);
            Ui.OnChange(nick, () => { o.txtNick.text = nick.text; o.OnNickChanged(); });
        }

        /// <summary>InventoryManager and ShopManager on one object, with their item prefabs.</summary>
        static void Shop(GameObject canvas, ItemBilgi items)
        {
            var shopPanel = Popup("PanelShop", canvas);
            var invPanel = Popup("PanelInventory", canvas);
            var shopItem = Picture("ShopItem", null).gameObject.Add<ShopItem>(s =>
            {
                s.ItemBilgi = items;
                s.itemResim = Picture("imgItem", s.gameObject);
                s.txt_fiyat = Label("txtFiyat", s.gameObject);
                s.txt_isimbase = Label("txtIsimBase", s.gameObject);
                s.txt_isim = Label("txtIsim", s.gameObject);
                s.btn_satinal_bg = Picture("btnSatinAl", s.gameObject);
            });
            var invItem = Picture("InventoryItem", null).gameObject.Add<InventoryItem>(i =>
            {
                i.ItemBilgi = i.itemBilgi = items;
                i.SeciliColor = new Color(0, 1, 0, 1);
                i.BicakResim = Picture("imgBicak", i.gameObject);
                i.txt_isimbase = Label("txtIsimBase", i.gameObject);
                i.txt_isim = Label("txtIsim", i.gameObject);
                i.txt_fiyatSat = Label("txtFiyatSat", i.gameObject);
                i.btnSat = UiGo("btnSat", i.gameObject);
            });
            var g = Go("Shop");
            var inv = g.Add<InventoryManager>(i =>
            {
                i.PanelInventory = invPanel;
                i.PanelInventoryContent = UiGo("InventoryContent", invPanel);
                i.InventoryItem = Engine.Prefab(invItem.gameObject);
                i.ItemBilgi = items;
                i.txtTotalItem = Label("txtTotalItem", invPanel);
                i.txtCoin = Label("txtInventoryCoin", invPanel);
            });
            inv.shopManager = g.Add<ShopManager>(s =>
            {
                s.ShopContent = UiGo("ShopContent", shopPanel);
                s.ShopItem = Engine.Prefab(shopItem.gameObject);
                s.ItemBilgi = items;
                s.PanelShop = shopPanel;
                s.txt_Coin = Label("txtShopCoin", shopPanel);
                s.inv = inv;
            });
        }
    }
}
