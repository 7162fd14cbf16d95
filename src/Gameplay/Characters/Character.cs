/*
 * A player character that forwards movement and look input to an injected mover, rotator and
 * raycaster, and blocks that input while control is disabled. Initialize must run before Update or
 * any input call, because the three helpers stay null until then. Each frame, Update advances the
 * mover by the frame delta and passes the resulting velocity to the view.
 */
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Movements;
using _Project.Develop.Runtime.Gameplay.Utils;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Characters
{
    public class Character : MonoDestroyable, IDirectionalMover, ITransformPosition, ITransform, IFPSRotator, IInteractor, IInteractionRaycaster
    {
        [SerializeField] private Transform _inspectionAnchor;
        [SerializeField] private Camera _camera;
        [SerializeField] private CharacterView _view;
        
        private DirectionalMover _mover;
        private FPSRotator _rotator;
        private InteractionRaycaster _raycaster;

        /// <summary>
        /// Starts true, so input is accepted as soon as Initialize has supplied the helpers.
        /// </summary>
        private bool _isControlEnabled = true;
        
        public Vector3 CurrentVelocity => _mover.CurrentVelocity;
        public Quaternion CurrentRotation => _rotator.CurrentRotation;
        public Vector3 Position => transform.position; 
        public Transform InspectionAnchor => _inspectionAnchor;
        public Transform BodyTransform => transform;
        public Camera Camera => _camera;

        public void Initialize(DirectionalMover mover, FPSRotator rotator, InteractionRaycaster raycaster)
        {
            _mover = mover;
            _rotator = rotator;
            _raycaster = raycaster;

            // A view assigned in the inspector takes priority; the child search runs only when
            // that slot is empty.
            if (_view == null)
                _view = GetComponentInChildren<CharacterView>();
        }

        public void DisableControl()
        {
            _isControlEnabled = false;
            // SetMoveDirection is blocked once the flag is false, so the mover's direction is
            // cleared here; otherwise the character would keep moving in its last direction.
            _mover.SetMoveDirection(Vector3.zero);
        }
        
        public void EnableControl() => _isControlEnabled = true;
        public void DisableCamera() => _camera.enabled = false;

        public void EnableCamera() => _camera.enabled = true;


        private void Update()
        {
            _mover.Update(Time.deltaTime);
            
            // The view may be absent if neither the inspector nor the child search supplied one.
            _view?.SetVelocity(CurrentVelocity);
        }

        public void SetMoveDirection(Vector3 direction)
        {
            if (!_isControlEnabled)
                return;
            
            _mover.SetMoveDirection(direction);
        }

        public void Rotate(Vector2 lookDelta)
        {
            if (!_isControlEnabled)
                return;
            
            _rotator.Rotate(lookDelta);
        }

        /// <summary>
        /// Not gated by the control flag, so interaction lookups still work while movement and look
        /// are disabled.
        /// </summary>
        public bool TryGetInteractable(out IInteractable interactable) =>
            _raycaster.TryGetInteractable(out interactable);
    }
}
