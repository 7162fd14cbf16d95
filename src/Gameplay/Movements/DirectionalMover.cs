/*
 * Moves a CharacterController at a fixed horizontal speed along the set direction, while gravity
 * builds up a separate vertical velocity. Update should run once per frame with the frame time. It
 * also publishes the combined velocity it applied as CurrentVelocity.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Movements
{
    public class DirectionalMover
    {
        private readonly CharacterController _characterController;
        private readonly float _speed;
        private readonly float _gravity;
        private readonly float _groundedStickForce;
        
        private Vector3 _currentDirection;
        private float _verticalVelocity;

        public DirectionalMover(CharacterController characterController, float speed, float gravity, float groundedStickForce)
        {
            _characterController = characterController;
            _speed = speed;
            _gravity = gravity;
            _groundedStickForce = groundedStickForce;
        }

        public void SetMoveDirection(Vector3 direction)
        {
            _currentDirection = direction;
        }

        public Vector3 CurrentVelocity { get; private set; }

        public void Update(float deltaTime)
        {
            // While grounded and moving down, the vertical speed is reset to the stick value
            // instead of growing, so gravity does not keep building up while standing.
            if (_characterController.isGrounded && _verticalVelocity < 0)
            {
                _verticalVelocity = _groundedStickForce;
            }
            else
            {
                _verticalVelocity += _gravity * deltaTime;
            }

            // Normalizing makes the speed independent of the input's length; a zero direction
            // stays zero and stops horizontal motion.
            Vector3 horizontalVelocity = _currentDirection.normalized * _speed;
            CurrentVelocity = horizontalVelocity + Vector3.up * _verticalVelocity;
            _characterController.Move(CurrentVelocity * deltaTime);
        }
    }
}
