// Stand-in for Unity (not Unity's code): UnityEngine.Canvas and RenderMode, written from the game's callers.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay
    }

    /// <summary>
    /// Plain holder of the canvas settings; nothing is drawn. A root canvas covers the screen (see
    /// RectTransform.GetScreenRect).
    /// </summary>
    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public bool overrideSorting;
        public int sortingOrder;

        /// <summary>Layout is plain geometry computed on read, so there is nothing to update.</summary>
        public static void ForceUpdateCanvases()
        {
        }
    }
}
