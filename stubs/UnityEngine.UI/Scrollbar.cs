// Stand-in for Unity (not Unity's code): UnityEngine.UI Scrollbar and ScrollRect, written from the game's callers.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Asset data names the value and size by their fields, "_value" and "_size".</summary>
    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            LeftToRight,
            BottomToTop
        }

        public class ScrollEvent : UnityEvent<float>
        {
        }

        public RectTransform handleRect;
        public Direction direction;
        public ScrollEvent onValueChanged = new ScrollEvent();

        [SerializeField] private float _value;
        [SerializeField] private float _size = 0.2f;

        /// <summary>Clamped to 0..1; a change raises onValueChanged.</summary>
        public float value
        {
            get => _value;
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (clamped == _value)
                    return;

                _value = clamped;
                onValueChanged.Invoke(_value);
            }
        }

        public float size
        {
            get => _size;
            set => _size = Mathf.Clamp01(value);
        }

        public void SetValueWithoutNotify(float input)
        {
            _value = Mathf.Clamp01(input);
        }
    }

    /// <summary>Plain holder: the content is not moved by the stand-in.</summary>
    public class ScrollRect : MonoBehaviour
    {
        public enum ScrollbarVisibility
        {
            Permanent
        }

        public RectTransform content;
        public RectTransform viewport;
        public Scrollbar verticalScrollbar;
        public ScrollbarVisibility verticalScrollbarVisibility;
        public float verticalScrollbarSpacing;
        public float scrollSensitivity = 1f;
    }
}
