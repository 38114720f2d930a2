// Stand-in for packages the game imports with `using` but takes nothing from: DOTween
// (DG.Tweening), the Facebook SDK (Facebook.Unity, Facebook.MiniJSON), GorillaAPI and PUN 2
// (Photon.Pun, Photon.Realtime). Each namespace only has to exist, so each holds one internal
// placeholder type. (UnityEngine.EventSystems comes with the UnityEngine stand-in.)
namespace DG.Tweening
{
    internal static class ImportedNamespacePlaceholder { }
}

namespace Facebook.Unity
{
    internal static class ImportedNamespacePlaceholder { }
}

namespace Facebook.MiniJSON
{
    internal static class ImportedNamespacePlaceholder { }
}

namespace GorillaAPI
{
    internal static class ImportedNamespacePlaceholder { }
}

namespace Photon.Pun
{
    internal static class ImportedNamespacePlaceholder { }
}

namespace Photon.Realtime
{
    internal static class ImportedNamespacePlaceholder { }
}
