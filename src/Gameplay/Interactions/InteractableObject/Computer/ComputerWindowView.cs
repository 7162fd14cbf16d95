/*
 * Desktop-style window inside a UI canvas. It can be shown, hidden, focused and dragged by its
 * drag area, and it is always clamped within its parent RectTransform. Clicking or showing the
 * window moves it last among its siblings so it draws on top, and raises Focused. Dragging keeps
 * the offset between the pointer and the window so the window does not jump. Subscribers learn
 * about state changes only through the Shown, Hidden and Focused events.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    public class ComputerWindowView : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField] private string _appId;
        [SerializeField] private RectTransform _window;
        [SerializeField] private RectTransform _dragArea;
        [SerializeField] private Button _closeButton;
        [SerializeField] private TMP_Text _title;
        /// <summary>
        /// Margin used only when the window is larger than its parent on an axis. The position is
        /// then kept this far inside each parent edge.
        /// </summary>
        [SerializeField] private float _minimumVisibleSize = 80f;

        private RectTransform _parent;
        private Canvas _canvas;
        private Vector2 _dragOffset;
        private bool _isDragging;
        /// <summary>
        /// Set by Show. Show activates the object, which can trigger Awake for the first time; this
        /// flag stops that Awake from hiding the window again.
        /// </summary>
        private bool _showRequested;

        public event Action<ComputerWindowView> Shown;
        public event Action<ComputerWindowView> Hidden;
        public event Action<ComputerWindowView> Focused;

        public string AppId => _appId;

        private void Awake()
        {
            if (_window == null)
                _window = transform as RectTransform;

            RefreshCachedReferences();

            if (_closeButton != null)
                _closeButton.onClick.AddListener(Hide);

            if (!_showRequested)
                Hide();
        }

        private void OnDestroy()
        {
            if (_closeButton != null)
                _closeButton.onClick.RemoveListener(Hide);
        }

        public void Initialize(string appId, RectTransform window, RectTransform dragArea, Button closeButton, TMP_Text title)
        {
            // Detaches Hide from the previous button before swapping references, so a replaced
            // button no longer closes this window.
            if (_closeButton != null)
                _closeButton.onClick.RemoveListener(Hide);

            _appId = appId;
            _window = window;
            _dragArea = dragArea;
            _closeButton = closeButton;
            _title = title;

            RefreshCachedReferences();

            if (_title != null)
                _title.text = appId;

            if (_closeButton != null)
                _closeButton.onClick.AddListener(Hide);
        }

        public void Show()
        {
            _showRequested = true;
            gameObject.SetActive(true);
            MoveToTopWithinWindowsRoot();
            ClampToParent();
            // Focused fires before Shown on every Show, even if the window was already visible.
            Focused?.Invoke(this);
            Shown?.Invoke(this);
        }

        public void Hide()
        {
            // Hidden fires only on an actual visible-to-hidden change. Repeated Hide calls,
            // including the one in Awake, stay silent.
            bool wasActive = gameObject.activeSelf;
            _showRequested = false;
            gameObject.SetActive(false);

            if (wasActive)
                Hidden?.Invoke(this);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            MoveToTopWithinWindowsRoot();
            Focused?.Invoke(this);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (_dragArea == null || _window == null || _parent == null)
                return;

            Camera eventCamera = GetEventCamera(eventData);
            // A drag that starts outside the drag area is ignored. OnDrag then does nothing
            // because _isDragging stays false.
            if (!RectTransformUtility.RectangleContainsScreenPoint(_dragArea, eventData.position, eventCamera))
                return;

            _isDragging = true;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_parent, eventData.position, eventCamera, out _dragOffset);
            // Offset = pointer position in parent space minus the window's anchored position.
            // OnDrag subtracts it again, so the grab point stays under the cursor.
            _dragOffset -= _window.anchoredPosition;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!_isDragging)
                return;

            Camera eventCamera = GetEventCamera(eventData);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_parent, eventData.position, eventCamera, out Vector2 localPoint);

            _window.anchoredPosition = ClampAnchoredPosition(localPoint - _dragOffset);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _isDragging = false;
            // Clamps again in case the parent's size changed during the drag.
            ClampToParent();
        }

        private void ClampToParent()
        {
            if (_window == null || _parent == null)
                return;

            _window.anchoredPosition = ClampAnchoredPosition(_window.anchoredPosition);
        }

        private void MoveToTopWithinWindowsRoot()
        {
            if (_parent == null)
            {
                transform.SetAsLastSibling();
                return;
            }

            // With a parent, the window RectTransform is reordered rather than this object. The
            // two can differ when Initialize was given a separate window.
            _window.SetAsLastSibling();
        }

        private void RefreshCachedReferences()
        {
            if (_window != null)
                _parent = _window.parent as RectTransform;

            _canvas = GetComponentInParent<Canvas>();
        }

        /// <summary>
        /// Prefers the press camera, then the canvas world camera. Null is what
        /// RectTransformUtility expects for screen-space overlay canvases.
        /// </summary>
        private Camera GetEventCamera(PointerEventData eventData)
        {
            if (eventData != null && eventData.pressEventCamera != null)
                return eventData.pressEventCamera;

            if (_canvas != null)
                return _canvas.worldCamera;

            return null;
        }

        /// <summary>
        /// Treats the anchored position as a point in the parent rect's local space, which matches
        /// when the window's anchors sit at the parent's pivot. Example: a parent spanning
        /// −500..500 with a 200-wide window at pivot 0.5 gives −400..400. Callers must make sure
        /// _parent and _window are not null.
        /// </summary>
        private Vector2 ClampAnchoredPosition(Vector2 position)
        {
            Rect parentRect = _parent.rect;
            Rect windowRect = _window.rect;
            Vector2 pivot = _window.pivot;

            float minX = parentRect.xMin + windowRect.width * pivot.x;
            float maxX = parentRect.xMax - windowRect.width * (1f - pivot.x);
            float minY = parentRect.yMin + windowRect.height * pivot.y;
            float maxY = parentRect.yMax - windowRect.height * (1f - pivot.y);

            // An oversized window cannot fit, so the bounds switch to the margin. Example: for a
            // parent spanning −500..500, x is limited to −420..420.
            if (windowRect.width > parentRect.width)
            {
                minX = parentRect.xMin + _minimumVisibleSize;
                maxX = parentRect.xMax - _minimumVisibleSize;
            }

            if (windowRect.height > parentRect.height)
            {
                minY = parentRect.yMin + _minimumVisibleSize;
                maxY = parentRect.yMax - _minimumVisibleSize;
            }

            position.x = ClampAxis(position.x, minX, maxX);
            position.y = ClampAxis(position.y, minY, maxY);

            return position;
        }

        /// <summary>
        /// Swaps inverted bounds. Example: a 100-wide parent with an 80 margin gives min 30 and max
        /// −30, so the value is clamped to −30..30.
        /// </summary>
        private static float ClampAxis(float value, float min, float max)
        {
            if (min <= max)
                return Mathf.Clamp(value, min, max);

            return Mathf.Clamp(value, max, min);
        }
    }
}
