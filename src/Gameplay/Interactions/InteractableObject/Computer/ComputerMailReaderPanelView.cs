/*
 * Shows one mail message's sender, subject and body in a panel whose body scrolls vertically under
 * a scrollbar that this component drives by hand. Awake finds or builds a vertical scrollbar,
 * subscribes to it and disables the ScrollRect, so the content moves only through the scrollbar
 * value and through OnScroll wheel input. Show and OnEnable both schedule a rebuild one frame
 * later. The rebuild measures the text, sizes the content, stores the scroll range in _maxScroll
 * and returns to the top. ApplyScrollValue maps a scrollbar value to a content offset using that
 * stored range, so it only has meaning after a rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    public class ComputerMailReaderPanelView : MonoBehaviour, IScrollHandler
    {
        [SerializeField] private TMP_Text _selectedSender;
        [SerializeField] private TMP_Text _selectedSubject;
        [SerializeField] private TMP_Text _selectedContent;
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private Scrollbar _verticalScrollbar;
        [SerializeField] private Button _actionButton;
        [SerializeField] private float _contentTopPadding = 4f;
        [SerializeField] private float _scrollSensitivity = 24f;
        [SerializeField] private float _scrollbarWidth = 10f;
        [SerializeField] private Color _scrollbarBackgroundColor = new Color(0f, 0f, 0f, 0.15f);
        [SerializeField] private Color _scrollbarHandleColor = new Color(0f, 0f, 0f, 0.55f);

        /// <summary>
        /// Distance in canvas units the content can travel, zero when the text fits in the
        /// viewport. Only RebuildScrollContent writes it; OnScroll and ApplyScrollValue read it.
        /// </summary>
        private float _maxScroll;
        /// <summary>
        /// The pending delayed rebuild, kept so a newer request can stop it; null once it has
        /// finished.
        /// </summary>
        private Coroutine _rebuildCoroutine;

        /// <summary>
        /// Raised when the action button is clicked; the panel itself does nothing else with the
        /// click.
        /// </summary>
        public event Action ActionButtonClicked;

        private void Awake()
        {
            if (_scrollRect == null)
            {
                // Falls back to a ScrollRect on the same GameObject when none is assigned.
                _scrollRect = GetComponent<ScrollRect>();
            }

            if (_scrollRect != null)
            {
                _scrollRect.scrollSensitivity = _scrollSensitivity;
                EnsureVerticalScrollbar();
                // Disabled after its scrollbar is wired, so the ScrollRect's own dragging and
                // wheel handling stay off and content position comes only from ApplyScrollValue.
                _scrollRect.enabled = false;
            }

            if (_actionButton != null)
            {
                _actionButton.onClick.AddListener(OnActionButtonClicked);
            }
        }

        private void OnDestroy()
        {
            if (_actionButton != null)
            {
                _actionButton.onClick.RemoveListener(OnActionButtonClicked);
            }

            if (_verticalScrollbar != null)
            {
                // Undoes the subscription made in EnsureVerticalScrollbar.
                _verticalScrollbar.onValueChanged.RemoveListener(OnScrollbarValueChanged);
            }
        }

        /// <summary>
        /// A null message sets all three fields to empty strings. Measuring is deferred a frame so
        /// the new text is laid out before its height is read.
        /// </summary>
        public void Show(ComputerMailMessage message)
        {
            if (_selectedSender != null)
            {
                _selectedSender.text = message?.Sender ?? string.Empty;
            }

            if (_selectedSubject != null)
            {
                _selectedSubject.text = message?.Subject ?? string.Empty;
            }

            if (_selectedContent != null)
            {
                _selectedContent.text = message?.Content ?? string.Empty;
            }

            ScheduleRebuildScrollContent();
        }

        private void OnActionButtonClicked()
        {
            ActionButtonClicked?.Invoke();
        }

        private void OnEnable()
        {
            ScheduleRebuildScrollContent();
        }

        /// <summary>
        /// One wheel notch moves the content a fixed distance whatever its length: scrollDelta.y
        /// -1, sensitivity 24 and _maxScroll 240 give a step of -0.1, so value 1 becomes 0.9 and
        /// the content offset becomes 24. Setting value fires onValueChanged, which applies the
        /// offset.
        /// </summary>
        public void OnScroll(PointerEventData eventData)
        {
            // Nothing can scroll when the range is zero, and this also keeps the division below
            // from dividing by zero.
            if (_verticalScrollbar == null || _maxScroll <= Mathf.Epsilon)
            {
                return;
            }

            float scrollStep = eventData.scrollDelta.y * _scrollSensitivity / _maxScroll;
            _verticalScrollbar.value = Mathf.Clamp01(_verticalScrollbar.value + scrollStep);
        }

        private void RebuildScrollContent()
        {
            if (_selectedContent == null || _scrollRect == null || _scrollRect.content == null)
            {
                return;
            }

            RectTransform contentText = _selectedContent.rectTransform;
            RectTransform scrollContent = _scrollRect.content;
            RectTransform viewport = _scrollRect.viewport;

            // Canvases and the text mesh are refreshed first so the rect widths and text geometry
            // read below are current.
            Canvas.ForceUpdateCanvases();
            _selectedContent.ForceMeshUpdate(false, false);

            // The width is kept at 1 or more so a collapsed rect still yields a finite preferred
            // height.
            float textWidth = Mathf.Max(contentText.rect.width, 1f);
            float textHeight = Mathf.Ceil(_selectedContent.GetPreferredValues(_selectedContent.text, textWidth, float.PositiveInfinity).y);
            float viewportHeight = viewport != null ? viewport.rect.height : 0f;
            // Content is never shorter than the viewport. With a viewport of 200, text of 300 and
            // padding 4, content is 304 and _maxScroll is 104; with text of 150, content is 200
            // and _maxScroll is 0.
            float contentHeight = Mathf.Max(viewportHeight, textHeight + _contentTopPadding);

            _maxScroll = Mathf.Max(0f, contentHeight - viewportHeight);

            contentText.sizeDelta = new Vector2(contentText.sizeDelta.x, textHeight);
            // Puts the text's top edge _contentTopPadding below its anchor whatever the pivot;
            // pivot.y 0.5 with height 300 gives -4 - 150 = -154.
            contentText.anchoredPosition = new Vector2(contentText.anchoredPosition.x, -_contentTopPadding - textHeight * (1f - contentText.pivot.y));
            scrollContent.sizeDelta = new Vector2(scrollContent.sizeDelta.x, contentHeight);

            LayoutRebuilder.ForceRebuildLayoutImmediate(scrollContent);
            Canvas.ForceUpdateCanvases();

            if (_verticalScrollbar != null)
            {
                // Handle length is the visible fraction, 200/304 ≈ 0.66 in the example above, and
                // is full length when content height is zero.
                _verticalScrollbar.size = contentHeight <= Mathf.Epsilon ? 1f : Mathf.Clamp01(viewportHeight / contentHeight);
                // Set without notifying the listener; the top position is applied directly on the
                // next line instead.
                _verticalScrollbar.SetValueWithoutNotify(1f);
            }

            ApplyScrollValue(1f);
        }

        /// <summary>
        /// Does nothing while the panel is inactive; OnEnable schedules again, so a message shown
        /// while hidden is laid out when the panel appears.
        /// </summary>
        private void ScheduleRebuildScrollContent()
        {
            if (!isActiveAndEnabled)
            {
                return;
            }

            if (_rebuildCoroutine != null)
            {
                // Only the latest request runs, so rapid Show calls cause a single rebuild.
                StopCoroutine(_rebuildCoroutine);
            }

            _rebuildCoroutine = StartCoroutine(RebuildScrollContentDelayed());
        }

        private IEnumerator RebuildScrollContentDelayed()
        {
            // Waits one frame so the new text and a freshly instantiated panel have their layout
            // before measuring.
            yield return null;
            Canvas.ForceUpdateCanvases();
            RebuildScrollContent();
            _rebuildCoroutine = null;
        }

        /// <summary>
        /// The scrollbar is resolved in order: the serialized field, then the ScrollRect's own
        /// scrollbar, then a built one. The listener is removed before it is added so repeat calls
        /// do not subscribe twice.
        /// </summary>
        private void EnsureVerticalScrollbar()
        {
            if (_scrollRect == null)
            {
                return;
            }

            if (_verticalScrollbar == null)
            {
                _verticalScrollbar = _scrollRect.verticalScrollbar;
            }

            if (_verticalScrollbar == null)
            {
                _verticalScrollbar = CreateVerticalScrollbar();
            }

            _scrollRect.verticalScrollbar = _verticalScrollbar;
            _scrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.Permanent;
            _scrollRect.verticalScrollbarSpacing = 0f;

            _verticalScrollbar.onValueChanged.RemoveListener(OnScrollbarValueChanged);
            _verticalScrollbar.onValueChanged.AddListener(OnScrollbarValueChanged);
        }

        /// <summary>
        /// Builds a full-height scrollbar _scrollbarWidth wide, pinned to the panel's right edge,
        /// whose sliding area and handle fill it. Returns null when the panel has no RectTransform.
        /// </summary>
        private Scrollbar CreateVerticalScrollbar()
        {
            RectTransform panel = transform as RectTransform;
            if (panel == null)
            {
                return null;
            }

            GameObject scrollbarObject = new GameObject(
                "VerticalScrollbar",
                typeof(RectTransform),
                typeof(Image),
                typeof(Scrollbar));
            scrollbarObject.transform.SetParent(panel, false);

            RectTransform scrollbarRect = scrollbarObject.GetComponent<RectTransform>();
            scrollbarRect.anchorMin = new Vector2(1f, 0f);
            scrollbarRect.anchorMax = new Vector2(1f, 1f);
            scrollbarRect.pivot = new Vector2(1f, 0.5f);
            scrollbarRect.anchoredPosition = Vector2.zero;
            scrollbarRect.sizeDelta = new Vector2(_scrollbarWidth, 0f);

            Image scrollbarBackground = scrollbarObject.GetComponent<Image>();
            scrollbarBackground.color = _scrollbarBackgroundColor;
            scrollbarBackground.raycastTarget = true;

            GameObject slidingArea = new GameObject("Sliding Area", typeof(RectTransform));
            slidingArea.transform.SetParent(scrollbarObject.transform, false);

            RectTransform slidingAreaRect = slidingArea.GetComponent<RectTransform>();
            slidingAreaRect.anchorMin = Vector2.zero;
            slidingAreaRect.anchorMax = Vector2.one;
            slidingAreaRect.offsetMin = Vector2.zero;
            slidingAreaRect.offsetMax = Vector2.zero;

            GameObject handleObject = new GameObject("Handle", typeof(RectTransform), typeof(Image));
            handleObject.transform.SetParent(slidingArea.transform, false);

            RectTransform handleRect = handleObject.GetComponent<RectTransform>();
            handleRect.anchorMin = Vector2.zero;
            handleRect.anchorMax = Vector2.one;
            handleRect.offsetMin = Vector2.zero;
            handleRect.offsetMax = Vector2.zero;

            Image handleImage = handleObject.GetComponent<Image>();
            handleImage.color = _scrollbarHandleColor;
            handleImage.raycastTarget = true;

            Scrollbar scrollbar = scrollbarObject.GetComponent<Scrollbar>();
            // Bottom-to-top makes value 1 the top, which matches the reset to 1 and the mapping in
            // ApplyScrollValue.
            scrollbar.direction = Scrollbar.Direction.BottomToTop;
            scrollbar.targetGraphic = handleImage;
            scrollbar.handleRect = handleRect;
            scrollbar.size = 1f;
            scrollbar.value = 1f;

            return scrollbar;
        }

        private void OnScrollbarValueChanged(float value)
        {
            ApplyScrollValue(value);
        }

        /// <summary>
        /// Value 1 gives offset 0 (top) and value 0 gives _maxScroll (bottom); with _maxScroll 104
        /// a value of 0.5 gives 52.
        /// </summary>
        private void ApplyScrollValue(float value)
        {
            if (_scrollRect == null || _scrollRect.content == null)
            {
                return;
            }

            RectTransform scrollContent = _scrollRect.content;
            scrollContent.anchoredPosition = new Vector2(scrollContent.anchoredPosition.x, _maxScroll * (1f - Mathf.Clamp01(value)));
        }
    }
}
