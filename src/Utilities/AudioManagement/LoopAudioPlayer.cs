/*
 * Sets up the required AudioSource to loop one clip, optionally routes it to a mixer group, and
 * starts it in Start when _playOnAwake is set.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace _Project.Develop.Runtime.Utilities.AudioManagement
{
    [RequireComponent(typeof(AudioSource))]
    public class LoopAudioPlayer : MonoBehaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private AudioMixerGroup _outputAudioMixerGroup;
        [SerializeField] private bool _playOnAwake = true;

        private AudioSource _audioSource;

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
            _audioSource.clip = _clip;
            _audioSource.loop = true;

            // Without a group, the source keeps whatever output it already had.
            if (_outputAudioMixerGroup != null)
                _audioSource.outputAudioMixerGroup = _outputAudioMixerGroup;
        }

        private void Start()
        {
            if (_playOnAwake)
                Play();
        }

        public void Play()
        {
            if (_clip == null)
                return;

            // Returning early while playing keeps repeated Play calls from restarting the loop
            // from its beginning.
            if (_audioSource.isPlaying)
                return;

            _audioSource.Play();
        }

        public void Stop()
        {
            _audioSource.Stop();
        }
    }
}
