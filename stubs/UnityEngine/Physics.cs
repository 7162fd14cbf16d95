// Stand-in for Unity (not Unity's code): UnityEngine.Physics (raycasts against box colliders), written from the game's callers.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// The nearest enabled BoxCollider of an active scene object within maxDistance. A ray that starts
        /// inside a box does not hit that box.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            RaycastBoxes(ray, maxDistance, null, out hitInfo);

        // Skips the boxes on ignored and its children.
        internal static bool RaycastBoxes(Ray ray, float maxDistance, Transform ignored, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (BoxCollider box in Object.FindObjectsByType<BoxCollider>(FindObjectsInactive.Exclude, FindObjectsSortMode.None))
            {
                if (box == null || !box.enabled || IsUnder(box.transform, ignored))
                {
                    continue;
                }

                if (TryHitBox(box, ray, out float distance) && distance <= best)
                {
                    best = distance;
                    found = true;
                    hitInfo = new RaycastHit { collider = box, distance = distance, point = ray.origin + ray.direction * distance };
                }
            }

            return found;
        }

        private static bool IsUnder(Transform transform, Transform root)
        {
            for (; root != null && transform != null; transform = transform.parent)
            {
                if (transform == root)
                {
                    return true;
                }
            }

            return false;
        }

        // Slab test in the box's own space: its transform's world position and rotation are respected.
        private static bool TryHitBox(BoxCollider box, Ray ray, out float distance)
        {
            distance = 0f;
            Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
            Vector3 origin = inverse * (ray.origin - box.transform.position);
            Vector3 along = inverse * ray.direction;
            Vector3 min = box.center - box.size / 2f;
            Vector3 max = box.center + box.size / 2f;
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                float d = axis == 0 ? along.x : axis == 1 ? along.y : along.z;
                float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                if (MathF.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi)
                    {
                        return false;
                    }

                    continue;
                }

                float t1 = (lo - o) / d;
                float t2 = (hi - o) / d;
                enter = MathF.Max(enter, MathF.Min(t1, t2));
                exit = MathF.Min(exit, MathF.Max(t1, t2));
            }

            // enter < 0 means the ray starts inside (or behind) the box.
            if (enter > exit || enter < 0f)
            {
                return false;
            }

            // t is in units of the world direction, which has length 1.
            distance = enter;
            return true;
        }
    }
}
