/*
 * Picks up a Holdable inspectable and brings it to the interactor's inspection anchor. Start saves
 * the object's parent, world pose and rigidbody flags, makes it kinematic and reparents it to the
 * anchor. Each Update first eases the object to the anchor origin. After that, it rotates the
 * object with look input relative to the camera. Cancel puts back everything Start changed and
 * gives control back to the interactor. All state lives in the handler's fields, so it holds at
 * most one object at a time.
 */
using _Project.Develop.Runtime.Gameplay.Interactions.Inspection;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.UI.Gameplay;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.Handlers
{
    public class HoldInspectionHandler : IInteractionHandler
    {
        private readonly IInputService _inputService;
        private readonly GameplayHudService _hudService;

        private IInteractor _interactor;
        /// <summary>
        /// Non-null exactly while something is held; IsActive and ActiveInteractable are derived
        /// from it.
        /// </summary>
        private IInspectable _heldInspectable;
        private Transform _heldTransform;
        private Transform _heldOriginalParent;
        private Vector3 _heldOriginalPosition;
        private Quaternion _heldOriginalRotation;
        private Rigidbody _heldRigidbody;
        private Vector3 _heldStartLocalPosition;
        private Quaternion _heldStartLocalRotation;
        private float _heldMoveProgress;
        private float _heldMoveDuration;
        private bool _isHeldMoving;
        /// <summary>
        /// Rigidbody flags as they were before pickup, written back by Cancel.
        /// </summary>
        private bool _heldRigidbodyWasKinematic;
        private bool _heldRigidbodyUsedGravity;

        public HoldInspectionHandler(IInputService inputService, GameplayHudService hudService)
        {
            _inputService = inputService;
            _hudService = hudService;
        }

        public bool IsActive => _heldInspectable != null;
        /// <summary>
        /// Holding continues even when the aim leaves the object, because it now sits at the
        /// anchor.
        /// </summary>
        public bool ShouldCancelOnTargetLost => false;
        public IInteractable ActiveInteractable => _heldInspectable;

        public bool CanStart(IInteractable interactable)
        {
            return interactable is IInspectable inspectable && inspectable.InspectionMode == InspectionMode.Holdable;
        }

        public void Start(IInteractable interactable, IInteractor interactor)
        {
            IInspectable inspectable = (IInspectable)interactable;
            // Without a camera, an anchor or a transform the pickup is skipped entirely. Interact
            // is not called and the handler stays inactive.
            if (interactor.Camera == null
                || interactor.InspectionAnchor == null
                || inspectable.InspectionTransform == null)
                return;

            interactable.Interact(interactor);
            _interactor = interactor;
            _heldInspectable = inspectable;
            _heldTransform = inspectable.InspectionTransform;
            _heldOriginalParent = _heldTransform.parent;
            _heldOriginalPosition = _heldTransform.position;
            _heldOriginalRotation = _heldTransform.rotation;
            _heldRigidbody = _heldTransform.GetComponent<Rigidbody>();

            if (_heldRigidbody != null)
            {
                _heldRigidbodyWasKinematic = _heldRigidbody.isKinematic;
                _heldRigidbodyUsedGravity = _heldRigidbody.useGravity;
                // Kinematic with no gravity keeps physics from moving the object while it follows
                // the anchor.
                _heldRigidbody.isKinematic = true;
                _heldRigidbody.useGravity = false;
            }

            // No lifetime is passed here, unlike the timed inspection line. Cancel hides this line
            // explicitly.
            _hudService.ShowDialogueLine(inspectable.Title ?? string.Empty, inspectable.GetInspectionDescription());
            _interactor.DisableControl();
            // worldPositionStays keeps the object where it was in the world. The local pose read
            // next is therefore the start point of the ease toward the anchor.
            _heldTransform.SetParent(_interactor.InspectionAnchor, true);
            _heldStartLocalPosition = _heldTransform.localPosition;
            _heldStartLocalRotation = _heldTransform.localRotation;
            _heldMoveProgress = 0f;
            // The clamp to Epsilon keeps the division in UpdateHeldMove finite. A zero duration
            // snaps the object onto the anchor on the first Update.
            _heldMoveDuration = Mathf.Max(inspectable.HoldMoveDuration, Mathf.Epsilon);
            _isHeldMoving = true;
        }

        public void Update(float deltaTime)
        {
            if (_heldInspectable == null)
                return;

            if (_isHeldMoving)
                UpdateHeldMove(deltaTime);
            else
                RotateHeldInspectable();
        }

        /// <summary>
        /// Works even when nothing is held: each restore step is null-checked. The world pose is
        /// restored after reparenting so the object lands exactly where it was picked up.
        /// </summary>
        public void Cancel()
        {
            _hudService.HideDialogueLine();

            if (_heldTransform != null)
            {
                _heldTransform.SetParent(_heldOriginalParent, true);
                _heldTransform.position = _heldOriginalPosition;
                _heldTransform.rotation = _heldOriginalRotation;
            }

            if (_heldRigidbody != null)
            {
                _heldRigidbody.isKinematic = _heldRigidbodyWasKinematic;
                _heldRigidbody.useGravity = _heldRigidbodyUsedGravity;
            }

            _interactor?.EnableControl();
            _interactor = null;
            _heldInspectable = null;
            _heldTransform = null;
            _heldOriginalParent = null;
            _heldRigidbody = null;
            _isHeldMoving = false;
            _heldMoveProgress = 0f;
        }

        /// <summary>
        /// Eases local position to zero and local rotation to identity. Example: with a duration of
        /// 0.25 and a delta of 0.1, progress is 0.4 and SmoothStep gives 0.352. On the third such
        /// frame progress clamps to 1, the pose snaps exactly and rotation mode begins.
        /// </summary>
        private void UpdateHeldMove(float deltaTime)
        {
            if (_heldTransform == null)
                return;

            _heldMoveProgress += deltaTime;
            float progress = Mathf.Clamp01(_heldMoveProgress / _heldMoveDuration);
            float smoothedProgress = Mathf.SmoothStep(0f, 1f, progress);

            _heldTransform.localPosition = Vector3.Lerp(_heldStartLocalPosition, Vector3.zero, smoothedProgress);
            _heldTransform.localRotation = Quaternion.Slerp(_heldStartLocalRotation, Quaternion.identity, smoothedProgress);

            if (progress < 1f)
                return;

            _heldTransform.localPosition = Vector3.zero;
            _heldTransform.localRotation = Quaternion.identity;
            _isHeldMoving = false;
        }

        private void RotateHeldInspectable()
        {
            if (_heldTransform == null || _interactor?.Camera == null)
                return;

            Vector2 mousePosition = _inputService.MousePosition;
            // Near-zero look input is ignored, so the object rests when the mouse is still.
            if (mousePosition.sqrMagnitude <= Mathf.Epsilon)
                return;

            Transform cameraTransform = _interactor.Camera.transform;
            float rotationSpeed = _heldInspectable.HoldRotationSpeed;
            // Rotates in world space around the camera's axes, so dragging feels the same from any
            // view. Example: x = 10 at speed 0.2 turns the object −2 degrees about camera up.
            _heldTransform.Rotate(cameraTransform.up, -mousePosition.x * rotationSpeed, Space.World);
            _heldTransform.Rotate(cameraTransform.right, mousePosition.y * rotationSpeed, Space.World);
        }
    }
}
