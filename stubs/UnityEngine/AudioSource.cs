// Stand-in for Unity (not Unity's code): UnityEngine.AudioSource (records what it plays, no sound), written from the game's callers.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// Play starts the clip; it plays until Stop or until the source is disabled (the game reads
    /// isPlaying of looping sources only). PlayOneShot only records. A copy made by Instantiate starts
    /// with no record.
    /// </summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] private readonly List<PlayedSound> _played = new List<PlayedSound>();
        [NonSerialized] private bool _playing;

        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public bool playOnAwake;
        public AudioMixerGroup outputAudioMixerGroup;

        /// <summary>Host: every Play and PlayOneShot, in order.</summary>
        public IReadOnlyList<PlayedSound> Played => _played;

        public bool isPlaying => _playing && clip != null && isActiveAndEnabled;

        public void Play()
        {
            if (clip == null)
            {
                return;
            }

            _playing = true;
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
