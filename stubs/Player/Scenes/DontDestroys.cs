// The "DontDestroys" scene, loaded once beside the first main menu: the managers that live across
// scenes (ads, analytics, ad ids, debug hooks and texts, the stats socket, the main-thread dispatcher).
using SocketIO;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        static void DontDestroys()
        {
            // The debug canvas and its texts first: their Start runs before DebugHook hides the canvas.
            var canvas = UiGo("DontDestorysCanvas").Add<Canvas>().gameObject;
            canvas.Add<DontDestorysCanvas>();
            Label("txtDebug", canvas).gameObject.Add<txtDebug>();
            Label("txtInfo", canvas).gameObject.Add<txtInfo>();
            // DebugLogHandler with its texts, under the canvas that keeps itself across scenes.
            Go("DebugLogHandler", canvas).Add<DebugLogHandler>(d => { d.txt_debug1 = Label("txt_debug1", canvas); d.txt_debug2 = Label("txt_debug2", canvas); });
            Go("DebugHook").Add<DebugHook>();
            Go("TouchDebug").Add<TouchDebug>();
            Go("ReklamInterstitial").Add<ReklamInterstitial>();
            var analytics = Go("AnalyticsManager");
            analytics.Add<AnalyticsManager>(a => a.haritaBilgi = analytics.Add<HaritaBilgi>().Data("maps"));
            Go("WebReklamId").Add<WebReklamId>();
            Go("AdsManagerGDPR").Add<AdsManagerGDPR>();
            Go("AnalyticsSceneName").Add<AnalyticsSceneName>();
            Go("UnityMainThreadDispatcher").Add<UnityMainThreadDispatcher>();
            // The stats socket stays off until the remote settings enable it (SocketStatsManager sets its url
            // and enables it); DebugLogHookWS answers the server's giveinfo on it. A child of AnalyticsManager,
            // which keeps it across scenes (it reports the game's falls beside the analytics).
            var stats = Go("SocketStatsManager", analytics);
            stats.Add<SocketIOComponent>(s => s.enabled = false);
            stats.Add<SocketStatsManager>(s => s.socket = s.GetComponent<SocketIOComponent>());
            stats.Add<DebugLogHookWS>();
        }
    }
}
