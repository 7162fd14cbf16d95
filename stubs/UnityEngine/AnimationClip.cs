// Stand-in for Unity (not Unity's code): UnityEngine.AnimationClip (a placeholder asset: name and length), written from the game's callers.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>Seconds; set by the asset loader.</summary>
        public float length;
    }
}
