// The "init" scene: the loading screen that signs in and then loads the main menu.
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        static void Init()
        {
            MainCamera();
            var canvas = UiGo("Canvas").Add<Canvas>().gameObject;
            var loading = Label("txt_loading", canvas, "loading");
            Go("LoadingRotate").Add<LoadingRotate>(r => { r.loadingIcon = UiGo("imgLoading", canvas).GetComponent<RectTransform>(); r.rotateTime = 0.1f; r.nextAngle = -30f; });
            Go("InitManager").Add<InitManager>(m => m.txt_loading = loading);
        }
    }
}
