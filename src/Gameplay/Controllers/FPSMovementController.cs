/*
 * Turns 2D movement input into a move direction relative to where the body faces, and stops the
 * mover while gameplay input is locked.
 */
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.Gameplay.Movements;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Controllers
{
    public class FPSMovementController : Controller
    {
        private readonly IDirectionalMover _mover;
        private readonly IInputService _inputService;
        private readonly GameplayInteractionState _interactionState;

        public FPSMovementController(IDirectionalMover mover, IInputService inputService,
            GameplayInteractionState interactionState)
        {
            _mover = mover;
            _inputService = inputService;
            _interactionState = interactionState;
        }

        protected override void UpdateLogic(float deltaTime)
        {
            if (_interactionState.IsGameplayInputLocked)
            {
                // Zeroing rather than just returning keeps the mover from going on with last
                // frame's direction while input is locked.
                _mover.SetMoveDirection(Vector3.zero);
                return;
            }

            // Input y drives forward and x drives sideways: Movement (0, 1) yields the body's
            // forward vector, and (-1, 0) yields minus its right vector.
            Vector3 direction = _mover.BodyTransform.forward * _inputService.Movement.y +
                                _mover.BodyTransform.right * _inputService.Movement.x;

            _mover.SetMoveDirection(direction);
        }
    }
}
