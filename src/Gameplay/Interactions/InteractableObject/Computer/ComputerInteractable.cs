/*
 * Watches the Cancel button frame by frame and opens or closes the computer screen. Interact shows
 * the screen, locks gameplay input and frees the cursor. Close can be reached from the screen's
 * close request or from a fresh Cancel press. It hides the screen, then either lets the final-day
 * ending take the interactor or locks the cursor again and unlocks input. The services Initialize
 * must run before Interact, because Interact reads the input service.
 */
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer
{
    /// <summary>
    /// Opens its desktop screen and holds gameplay input locked until the screen is closed by its
    /// exit button or Cancel. On the final day closing it hands over to the ending.
    /// </summary>
    public class ComputerInteractable : MonoBehaviour, IInteractable, IDayConfigInitializable
    {
        [SerializeField] private string _interactionTitle = "Компьютер";
        [SerializeField] private ComputerScreenView _screenView;
        [SerializeField] private ComputerMailWindowView _mailWindow;
        [SerializeField] private Transform _endingStartPoint;

        private FinalDayEndingService _finalDayEndingService;
        private GameplayInteractionState _interactionState;
        private IInputService _inputService;
        private IInteractor _interactor;
        /// <summary>
        /// Lets Close tell a real close from a repeated one.
        /// </summary>
        private bool _isOpen;
        /// <summary>
        /// Set when the screen has closed but input stays locked until Cancel is let go.
        /// </summary>
        private bool _isWaitingCancelRelease;
        /// <summary>
        /// Cancel's state on the previous frame, used to spot the frame it goes down.
        /// </summary>
        private bool _wasCancelPressed;

        public string InteractionTitle => _interactionTitle;

        private void Awake()
        {
            // Subscribed in Awake and removed in OnDestroy, so the screen view has to be assigned
            // in the scene before Awake runs.
            _screenView.CloseRequest += Close;
        }

        private void OnDestroy()
        {
            _screenView.CloseRequest -= Close;
        }

        public void Initialize(FinalDayEndingService finalDayEndingService, GameplayInteractionState interactionState, IInputService inputService)
        {
            _finalDayEndingService = finalDayEndingService;
            _interactionState = interactionState;
            _inputService = inputService;
        }

        public void Initialize(DayConfig config)
        {
            // A computer without a mail window ignores the day's messages.
            if (_mailWindow != null)
                _mailWindow.SetMessages(config.GetMailMessages());
        }

        public void Interact(IInteractor interactor)
        {
            _isOpen = true;
            // Clears a wait left over from an earlier close; otherwise Update would unlock input
            // while this new session has the screen open.
            _isWaitingCancelRelease = false;
            _interactor = interactor;
            // Seeding with the current state means a Cancel already held when the screen opens
            // does not close it on the next frame; only a new press does.
            _wasCancelPressed = _inputService.IsCancelPressed;
            _screenView.Show();
            _interactionState.LockGameplayInput();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        private void Update()
        {
            // Until the services are set, the computer never reacts to Cancel.
            if (_inputService == null)
                return;

            bool isCancelPressed = _inputService.IsCancelPressed;

            // Acts only on the frame Cancel goes from up to down: with Cancel held on frames 1 to
            // 3, only frame 1 closes the screen.
            if (_isOpen && isCancelPressed && _wasCancelPressed == false)
            {
                Close();
            }
            else if (_isWaitingCancelRelease && isCancelPressed == false)
            {
                // Once Cancel is up after a close, the lock taken when the screen opened is
                // released.
                _isWaitingCancelRelease = false;
                _interactionState.UnlockGameplayInput();
            }

            // Updated every frame, open or not, so the next frame compares against this one.
            _wasCancelPressed = isCancelPressed;
        }

        private void Close()
        {
            // Both the close request and Cancel can call Close; this check makes the second call
            // do nothing.
            if (_isOpen == false)
                return;

            _isOpen = false;
            _screenView.Hide();
            // The interactor is taken and cleared before the ending check, so the computer keeps
            // no reference to it after closing.
            IInteractor interactor = _interactor;
            _interactor = null;

            // When the ending starts, it takes over, and the cursor and the input lock are left as
            // they are.
            if (_finalDayEndingService.TryStartAfterComputerClosed(interactor, _endingStartPoint))
                return;

            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            // The pause menu skips frames while input is locked, so holding the lock until Cancel
            // is released keeps the Escape that closed the screen from also opening the menu.
            if (_inputService.IsCancelPressed)
                _isWaitingCancelRelease = true;
            else
                _interactionState.UnlockGameplayInput();
        }
    }
}
