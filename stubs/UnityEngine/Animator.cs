// Stand-in for Unity (not Unity's code): UnityEngine.Animator (float parameters and the clip a playable output drives), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        [field: NonSerialized] internal ClipPlayableState Playable { get; set; }

        /// <summary>Host: the clip a playing graph's output drives on this animator, else null.</summary>
        public AnimationClip PlayingClip => Playable != null && Playable.Graph.Valid ? Playable.Clip : null;

        /// <summary>Host: that clip's time in seconds.</summary>
        public double PlayingClipTime => Playable != null && Playable.Graph.Valid ? Playable.Time : 0d;

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out float value) ? value : 0f;
    }
}
