using UnityEngine;
using UnityEngine.Audio;

namespace _Project.Develop.Runtime.Utilities.AudioManagement
{
    /// <summary>
    /// Survives scene loads and owns the one-shot sound source and the mixer handler. The handler
    /// is created in Awake, so calls before it find it null.
    /// </summary>
    public class AudioService : MonoBehaviour
    {
        private const float DefaultMasterVolume = 0.6f;

        [SerializeField] private AudioMixer _audioMixer;
        [SerializeField] private AudioSource _soundsSource;

        private AudioHandler _audioHandler;

        /// <summary> Звук включен? </summary>
        public bool IsSoundOn => _audioHandler.IsSoundOn;

        /// <summary> Музыка включена? </summary>
        public bool IsMusicOn => _audioHandler.IsMusicOn;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);

            // Adds a source when none is assigned, so SoundPlay always has one to play on.
            EnsureAudioSources();
            _audioHandler = new AudioHandler(_audioMixer);
            // 0.6 puts the master channel at about -4.4 dB.
            SetMasterVolume(DefaultMasterVolume);
        }

        /// <summary> Проиграть звук </summary>
        public void SoundPlay(AudioClip audioClip)
        {
            if (audioClip == null)
                return;

            // Put back to 1 here: the pitched overload leaves its pitch on the source, since
            // the source's pitch also applies to a one-shot that is still playing.
            _soundsSource.pitch = 1f;
            _soundsSource.PlayOneShot(audioClip);
        }

        /// <summary> Проиграть звук с рандомной высотой </summary>
        public void SoundPlay(AudioClip audioClip, float minimumPitch, float maximumPitch)
        {
            if (audioClip == null)
                return;

            // With float arguments Random.Range can return either end value.
            _soundsSource.pitch = Random.Range(minimumPitch, maximumPitch);
            _soundsSource.PlayOneShot(audioClip);
        }

        /// <summary> Вклчить звуки </summary>
        public void SoundsOn()
        {
            _audioHandler.OnSound();
        }

        /// <summary> Выключить звуки </summary>
        public void SoundsOff()
        {
            _audioHandler.OffSound();
        }

        /// <summary> Вклчить музыку </summary>
        public void MusicsOn()
        {
            _audioHandler.OnMusic();
        }

        /// <summary> Выключить музыку </summary>
        public void MusicsOff()
        {
            _audioHandler.OffMusic();
        }

        public float MasterVolume => _audioHandler.MasterVolume;
        public float MusicVolume => _audioHandler.MusicVolume;
        public float SoundVolume => _audioHandler.SoundVolume;

        public void SetMasterVolume(float volume)
        {
            _audioHandler.SetMasterVolume(volume);
        }

        public void SetMusicVolume(float volume)
        {
            _audioHandler.SetMusicVolume(volume);
        }

        public void SetSoundVolume(float volume)
        {
            _audioHandler.SetSoundVolume(volume);
        }

        private void EnsureAudioSources()
        {
            if (_soundsSource == null)
                _soundsSource = gameObject.AddComponent<AudioSource>();
        }
    }
}
