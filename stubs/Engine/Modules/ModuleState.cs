// Not part of the engine: puts the static state of the module and plug-in stand-ins back as at a
// fresh start of the player. StandIn.Engine.Reset calls it.
using GleyMobileAds;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace StandIn
{
    internal static class ModuleState
    {
        internal static void Reset()
        {
            QualitySettings.level = 2;
            QualitySettings.antiAliasing = 0;
            AudioListener.pause = false;
            RenderSettings.skybox = null;
            RenderSettings.ambientIntensity = 1f;
            RenderSettings.defaultReflectionMode = UnityEngine.Rendering.DefaultReflectionMode.Skybox;
            RenderSettings.customReflection = null;
            lock (CrossPlatformValidator.issued)
            {
                CrossPlatformValidator.issued.Clear();
            }
            CodelessIAPStoreListener.paid = false;
            CodelessIAPStoreListener.transactions = 0;
            CodelessIAPStoreListener.Instance.listeners.Clear();
            Advertisements.instance = null;
            Advertisements.initialized = false;
            CustomUnityAds.unityAdsId = null;
            CustomAdmob.interstitialId = null;
            CustomAdmob.rewardedVideoId = null;
            UnityMainThreadDispatcher.instance = null;
            SocketIO.SocketIOComponent.CloseAll();
        }
    }
}
