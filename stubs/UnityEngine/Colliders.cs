// Stand-in for Unity (not Unity's code): Collider, BoxCollider and CharacterController, written from the game's callers.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>A box of the given size around center, in its transform's space; Physics.Raycast hits it.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>
    /// An upright capsule around center. Move moves the transform; a downward move stops on the top of the
    /// box collider below. Sideways moves are not blocked.
    /// </summary>
    public class CharacterController : Collider
    {
        private const float Skin = 0.05f;

        public Vector3 center;
        public float height = 2f;

        /// <summary>True when the last Move went down and ended on a box collider.</summary>
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            if (!enabled)
            {
                return;
            }

            Vector3 position = transform.position + new Vector3(motion.x, 0f, motion.z);
            isGrounded = false;
            if (motion.y < 0f)
            {
                Vector3 feet = position + center - Vector3.up * (height / 2f);
                float fall = -motion.y;
                Ray ray = new Ray(feet + Vector3.up * Skin, Vector3.down);
                if (Physics.RaycastBoxes(ray, fall + Skin, transform, out RaycastHit hit))
                {
                    fall = hit.distance - Skin;
                    isGrounded = true;
                }

                position.y -= fall;
            }
            else
            {
                position.y += motion.y;
            }

            transform.position = position;
        }
    }
}
