/*
 * Toggles the gameplay menu on a fresh cancel press: it closes the menu if one is open, and
 * otherwise opens it, but only when no interaction is active.
 */
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.UI.Gameplay;

namespace _Project.Develop.Runtime.Gameplay.Controllers
{
    public class GameplayMenuController : Controller
    {
        private readonly IInputService _inputService;
        private readonly GameplayInteractionState _interactionState;
        private readonly GameplayPopupService _popupService;
        private bool _wasCancelPressed;

        public GameplayMenuController(IInputService inputService, GameplayInteractionState interactionState, GameplayPopupService popupService)
        {
            _inputService = inputService;
            _interactionState = interactionState;
            _popupService = popupService;
        }

        protected override void UpdateLogic(float deltaTime)
        {
            // While input is locked the controller still runs if the menu is open, so cancel can
            // close it; on this early return the previous-press flag keeps its last value.
            if (_interactionState.IsGameplayInputLocked && !_popupService.HasGameplayMenu)
                return;
            
            bool isCancelPressed = _inputService.IsCancelPressed;
            
            // Edge detection: holding cancel acts once, on the frame it goes from released to
            // pressed.
            if (isCancelPressed && _wasCancelPressed == false)
            {
                if (_popupService.HasGameplayMenu)
                    _popupService.CloseGameplayMenu();
                else if(_interactionState.IsInteractionActive == false)
                    _popupService.ShowGameplayMenu();
            }
            
            _wasCancelPressed = isCancelPressed;
        }
    }
}
