// Stand-in for Unity (not Unity's code): UnityEngine.UI layout components and LayoutRebuilder, written from the game's callers.
namespace UnityEngine.UI
{
    /// <summary>Plain holder: children are not arranged by the stand-in.</summary>
    public class VerticalLayoutGroup : MonoBehaviour
    {
        public RectOffset padding;
        public float spacing;
        public bool childControlWidth;
        public bool childControlHeight;
        public bool childForceExpandWidth;
        public bool childForceExpandHeight;
    }

    /// <summary>Plain holder.</summary>
    public class LayoutElement : MonoBehaviour
    {
        public float preferredHeight;
    }

    public static class LayoutRebuilder
    {
        /// <summary>No layout pass exists, so there is nothing to rebuild.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
