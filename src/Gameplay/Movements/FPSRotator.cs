/*
 * First-person look: horizontal input turns the body about world up, and vertical input tilts the
 * camera locally, clamped between the pitch limits. The pitch is tracked in a field seeded from
 * the camera's starting angle rather than read back from the transform each frame.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Movements
{
    public class FPSRotator : IFPSRotator
    {
        private readonly Transform _bodyTransform;
        private readonly Transform _cameraTransform;
        private readonly float _sensitivity;
        private readonly float _minPitch;
        private readonly float _maxPitch;

        private float _pitch;

        public FPSRotator(Transform bodyTransform, Transform cameraTransform, float sensitivity, float minPitch, float maxPitch)
        {
            _bodyTransform = bodyTransform;
            _cameraTransform = cameraTransform;
            _sensitivity = sensitivity;
            // The limits are sorted, so swapped arguments still give a valid clamp range.
            _minPitch = Mathf.Min(minPitch, maxPitch);
            _maxPitch = Mathf.Max(minPitch, maxPitch);
            _pitch = NormalizePitch(_cameraTransform.localEulerAngles.x);
        }

        public Quaternion CurrentRotation => _bodyTransform.rotation;

        public void Rotate(Vector2 lookDelta)
        {
            float yawDelta = lookDelta.x * _sensitivity;
            // Subtracting makes positive vertical input look up, because a positive X Euler angle
            // tilts the camera down in Unity.
            _pitch = Mathf.Clamp(_pitch - (lookDelta.y * _sensitivity), _minPitch, _maxPitch);

            _bodyTransform.Rotate(Vector3.up, yawDelta, Space.World);
            _cameraTransform.localRotation = Quaternion.Euler(_pitch, 0, 0);
        }

        private static float NormalizePitch(float pitch)
        {
            // Euler angles come back in the range 0..360, so for example 350 becomes -10 to match
            // the signed clamp limits.
            if (pitch > 180f)
            {
                pitch -= 360f;
            }

            return pitch;
        }
    }
}
