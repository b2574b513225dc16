// The "wheel" scene: the lucky wheel with its 12 slots (src/Data/wheel.json), its bonus timer and the
// extra-spin button that plays a rewarded video.
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        static void Wheel()
        {
            var c = CaseCommon("LUCKY WHEEL");
            var m = Go("LuckyWheelManager").Add<LuckyWheelManager>().Data("wheel");
            m.ItemBilgi = c.Items;
            m.PanelLoading = c.Loading;
            m.bicakSahne = c.KnifeView;
            m.BtnKutuAc = c.BtnOpen;
            m.BtnKutuAcText = c.BtnText;
            m.AudioKutuAc = c.OpenSound;
            m.txt_coin = c.Coin;
            m.txtHeader = c.Header;
            m.imgWheel = Picture("imgWheel", c.Canvas).gameObject;
            m.LuckyWheelAnimator = m.imgWheel.Add<Animator>();
            m.imgWheel.Add<LuckyWheelAnimasyonBittiKontrol>(k => k.lwm = m);
            m.txt_wheelcredit = Label("txt_wheelcredit", c.Canvas);
            m.txt_nextcredit = Label("txt_nextcredit", c.Canvas);
            m.lbl_nextbonus = Label("lbl_nextbonus", c.Canvas, "NEXT BONUS");
            m.txt_nextbonus = Label("txt_nextbonus", c.Canvas);
            m.txt_bonusdesc = Label("txt_bonusdesc", c.Canvas);
            m.txt_reklamvar = Label("txt_reklamvar", c.Canvas);
            m.go_RewardedAd_banner = UiGo("RewardedAdBanner", c.Canvas);
            m.btn_extraspin = Picture("btn_extraspin", c.Canvas).gameObject;
            m.btn_extraspin.Add<ReklamButtonManagerUnity>(r => r.luckyWheelManager = m);
            Go("ChartBoostManagerWheel").Add<ChartBoostManagerWheel>(x => x.luckyWheelManager = m);
        }
    }
}
