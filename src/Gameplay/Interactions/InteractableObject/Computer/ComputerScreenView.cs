/*
 * Runs a desktop-style computer screen in which each binding ties a desktop icon, a window and a
 * taskbar button. Bindings come from the inspector array or from RegisterWindowBinding at runtime,
 * and GetAllBindings walks both sets in that order. Clicking an icon or a taskbar button shows the
 * window. The window's Shown, Hidden and Focused events then toggle its taskbar button and tint
 * the focused window's button. The taskbar is kept in front by moving it to the last sibling and
 * giving it its own sorting canvas. While the screen is visible, each frame also hit-tests a left
 * click by hand against the exit and taskbar buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    public class ComputerScreenView : MonoBehaviour
    {
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private ComputerWindowBinding[] _bindings;
        [SerializeField] private Button _exitButton;

        /// <summary>
        /// Holds bindings added by RegisterWindowBinding. They are visited after the inspector ones
        /// and unsubscribed in OnDestroy.
        /// </summary>
        private readonly List<ComputerWindowBinding> _runtimeBindings = new List<ComputerWindowBinding>();
        /// <summary>
        /// Found once in Awake. While it is null, MoveTaskbarToTop searches the bindings on every
        /// call.
        /// </summary>
        private RectTransform _taskbar;
        private Canvas _rootCanvas;

        /// <summary>
        /// Raised by the exit button, whether through its onClick or the manual hit test. The
        /// screen does not hide itself.
        /// </summary>
        public event Action CloseRequest;

        public void Show()
        {
            SetVisible(true);
        }

        public void Hide()
        {
            SetVisible(false);
        }

        public void HideImmediate()
        {
            SetVisible(false);
        }

        private void Awake()
        {
            // Read first because SetupTaskbarSorting copies this canvas's render settings and
            // ContainsScreenPoint uses its camera.
            _rootCanvas = GetComponentInParent<Canvas>();
            SetupTaskbarSorting();

            if (_exitButton != null)
            {
                _exitButton.onClick.AddListener(OnCloseClicked);
            }

            // Subscribing hides every taskbar button until its window is shown.
            foreach (ComputerWindowBinding binding in _bindings)
            {
                SubscribeBinding(binding);
            }

            MoveTaskbarToTop();
            // The screen starts hidden, and Show must be called to reveal it.
            HideImmediate();
        }

        private void Update()
        {
            TryHandleTaskbarMouseClick();
        }
        
        private ComputerWindowBinding GetBinding(ComputerWindowView window)
        {
            foreach (ComputerWindowBinding binding in _bindings)
            {
                if (binding.Window == window)
                {
                    return binding;
                }
            }

            return null;
        }

        private void OnDestroy()
        {
            if (_exitButton != null)
            {
                _exitButton.onClick.RemoveListener(OnCloseClicked);
            }

            foreach (ComputerWindowBinding binding in _bindings)
            {
                UnsubscribeBinding(binding);
            }

            foreach (ComputerWindowBinding binding in _runtimeBindings)
            {
                UnsubscribeBinding(binding);
            }
        }

        public void RegisterWindowBinding(ComputerDesktopIcon icon, ComputerWindowView window, Button taskbarButton)
        {
            if (icon == null || window == null || taskbarButton == null)
            {
                return;
            }

            var binding = new ComputerWindowBinding(icon, window, taskbarButton);
            _runtimeBindings.Add(binding);
            SubscribeBinding(binding);
        }

        /// <summary>
        /// Shows the window of the first binding with this icon, inspector bindings first.
        /// </summary>
        private void OnIconClicked(ComputerDesktopIcon icon)
        {
            foreach (ComputerWindowBinding binding in GetAllBindings())
            {
                if (binding.Icon == icon)
                {
                    binding.Window.Show();
                    break;
                }
            }
        }

        private void SetVisible(bool isVisible)
        {
            // Hides by alpha and by disabling input rather than deactivating, so Update keeps
            // running. TryHandleTaskbarMouseClick treats blocksRaycasts as the visible flag.
            _canvasGroup.alpha = isVisible ? 1f : 0f;
            _canvasGroup.interactable = isVisible;
            _canvasGroup.blocksRaycasts = isVisible;
        }

        private void OnWindowShown(ComputerWindowView window)
        {
            // Windows without a binding are ignored.
            if (!TryGetBinding(window, out ComputerWindowBinding binding))
            {
                return;
            }

            binding.TaskbarButton.gameObject.SetActive(true);
            // A newly shown window is treated as focused, so its taskbar button gets the highlight
            // tint.
            OnWindowFocused(window);
        }

        private void OnWindowHidden(ComputerWindowView window)
        {
            if (!TryGetBinding(window, out ComputerWindowBinding binding))
            {
                return;
            }

            binding.TaskbarButton.gameObject.SetActive(false);
        }

        private void OnWindowFocused(ComputerWindowView focusedWindow)
        {
            foreach (ComputerWindowBinding binding in GetAllBindings())
            {
                Image image = binding.TaskbarButton.GetComponent<Image>();
                if (image == null)
                {
                    continue;
                }

                // The focused window's button gets a light blue tint and every other button a pale
                // grey one.
                image.color = binding.Window == focusedWindow
                    ? new Color(0.68f, 0.74f, 0.86f, 1f)
                    : new Color(0.86f, 0.86f, 0.82f, 1f);
            }

            // Re-raises the taskbar after each focus change so it stays in front of the windows.
            MoveTaskbarToTop();
        }

        /// <summary>
        /// Linear search over both binding sets; the first binding with this window wins.
        /// </summary>
        private bool TryGetBinding(ComputerWindowView window, out ComputerWindowBinding result)
        {
            foreach (ComputerWindowBinding binding in GetAllBindings())
            {
                if (binding.Window == window)
                {
                    result = binding;
                    return true;
                }
            }

            result = null;
            return false;
        }

        /// <summary>
        /// Yields lazily, so bindings added during iteration may also be visited.
        /// </summary>
        private IEnumerable<ComputerWindowBinding> GetAllBindings()
        {
            foreach (ComputerWindowBinding binding in _bindings)
            {
                yield return binding;
            }

            foreach (ComputerWindowBinding binding in _runtimeBindings)
            {
                yield return binding;
            }
        }

        private void SubscribeBinding(ComputerWindowBinding binding)
        {
            // Null entries are skipped, but a non-null binding must have all three parts set.
            if (binding == null)
            {
                return;
            }

            binding.Icon.Clicked += OnIconClicked;
            binding.Window.Shown += OnWindowShown;
            binding.Window.Hidden += OnWindowHidden;
            binding.Window.Focused += OnWindowFocused;
            // The taskbar button shows its window through both this onClick listener and the click
            // forwarder component.
            binding.TaskbarButton.onClick.AddListener(binding.Window.Show);
            EnsureTaskbarButtonClickForwarder(binding.TaskbarButton, binding.Window);
            binding.TaskbarButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reverses SubscribeBinding. The forwarder is cleared only if it still points at this
        /// binding's window.
        /// </summary>
        private void UnsubscribeBinding(ComputerWindowBinding binding)
        {
            if (binding == null)
            {
                return;
            }

            binding.Icon.Clicked -= OnIconClicked;
            binding.Window.Shown -= OnWindowShown;
            binding.Window.Hidden -= OnWindowHidden;
            binding.Window.Focused -= OnWindowFocused;
            binding.TaskbarButton.onClick.RemoveListener(binding.Window.Show);

            TaskbarButtonClickForwarder forwarder = binding.TaskbarButton.GetComponent<TaskbarButtonClickForwarder>();
            if (forwarder != null)
            {
                forwarder.Clear(binding.Window);
            }
        }

        private void OnCloseClicked()
        {
            CloseRequest?.Invoke();
        }

        private void MoveTaskbarToTop()
        {
            if (_taskbar != null)
            {
                _taskbar.SetAsLastSibling();
                return;
            }

            // Falls back to the grandparent of the first taskbar button, the same container
            // FindTaskbar would choose.
            foreach (ComputerWindowBinding binding in GetAllBindings())
            {
                if (binding?.TaskbarButton == null)
                {
                    continue;
                }

                Transform parent = binding.TaskbarButton.transform.parent;
                if (parent?.parent != null)
                {
                    parent.parent.SetAsLastSibling();
                    break;
                }
            }
        }

        /// <summary>
        /// A nested Canvas with overrideSorting and sortingOrder 100 draws above anything sorted
        /// lower. Copying the root canvas's render mode, camera and plane distance keeps it in the
        /// same space. The GraphicRaycaster is added so its buttons still receive pointer events.
        /// </summary>
        private void SetupTaskbarSorting()
        {
            _taskbar = FindTaskbar();
            if (_taskbar == null)
            {
                return;
            }

            _taskbar.SetAsLastSibling();

            Canvas taskbarCanvas = _taskbar.GetComponent<Canvas>();
            if (taskbarCanvas == null)
            {
                taskbarCanvas = _taskbar.gameObject.AddComponent<Canvas>();
            }

            taskbarCanvas.overrideSorting = true;
            taskbarCanvas.sortingOrder = 100;
            if (_rootCanvas != null)
            {
                taskbarCanvas.renderMode = _rootCanvas.renderMode;
                taskbarCanvas.worldCamera = _rootCanvas.worldCamera;
                taskbarCanvas.planeDistance = _rootCanvas.planeDistance;
            }

            if (_taskbar.GetComponent<GraphicRaycaster>() == null)
            {
                _taskbar.gameObject.AddComponent<GraphicRaycaster>();
            }
        }

        private void TryHandleTaskbarMouseClick()
        {
            // Only handles clicks while the screen is visible.
            if (_canvasGroup == null || !_canvasGroup.blocksRaycasts)
            {
                return;
            }

            // Reads the Input System mouse directly and acts only on the frame the left button
            // goes down.
            Mouse mouse = Mouse.current;
            if (mouse == null || !mouse.leftButton.wasPressedThisFrame)
            {
                return;
            }

            Vector2 mousePosition = mouse.position.ReadValue();

            // The exit button is checked first, so a click over it never reaches a taskbar button.
            if (_exitButton != null &&
                _exitButton.gameObject.activeInHierarchy &&
                ContainsScreenPoint(_exitButton.transform as RectTransform, mousePosition))
            {
                OnCloseClicked();
                return;
            }

            foreach (ComputerWindowBinding binding in GetAllBindings())
            {
                // Only active taskbar buttons with a window count, and the first one under the
                // pointer shows its window.
                if (binding?.TaskbarButton == null ||
                    binding.Window == null ||
                    !binding.TaskbarButton.gameObject.activeInHierarchy ||
                    !ContainsScreenPoint(binding.TaskbarButton.transform as RectTransform, mousePosition))
                {
                    continue;
                }

                binding.Window.Show();
                break;
            }
        }

        private bool ContainsScreenPoint(RectTransform rectTransform, Vector2 screenPosition)
        {
            if (rectTransform == null)
            {
                return false;
            }

            // RectTransformUtility expects a null camera for Screen Space Overlay and the canvas's
            // world camera otherwise.
            Camera camera = _rootCanvas != null && _rootCanvas.renderMode != RenderMode.ScreenSpaceOverlay
                ? _rootCanvas.worldCamera
                : null;

            return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, screenPosition, camera);
        }

        private void EnsureTaskbarButtonClickForwarder(Button taskbarButton, ComputerWindowView window)
        {
            if (taskbarButton == null || window == null)
            {
                return;
            }

            // Reuses an existing forwarder and re-points it, so a button shared by two bindings
            // shows the window registered last.
            TaskbarButtonClickForwarder forwarder = taskbarButton.GetComponent<TaskbarButtonClickForwarder>();
            if (forwarder == null)
            {
                forwarder = taskbarButton.gameObject.AddComponent<TaskbarButtonClickForwarder>();
            }

            forwarder.Initialize(window);
        }

        private RectTransform FindTaskbar()
        {
            if (_exitButton != null)
            {
                // The exit button's parent is taken as the taskbar. Otherwise, the grandparent of
                // the first taskbar button is used.
                return _exitButton.transform.parent as RectTransform;
            }

            foreach (ComputerWindowBinding binding in GetAllBindings())
            {
                if (binding?.TaskbarButton == null)
                {
                    continue;
                }

                if (binding.TaskbarButton.transform.parent?.parent is RectTransform taskbar)
                {
                    return taskbar;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Shows its window when the button under the pointer is clicked. A forwarder holds one window,
    /// and with none set it does nothing.
    /// </summary>
    public class TaskbarButtonClickForwarder : MonoBehaviour, IPointerClickHandler
    {
        private ComputerWindowView _window;

        public void Initialize(ComputerWindowView window)
        {
            _window = window;
        }

        public void Clear(ComputerWindowView window)
        {
            // Clears only when the window matches, so it does not undo a later Initialize from
            // another binding.
            if (_window == window)
            {
                _window = null;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_window == null)
            {
                return;
            }

            _window.Show();
        }
    }

    /// <summary>
    /// field: SerializeField lets the inspector fill these auto-properties, while the private
    /// setters keep them fixed after construction.
    /// </summary>
    [Serializable]
    public class ComputerWindowBinding
    {
        public ComputerWindowBinding(ComputerDesktopIcon icon, ComputerWindowView window, Button taskbarButton)
        {
            Icon = icon;
            Window = window;
            TaskbarButton = taskbarButton;
        }

        [field: SerializeField] public ComputerDesktopIcon Icon { get; private set; }
        [field: SerializeField] public ComputerWindowView Window { get; private set; }
        [field: SerializeField] public Button TaskbarButton { get; private set; }
    }
}
