// Stand-in for Unity (not Unity's code): UnityEngine.RectTransform, plain 2D geometry, written from the game's callers.
namespace UnityEngine
{
    /// <summary>
    /// Anchors, pivot, sizeDelta and anchoredPosition place the rect inside the parent's rect, in screen
    /// pixels (no scaling). A RectTransform without a RectTransform parent is a root canvas: the whole screen.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 anchoredPosition;

        internal RectTransform()
        {
        }

        public Vector2 offsetMin
        {
            get => new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y);
            set
            {
                Vector2 delta = value - offsetMin;
                sizeDelta -= delta;
                anchoredPosition += new Vector2(delta.x * (1f - pivot.x), delta.y * (1f - pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get => new Vector2(anchoredPosition.x + sizeDelta.x * (1f - pivot.x), anchoredPosition.y + sizeDelta.y * (1f - pivot.y));
            set
            {
                Vector2 delta = value - offsetMax;
                sizeDelta += delta;
                anchoredPosition += new Vector2(delta.x * pivot.x, delta.y * pivot.y);
            }
        }

        /// <summary>The rect in local space: relative to the pivot.</summary>
        public Rect rect
        {
            get
            {
                Rect screen = GetScreenRect();
                return new Rect(-pivot.x * screen.width, -pivot.y * screen.height, screen.width, screen.height);
            }
        }

        /// Host: the rect in screen pixels (origin bottom-left), for the host and the UI helpers.
        public Rect GetScreenRect()
        {
            if (parent is not RectTransform parentRect)
                return new Rect(0f, 0f, Screen.width, Screen.height);

            Rect area = parentRect.GetScreenRect();
            float minX = area.x + area.width * anchorMin.x, maxX = area.x + area.width * anchorMax.x;
            float minY = area.y + area.height * anchorMin.y, maxY = area.y + area.height * anchorMax.y;
            float width = maxX - minX + sizeDelta.x, height = maxY - minY + sizeDelta.y;
            float pivotX = minX + (maxX - minX) * pivot.x + anchoredPosition.x;
            float pivotY = minY + (maxY - minY) * pivot.y + anchoredPosition.y;
            return new Rect(pivotX - width * pivot.x, pivotY - height * pivot.y, width, height);
        }

        internal override void CopyPoseFrom(Transform other)
        {
            base.CopyPoseFrom(other);
            if (other is RectTransform rect)
            {
                anchorMin = rect.anchorMin;
                anchorMax = rect.anchorMax;
                pivot = rect.pivot;
                sizeDelta = rect.sizeDelta;
                anchoredPosition = rect.anchoredPosition;
            }
        }
    }
}
