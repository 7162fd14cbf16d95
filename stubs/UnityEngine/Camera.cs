// Stand-in for Unity (not Unity's code): UnityEngine.Camera (a perspective pose, nothing is rendered), written from the game's callers.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float depth;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        /// <summary>Takes the other camera's settings and its world pose.</summary>
        public void CopyFrom(Camera other)
        {
            depth = other.depth;
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            transform.SetPositionAndRotation(other.transform.position, other.transform.rotation);
        }

        /// <summary>
        /// The ray from the near plane through a viewport point ((0,0) bottom-left, (1,1) top-right), using the
        /// vertical field of view and the screen's aspect.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
            float tan = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            Vector3 local = new Vector3((position.x * 2f - 1f) * tan * aspect, (position.y * 2f - 1f) * tan, 1f);
            Vector3 direction = transform.rotation * local;
            return new Ray(transform.position + direction * nearClipPlane, direction);
        }
    }
}
