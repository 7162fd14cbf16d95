/*
 * Drives player interactions as a small state machine over a set of handlers. With no active
 * handler it raycasts for a target every frame and, on a fresh interact press, starts the first
 * handler that accepts the target; a handler still active after Start becomes the active one and
 * the shared interaction state is flagged. While a handler is active it is updated each frame and
 * then either ends by itself, consumes the interact press, or is cancelled. Press detection
 * compares each frame's buttons with the previous frame's stored values.
 */
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Interactions.Handlers;
using _Project.Develop.Runtime.Gameplay.InputSystem;

namespace _Project.Develop.Runtime.Gameplay.Controllers
{
    public class InteractionController : Controller
    {
        private readonly IInputService _inputService;
        private readonly IInteractionRaycaster _raycaster;
        private readonly IInteractor _interactor;
        private readonly IInteractionHandler[] _handlers;
        private readonly GameplayInteractionState _interactionState;
        
        private IInteractable _currentInteractable;
        private IInteractionHandler _activeHandler;
        private bool _wasInteractPressed;
        private bool _wasCancelPressed;

        public InteractionController(
            IInteractionRaycaster raycaster,
            IInputService inputService,
            IInteractor interactor,
            IInteractionHandler[] handlers,
            GameplayInteractionState interactionState)
        {
            _inputService = inputService;
            _raycaster = raycaster;
            _interactor = interactor;
            _handlers = handlers;
            _interactionState = interactionState;
        }

        protected override void UpdateLogic(float deltaTime)
        {
            // Returning here also skips the previous-input update, so the stored button states
            // stay as they were when the lock began.
            if (_interactionState.IsGameplayInputLocked)
                return;

            bool isInteractPressed = _inputService.IsInteractPressed;
            bool isCancelPressed = _inputService.IsCancelPressed;
            bool interactPressedThisFrame = isInteractPressed && _wasInteractPressed == false;
            bool cancelPressedThisFrame = isCancelPressed && _wasCancelPressed == false;
            
            if (_activeHandler != null)
            {
                UpdateActiveHandler(deltaTime, interactPressedThisFrame, cancelPressedThisFrame);
                UpdatePreviousInputState(isInteractPressed, isCancelPressed);
                return;
            }

            _raycaster.TryGetInteractable(out _currentInteractable);
           
            if (interactPressedThisFrame && _currentInteractable != null)
                StartInteraction(_currentInteractable);
            
            UpdatePreviousInputState(isInteractPressed, isCancelPressed);
        }

        private void UpdateActiveHandler(float deltaTime, bool interactPressedThisFrame, bool cancelPressedThisFrame)
        {
            _activeHandler.Update(deltaTime);

            // A handler that finished by itself is cleared without Cancel being called on it.
            if (_activeHandler.IsActive == false)
            {
                _interactionState.SetInteractionActive(false);
                _activeHandler = null;
                _currentInteractable = null;
                return;
            }

            // An interact press is offered first to handlers that implement
            // IInteractionInputHandler; if HandleInteractPressed returns true, the press is
            // consumed and does not cancel.
            if (interactPressedThisFrame &&
                _activeHandler is IInteractionInputHandler interactionInputHandler &&
                interactionInputHandler.HandleInteractPressed())
            {
                return;
            }

            // Otherwise a fresh interact or cancel press ends the interaction, as does losing the
            // target; IsActiveTargetLost runs only when neither press occurred.
            if (interactPressedThisFrame || cancelPressedThisFrame || IsActiveTargetLost())
                CancelActiveInteraction();
        }

        private bool IsActiveTargetLost()
        {
            if (_activeHandler.ShouldCancelOnTargetLost == false)
                return false;

            // This also refreshes _currentInteractable. The comparison is by reference, so
            // pointing at any other interactable, or at nothing, counts as lost.
            _raycaster.TryGetInteractable(out _currentInteractable);
            return _currentInteractable != _activeHandler.ActiveInteractable;
        }

        private void StartInteraction(IInteractable interactable)
        {
            foreach (IInteractionHandler handler in _handlers)
            {
                if (handler.CanStart(interactable) == false)
                    continue;

                handler.Start(interactable, _interactor);
                
                // A handler that is no longer active right after Start counts as done at once and
                // never becomes the active handler; either way no later handler is tried.
                if (handler.IsActive)
                {
                    _activeHandler = handler;
                    _interactionState.SetInteractionActive(true);
                }

                return;
            }
        }

        private void CancelActiveInteraction()
        {
            _activeHandler.Cancel();
            _activeHandler = null;
            _currentInteractable = null;
            _interactionState.SetInteractionActive(false);
        }

        private void UpdatePreviousInputState(bool isInteractPressed, bool isCancelPressed)
        {
            _wasInteractPressed = isInteractPressed;
            _wasCancelPressed = isCancelPressed;
        }
    }
}
