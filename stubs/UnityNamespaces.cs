// Stand-ins for types of Unity namespaces that the game's using lines name (not Unity itself).
namespace UnityEngine.TextCore
{
    public struct GlyphRect
    {
    }
}

namespace UnityEngine.UIElements
{
    public class VisualElement
    {
    }
}

namespace UnityEngine.Rendering
{
    public class DebugUI
    {
    }
}
