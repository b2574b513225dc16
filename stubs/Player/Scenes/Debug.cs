// The debug and tool scenes: `TouchDebugScene` (TouchDebug loads it), `DebugScene` (the debug tools,
// reached from the menu's DebugSceneLoader), `IAPTest` (purchases with their receipts on screen), the
// knife picture scenes `BicakResim` and `BicakDynamicResim`, and `ChartboostExample` (ChartBoostManager
// loads it). Each goes back to the menu with Escape.
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        static void RegisterDebug()
        {
            Engine.RegisterScene("TouchDebugScene", TouchDebugScene);
            Engine.RegisterScene("DebugScene", DebugScene);
            Engine.RegisterScene("IAPTest", IAPTest);
            Engine.RegisterScene("BicakResim", () => KnifePictures<BicakResimManager>((m, p, i) => { m.BicakResim = p; m.ItemBilgi = i; m.ModelID = 1; }));
            Engine.RegisterScene("BicakDynamicResim", () => KnifePictures<BicakDynamicResimManager>((m, p, i) => { m.BicakResim = p; m.ItemBilgi = i; m.ModelID = 2; m.MateryelIndexBaslangic = 0; m.MateryelIndexSon = 9; }));
            Engine.RegisterScene("ChartboostExample", () => ToolScene("ChartboostExample"));
        }

        /// <summary>A camera, a canvas with the scene's title and the platform, and Escape back to the menu.</summary>
        static GameObject ToolScene(string title)
        {
            MainCamera().gameObject.Add<EscapeMainMenu>();
            var canvas = UiGo("Canvas").Add<Canvas>().gameObject;
            Label("txtTitle", canvas, title);
            Go("PlatformTxt").Add<PlatformTxt>(p => p.txtPlatform = Label("txtPlatform", canvas));
            return canvas;
        }

        static void TouchDebugScene()
        {
            var canvas = ToolScene("Touch debug");
            Go("TouchDebugTest").Add<TouchDebugTest>();
            var buttons = UiGo("PanelButtons", canvas);
            Picture("btnMainMenu", buttons).gameObject.Add<SceneLoader>();
            Go("TouchDebugHide").Add<TouchDebugHide>(h => h.goToHide = buttons);
        }

        static void DebugScene()
        {
            var canvas = ToolScene("Debug");
            Picture("btnDeleteAll", canvas).gameObject.Add<DebugSceneScript>();
            Picture("btnTouchDebug", canvas).gameObject.Add<DebugSceneLoader>(d => { d.hedef_say = 3; d.hedef_sahne = "TouchDebugScene"; });
            foreach (var n in new[] { "btnIAPTest", "btnBicakResim", "btnMainMenu" }) Picture(n, canvas).gameObject.Add<SceneLoader>();
            Go("RemoveAdsDebug").Add<RemoveAdsDebug>(r => { r.txtDebug = Label("txtRemoveAds", canvas); r.txtDebug2 = Label("txtRemoveAdsBuy", canvas); });
            Go("DebugPuan").Add<DebugPuan>();
            Go("WebReklamIdBtnManager").Add<WebReklamIdBtnManager>();
            Label("txtHint", canvas, "tap a button").gameObject.Add<HideThis>(h => h.thisTime = 3);
            // A spinning knife whose start rotation TouchRotate keeps.
            var items = Go("ItemBilgi").Add<ItemBilgi>().Data("items");
            var knife = KnifeModels(Go("Knife"), items)[0];
            knife.Add<RotateItems>();
            knife.Add<TouchRotate>(t => t.go = knife);
        }

        static void IAPTest()
        {
            var canvas = ToolScene("IAP test");
            var test = Go("IAPTestScript").Add<IAPTestScript>();
            test.gameObject.Add<IAPListener>(l => { l.onPurchaseComplete = test.PurchaseComplete; l.onPurchaseFailed = test.PurchaseFailed; });
            Picture("btnremoveads", canvas).gameObject.Add<IAPButton>(b => b.productId = "removeads");
        }

        /// <summary>
        /// A knife picture scene: the manager lays out copies of the knife prefab (KnifeController with
        /// the knife models) in picture mode, with its model and material range.
        /// </summary>
        static void KnifePictures<T>(System.Action<T, GameObject, ItemBilgi> set) where T : Component
        {
            MainCamera().gameObject.Add<EscapeMainMenu>();
            var items = Go("ItemBilgi").Add<ItemBilgi>().Data("items");
            var knife = Go("BicakResim");
            var models = KnifeModels(knife, items);
            knife.Add<KnifeController>(k => { k.Modeller = models; k.ItemBilgi = items; });
            var m = Go("Manager").Add<T>();
            set(m, Engine.Prefab(knife), items);
        }
    }
}
