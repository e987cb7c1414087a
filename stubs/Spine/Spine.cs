// Stand-in for the Spine runtime (Spine, Spine.Unity): the game imports these namespaces only.
namespace Spine
{
    internal static class NamespaceMarker { }
}

namespace Spine.Unity
{
    internal static class NamespaceMarker { }
}
