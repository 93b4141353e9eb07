// Stand-in for Unity's UI package: images and buttons with nothing to draw, and no layout to rebuild.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
