// Stand-in for Unity (not Unity's code): UnityEngine.Ray, written from the game's callers.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get; }

        public Vector3 direction => _direction;
    }
}
