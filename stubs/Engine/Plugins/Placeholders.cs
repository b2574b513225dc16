// Stand-in for the tweening (DG.Tweening) and X7.Misc plug-ins: only `using` lines name them.
namespace DG.Tweening
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace X7.Misc
{
    internal static class NamespacePlaceholder
    {
    }
}
