// Stand-in for Unity (not Unity's code): UnityEngine.RaycastHit, written from the game's callers.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }
}
