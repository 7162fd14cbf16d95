// Stand-in for Unity (not Unity's code): UnityEngine.AudioSource (records what it plays, no sound), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// Play starts the clip (from Awake/OnEnable too when playOnAwake); it plays until Stop, until the
    /// source is disabled, or, when not looping, for the clip's length at its pitch. PlayOneShot only
    /// records. A copy made by Instantiate starts with no record.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] private readonly List<PlayedSound> _played = new List<PlayedSound>();
        [NonSerialized] private bool _playing;
        [NonSerialized] private float _startTime;

        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public bool playOnAwake = true;
        public AudioMixerGroup outputAudioMixerGroup;

        /// <summary>Host: every Play and PlayOneShot, in order.</summary>
        public IReadOnlyList<PlayedSound> Played => _played;

        public bool isPlaying
        {
            get
            {
                if (!_playing || clip == null || !isActiveAndEnabled)
                {
                    return false;
                }

                return loop || Time.time - _startTime < clip.length / Math.Max(Math.Abs(pitch), 0.01f);
            }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }

            _playing = true;
            _startTime = Time.time;
            _played.Add(new PlayedSound(clip, pitch, false));
        }

        public void Stop() => _playing = false;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                _played.Add(new PlayedSound(clip, pitch, true));
            }
        }

        private void OnEnable()
        {
            if (playOnAwake && !_playing)
            {
                Play();
            }
        }

        private void OnDisable() => Stop();
    }

    /// <summary>Host: one recorded playback: the clip, the pitch it was played at, and whether it was a one-shot.</summary>
    public readonly struct PlayedSound
    {
        public PlayedSound(AudioClip clip, float pitch, bool oneShot)
        {
            Clip = clip;
            Pitch = pitch;
            OneShot = oneShot;
        }

        public AudioClip Clip { get; }
        public float Pitch { get; }
        public bool OneShot { get; }
    }
}
