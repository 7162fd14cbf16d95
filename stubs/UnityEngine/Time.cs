// Stand-in for Unity (not Unity's code): UnityEngine.Time, written from the game's callers.
namespace UnityEngine
{
    /// <summary>Game time, advanced by Host.Step.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        internal static int frameCount;
    }
}
