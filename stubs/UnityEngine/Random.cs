// Stand-in for Unity (not Unity's code): UnityEngine.Random, written from the game's callers.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>A value in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            double t = _random.Next(0, (1 << 24) + 1) / (double)(1 << 24);
            return (float)(min + (max - min) * t);
        }

        /// <summary>A value in [min, max), max excluded; min when max is not above it.</summary>
        public static int Range(int min, int max) => max > min ? _random.Next(min, max) : min;
    }
}
