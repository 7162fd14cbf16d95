/*
 * Turns a transform toward a stored direction at a capped angular speed. Callers set the direction
 * when it changes and call Update each frame with the frame time. A direction of length 0.05 or
 * less leaves the rotation as it is, which also keeps LookRotation away from a zero vector.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Movements
{
    public class DirectionRotator
    {
        private readonly Transform _transform;
        private readonly float _rotateSpeed;

        private Vector3 _currentDirection;

        public DirectionRotator(Transform transform, float rotateSpeed)
        {
            _transform = transform;
            _rotateSpeed = rotateSpeed;
        }

        public Quaternion CurrentRotation => _transform.rotation;

        public void SetRotateDirection(Vector3 direction)
        {
            _currentDirection = direction;
        }

        public void Update(float deltaTime)
        {
            if (_currentDirection.magnitude <= 0.05f)
            {
                return;
            }

            Quaternion targetRotation = Quaternion.LookRotation(_currentDirection);
            // _rotateSpeed is in degrees per second; at 360 and a 0.02 s frame, the transform
            // turns at most 7.2 degrees.
            float rotateStep = _rotateSpeed * deltaTime;
            _transform.rotation = Quaternion.RotateTowards(_transform.rotation, targetRotation, rotateStep);
        }
    }
}
