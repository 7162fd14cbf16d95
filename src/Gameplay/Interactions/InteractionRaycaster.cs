/*
 * Finds the interactable at the centre of the screen. A ray is cast from the middle of the
 * camera's viewport up to a fixed distance, and the first collider hit is searched for an
 * IInteractable, first on its own object and then up its parents. Debug rays make the cast visible
 * in the scene view.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions
{
    public class InteractionRaycaster
    {
        private readonly Camera _camera;
        private readonly float _distance;

        public InteractionRaycaster(Camera camera, float distance)
        {
            _camera = camera;
            _distance = distance;
        }

        public bool TryGetInteractable(out IInteractable interactable)
        {
            interactable = null;
            if (_camera == null)
            {
                return false;
            }

            // Viewport point (0.5, 0.5) is the exact centre of the camera's view.
            Ray ray = _camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            Debug.DrawRay(ray.origin, ray.direction * _distance, Color.red);

            // Only the nearest hit counts, so an interactable behind any other collider is not
            // found.
            if (!Physics.Raycast(ray, out RaycastHit hit, _distance))
            {
                return false;
            }

            Debug.DrawLine(ray.origin, hit.point, Color.green);

            if (hit.collider.TryGetComponent(out interactable))
            {
                return true;
            }

            interactable = hit.collider.GetComponentInParent<IInteractable>();
            return interactable != null;
        }
    }
}
