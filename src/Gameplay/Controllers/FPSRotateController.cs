/*
 * Passes the per-frame value read from MousePosition to the rotator, skipping the frame when
 * gameplay input is locked, when no mouse device is present, or when the value is effectively
 * zero.
 */
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.Gameplay.Movements;
using UnityEngine;
using UnityEngine.InputSystem;

namespace _Project.Develop.Runtime.Gameplay.Controllers
{
    public class FPSRotateController : Controller
    {
        private readonly IFPSRotator _rotator;
        private readonly IInputService _inputService;
        private readonly GameplayInteractionState _interactionState;

        public FPSRotateController(IFPSRotator rotator, IInputService inputService, GameplayInteractionState interactionState)
        {
            _rotator = rotator;
            _inputService = inputService;
            _interactionState = interactionState;
        }

        protected override void UpdateLogic(float deltaTime)
        {
            if (_interactionState.IsGameplayInputLocked)
                return;

            if (Mouse.current == null)
                return;
            
            Vector2 mousePosition = _inputService.MousePosition;

            // Comparing the squared length with Mathf.Epsilon avoids a square root; an input of
            // (0, 0) skips Rotate entirely, so the rotator gets no call on idle frames.
            if (mousePosition.sqrMagnitude <= Mathf.Epsilon)
                return;

            _rotator.Rotate(mousePosition);
        }
    }
}
