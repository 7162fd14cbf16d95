/*
 * Switches a list of lights on and off together on each interaction and plays a turn-on or
 * turn-off sound at a random pitch. The required AudioSource is configured in the editor through
 * Reset and OnValidate, and again in Awake. The on/off state lives in a field rather than being
 * read back from the lights.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject
{
    [RequireComponent(typeof(AudioSource))]
    public class LightInteractable : MonoBehaviour, IInteractable
    {
        [SerializeField] private Light[] _lightInteractable;
        [SerializeField] private string _interactionTitle = "Light";
        [SerializeField] private AudioClip _turnOnSound;
        [SerializeField] private AudioClip _turnOffSound;
        [SerializeField] private Vector2 _soundPitchRange = new Vector2(0.8f, 1.2f);
        [SerializeField] private AudioMixerGroup _outputAudioMixerGroup;

        private AudioSource _audioSource;
        /// <summary>
        /// Starts false whatever state the lights are in, so the first interaction switches every
        /// listed light on.
        /// </summary>
        private bool _isEnabled;

        public string InteractionTitle => _interactionTitle;

        private void Reset()
        {
            SetupAudioSource();
        }

        private void OnValidate()
        {
            SetupAudioSource();
        }

        private void Awake()
        {
            SetupAudioSource();
        }

        public void Interact(IInteractor interactor)
        {
            _isEnabled = !_isEnabled;

            foreach (Light lamp in _lightInteractable)
            {
                lamp.enabled = _isEnabled;
            }

            AudioClip sound = _isEnabled ? _turnOnSound : _turnOffSound;
            PlaySound(sound);
        }

        private void SetupAudioSource()
        {
            if (_audioSource == null)
            {
                // Looks the source up only while the cached reference is empty, then reuses it.
                _audioSource = GetComponent<AudioSource>();
            }

            if (_audioSource == null)
            {
                return;
            }

            _audioSource.playOnAwake = false;
            _audioSource.loop = false;

            // A null mixer group leaves the AudioSource's existing output untouched.
            if (_outputAudioMixerGroup != null)
            {
                _audioSource.outputAudioMixerGroup = _outputAudioMixerGroup;
            }
        }

        private void PlaySound(AudioClip sound)
        {
            if (sound == null || _audioSource == null)
            {
                return;
            }

            // Ordering the two values lets a reversed range such as (1.2, 0.8) still give a valid
            // Random.Range call.
            float minPitch = Mathf.Min(_soundPitchRange.x, _soundPitchRange.y);
            float maxPitch = Mathf.Max(_soundPitchRange.x, _soundPitchRange.y);

            _audioSource.pitch = Random.Range(minPitch, maxPitch);
            _audioSource.PlayOneShot(sound);
        }
    }
}
