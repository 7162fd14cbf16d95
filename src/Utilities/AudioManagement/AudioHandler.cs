/*
 * Reads and writes three AudioMixer parameters, for master, music and sounds, which hold levels in
 * decibels. The on/off toggles write the fixed values 0 dB and -80 dB. The normalized getters and
 * setters convert between a 0–1 linear value and decibels. If there is no mixer, reads return
 * defaults and writes do nothing.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace _Project.Develop.Runtime.Utilities.AudioManagement
{
    public class AudioHandler
    {
        /// <summary>
        /// Mixer values are in decibels: -80 dB is the floor and counts as silence, and 0 dB is
        /// full level.
        /// </summary>
        private const float OffVolumeValue = -80f;
        private const float OnVolumeValue = 0f;
        private const float MinimumVolumeValue = -80f;
        private const string MasterKey = "MasterVolume";
        private const string MusicKey = "MusicsVolume";
        private const string SoundKey = "SoundsVolume";

        private readonly AudioMixer _audioMixer;


        /// <summary> аудиомикшер </summary>
        public AudioHandler(AudioMixer audioMixer)
        {
            _audioMixer = audioMixer;
        }

        /// <summary> Включен звук </summary>
        public bool IsSoundOn => IsVolumeOn(SoundKey);
        /// <summary> Включена музыка </summary>
        public bool IsMusicOn => IsVolumeOn(MusicKey);
        public float MasterVolume => GetNormalizedVolume(MasterKey);
        public float MusicVolume => GetNormalizedVolume(MusicKey);
        public float SoundVolume => GetNormalizedVolume(SoundKey);

        public void OnMusic()
        {
            OnVolume(MusicKey);
        }

        public void OffMusic()
        {
            OffVolume(MusicKey);
        }

        public void OnSound()
        {
            OnVolume(SoundKey);
        }

        public void OffSound()
        {
            OffVolume(SoundKey);
        }

        public void SetMasterVolume(float volume)
        {
            SetNormalizedVolume(MasterKey, volume);
        }

        public void SetMusicVolume(float volume)
        {
            SetNormalizedVolume(MusicKey, volume);
        }

        public void SetSoundVolume(float volume)
        {
            SetNormalizedVolume(SoundKey, volume);
        }

        /// <summary>
        /// A channel counts as on only when its parameter reads within 0.01 dB of 0. A level of 0.5
        /// set through the normalized setter (about -6 dB) reads as not on, and so does a parameter
        /// that GetFloat cannot read.
        /// </summary>
        private bool IsVolumeOn(string key)
        {
            if (_audioMixer == null)
                return true;

            return _audioMixer.GetFloat(key, out float value) && Mathf.Abs(value - OnVolumeValue) <= 0.01f;
        }

        private void OnVolume(string key)
        {
            SetVolume(key, OnVolumeValue);
        }

        private void OffVolume(string key)
        {
            SetVolume(key, OffVolumeValue);
        }

        private void SetVolume(string key, float volume)
        {
            if (_audioMixer == null)
                return;

            _audioMixer.SetFloat(key, volume);
        }

        /// <summary>
        /// Converts decibels to linear amplitude: -6.02 dB gives 10^(-0.301) ≈ 0.5, and -80 dB
        /// gives 0.0001. A missing mixer or parameter reports full volume, 1.
        /// </summary>
        private float GetNormalizedVolume(string key)
        {
            if (_audioMixer == null || _audioMixer.GetFloat(key, out float value) == false)
                return 1f;

            return Mathf.Pow(10f, value / 20f);
        }

        private void SetNormalizedVolume(string key, float volume)
        {
            float clampedVolume = Mathf.Clamp01(volume);
            // Inverse of GetNormalizedVolume: 0.5 maps to 20·log10(0.5) ≈ -6.02 dB. Values at or
            // below 0.0001 go straight to -80 dB, which avoids log10(0) and equals
            // 20·log10(0.0001).
            float mixerValue = clampedVolume <= 0.0001f
                ? MinimumVolumeValue
                : Mathf.Log10(clampedVolume) * 20f;

            SetVolume(key, mixerValue);
        }
    }
}
