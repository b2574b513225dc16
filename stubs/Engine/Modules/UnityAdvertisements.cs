// Stand-in for the engine's ads service namespace (UnityEngine.Advertisements): only
// `using UnityEngine.Advertisements;` lines name it; the ads the game shows go through the
// mediation plug-in's stand-in (Plugins/GleyMobileAds.cs).
namespace UnityEngine.Advertisements
{
    internal static class NamespacePlaceholder
    {
    }
}
