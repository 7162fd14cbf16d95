// Stand-in for Unity (not Unity's code): UnityEngine.EventSystems handler interfaces and PointerEventData, written from the game's callers.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IScrollHandler : IEventSystemHandler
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
