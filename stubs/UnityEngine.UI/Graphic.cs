// Stand-in for Unity (not Unity's code): UnityEngine.UI Graphic, Image and GraphicRaycaster, written from the game's callers.
namespace UnityEngine.UI
{
    /// <summary>Base of the drawable UI components: nothing is drawn, the state is kept.</summary>
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>Plain marker: PointerEvents delivers events without it.</summary>
    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
