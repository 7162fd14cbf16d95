// Stand-in for Unity (not Unity's code): UnityEngine.Application, written from the game's callers.
namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static int targetFrameRate { set { } }

        /// Host: set by the host before the first frame.
        public static string persistentDataPath { get; set; } = "";

        /// Host: set by the host before the first frame.
        public static string dataPath { get; set; } = "";
    }
}
