// Stand-in for Unity (not Unity's code): UnityEngine.AnimationCurve, written from the game's callers.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Two keys eased with flat tangents (EaseInOut, an S-shaped ease). Outside the key range the curve
    /// holds the end values.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { keys = new[] { new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd) } };

        public float Evaluate(float time)
        {
            Keyframe a = keys[0];
            Keyframe b = keys[1];
            if (time <= a.time)
            {
                return a.value;
            }

            if (time > b.time)
            {
                return b.value;
            }

            float t = (time - a.time) / (b.time - a.time);
            float t2 = t * t;
            float t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (-2f * t3 + 3f * t2) * b.value;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }
}
