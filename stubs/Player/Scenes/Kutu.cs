// The "kutu" scene (case opening) and what it shares with the "wheel" scene: the coin and header
// texts, the open button, the knife view that shows the prize, the sounds.
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        sealed class CaseScreen
        {
            public ItemBilgi Items;
            public GameObject Canvas, Loading, BtnOpen;
            public Text Header, Coin, BtnText;
            public AudioSource OpenSound;
            public KutuBicakSahneManager KnifeView;
        }

        static CaseScreen CaseCommon(string header)
        {
            MainCamera();
            var c = new CaseScreen { Items = Go("ItemBilgi").Add<ItemBilgi>().Data("items") };
            c.Canvas = UiGo("Canvas").Add<Canvas>().gameObject;
            c.Header = Label("txtHeader", c.Canvas, header);
            c.Coin = Label("txt_coin", c.Canvas);
            c.BtnOpen = Picture("BtnKutuAc", c.Canvas).gameObject;
            c.BtnText = Label("txtBtnKutuAc", c.BtnOpen, "OPEN");
            c.OpenSound = Go("AudioKutuAc").Add<AudioSource>();
            var view = UiGo("PanelBicakSahne", c.Canvas);
            var models = Go("BicakSahne");
            var glove = Go("eldiven", models, active: false);
            c.KnifeView = Go("KutuBicakSahne").Add<KutuBicakSahneManager>(k =>
            {
                k.Modeller = KnifeModels(models, c.Items);
                k.ItemBilgi = c.Items;
                k.KutuAcAnimator = models.Add<Animator>();
                k.txtIsim = Label("txtIsim", view);
                k.txtIsimBase = Label("txtIsimBase", view);
                k.panelBicakSahne = view;
                k.go_eldiven = glove;
                k.EldivenMeshRenderer = glove.Add<MeshRenderer>();
            });
            Go("AudioManager").Add<AudioManager>(a => a.listSounds = new[] { new Sound { soundName = "caseopen", soundVolume = 1, soundPitch = 1 } });
            c.Loading = UiGo("PanelLoading", c.Canvas, false);
            return c;
        }

        static void Kutu()
        {
            var c = CaseCommon("");
            var panel = UiGo("PanelKutuAc", c.Canvas);
            var strip = UiGo("PanelKutuAnim", panel);
            strip.Add<KutuAnimasyonBittiKontrol>();
            var item = UiGo("KutuItem");
            item.Add<Image>();
            item.Add<KutuItem>(k =>
            {
                k.BicakResim = Picture("BicakResim", item);
                k.txt_isimbase = Label("txt_isimbase", item);
                k.txt_isim = Label("txt_isim", item);
            });
            var buttons = UiGo("pnlButonlarNormal", c.Canvas);
            var extra = UiGo("BtnKutuAcExtra", buttons);
            var banner = Picture("btnExtraCaseBanner", c.Canvas).gameObject;
            Go("UnityAdsManagerKutu").Add<UnityAdsManagerKutu>(u =>
            {
                u.btnExtraCase = Picture("btnExtraCase", extra).gameObject;
                u.txtBtnExtraCase = Label("txtBtnExtraCase", u.btnExtraCase);
                u.btnExtraCaseBanner = banner;
                u.txtBtnExtraCaseBanner = Label("txtBtnExtraCaseBanner", banner);
            });
            Go("KutuAcManager").Add<KutuAcManager>(m =>
            {
                m.KutuAcContent = UiGo("KutuAcContent", strip);
                m.KutuItem = Engine.Prefab(item);
                m.ItemBilgi = c.Items;
                m.PanelKutuAc = panel;
                m.PanelKutuAnim = strip;
                m.PanelLoading = c.Loading;
                m.bicakSahne = c.KnifeView;
                m.KutuKaydirAnimator = strip.Add<Animator>();
                m.BtnKutuAc = c.BtnOpen;
                m.BtnKutuAcExtra = extra;
                m.BtnKutuAcText = c.BtnText;
                m.AudioKutuAc = c.OpenSound;
                m.txt_coin = c.Coin;
                m.txtHeader = c.Header;
                m.CaseImages = new[] { "Knife", "Glove", "Spinner", "Booster" }.Select(n => Picture("imgCase" + n, panel, false).gameObject).ToArray();
                m.pnlButonlarNormal = buttons;
                m.imgBP = Picture("imgBP", c.BtnOpen).gameObject;
            });
        }
    }
}
