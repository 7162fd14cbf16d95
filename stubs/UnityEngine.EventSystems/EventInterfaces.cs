// Stand-in for Unity (not Unity's code): UnityEngine.EventSystems handler interfaces and PointerEventData, written from the game's callers.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IScrollHandler
    {
        void OnScroll(PointerEventData eventData);
    }

    /// <summary>Built by PointerEvents; positions are screen pixels, origin bottom-left.</summary>
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Vector2 scrollDelta { get; set; }

        /// <summary>Always null: the stand-in hit-tests in screen space, where no camera is needed.</summary>
        public Camera pressEventCamera => null;
    }
}
