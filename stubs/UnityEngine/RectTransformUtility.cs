// Stand-in for Unity (not Unity's code): UnityEngine.RectTransformUtility, written from the game's callers.
namespace UnityEngine
{
    /// <summary>
    /// Plain screen geometry over RectTransform.GetScreenRect(): canvas units are screen pixels, so
    /// the camera argument does not change the result.
    /// </summary>
    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (rect == null)
                return false;

            Rect screenRect = rect.GetScreenRect();
            return screenPoint.x >= screenRect.xMin && screenPoint.x <= screenRect.xMax &&
                   screenPoint.y >= screenRect.yMin && screenPoint.y <= screenRect.yMax;
        }

        /// <summary>The local point is relative to the rect's pivot, as RectTransform.rect is.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null)
                return false;

            Rect screenRect = rect.GetScreenRect();
            Vector2 pivot = rect.pivot;
            float pivotX = screenRect.x + screenRect.width * pivot.x;
            float pivotY = screenRect.y + screenRect.height * pivot.y;
            localPoint = new Vector2(screenPoint.x - pivotX, screenPoint.y - pivotY);
            return true;
        }
    }
}
