// Stand-in for Unity (not Unity's code): UnityEngine.Rigidbody (flags only, no simulation), written from the game's callers.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }
}
