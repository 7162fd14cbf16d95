// Stand-in for Unity (not Unity's code): UnityEngine.UI Scrollbar and ScrollRect, written from the game's callers.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            BottomToTop
        }

        public RectTransform handleRect;
        public Direction direction;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        private float _value;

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
            set { }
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
        public float scrollSensitivity;
    }
}
