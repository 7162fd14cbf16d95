// Stand-in for Unity (not Unity's code): UnityEngine.AudioClip (a placeholder asset: name and length), written from the game's callers.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; set by the asset loader.</summary>
        public float length;
    }
}
