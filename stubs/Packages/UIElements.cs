// Stand-in for the UIElements namespace: src/Pictures.cs only names it in a using line, so it must exist.
namespace UnityEngine.UIElements
{
    // A placeholder so the namespace exists; nothing uses it.
    public class VisualElement
    {
    }
}
