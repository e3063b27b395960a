// Stand-in for the engine's UnityEngine.UI and UnityEngine.EventSystems namespaces: the scripts
// only import them and use none of their types, so each holds one empty marker type.
namespace UnityEngine.UI
{
    public static class UINamespaceMarker
    {
    }
}

namespace UnityEngine.EventSystems
{
    public static class EventSystemsNamespaceMarker
    {
    }
}
