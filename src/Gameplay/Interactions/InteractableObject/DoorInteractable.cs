/*
 * Swings a door between a closed and an opened local rotation on each interaction, turning it
 * smoothly and playing an open or close sound. Awake records the starting local rotation as closed
 * and derives the opened one from it. Update then turns the door toward whichever target Interact
 * last chose. The required AudioSource is configured in the editor through Reset and OnValidate,
 * and again in Awake; every sound gets a random pitch.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject
{
    [RequireComponent(typeof(AudioSource))]
    public class DoorInteractable : MonoBehaviour, IInteractable
    {
        [SerializeField] private string _interactionTitle = "Door";
        [SerializeField] private Transform _doorTransform;
        [SerializeField] private float _openAngle = 90f;
        [SerializeField] private float _rotationSpeed = 240f;
        [SerializeField] private AudioClip _openSound;
        [SerializeField] private AudioClip _closeSound;
        [SerializeField] private Vector2 _soundPitchRange = new Vector2(0.8f, 1.2f);
        [SerializeField] private AudioMixerGroup _outputAudioMixerGroup;

        private Quaternion _closedRotation;
        private Quaternion _openedRotation;
        private Quaternion _targetRotation;
        private AudioSource _audioSource;
        /// <summary>
        /// Starts false, so the first interaction opens the door.
        /// </summary>
        private bool _isOpened;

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
            // With no door transform assigned, the component's own transform is the one rotated.
            if (_doorTransform == null)
            {
                _doorTransform = transform;
            }

            _closedRotation = _doorTransform.localRotation;
            // Multiplying on the right applies the yaw about the door's own up axis; with the
            // default 90, the opened pose is the closed pose turned 90 degrees locally.
            _openedRotation = _closedRotation * Quaternion.Euler(0f, _openAngle, 0f);
            _targetRotation = _closedRotation;
            SetupAudioSource();
        }

        private void Update()
        {
            // Turns at most _rotationSpeed * deltaTime degrees per frame, so at the default 240 a
            // 90-degree swing takes about 0.375 s. Toggling mid-swing reverses toward the other
            // target from the current angle, and once at the target the rotation stays unchanged.
            _doorTransform.localRotation = Quaternion.RotateTowards(
                _doorTransform.localRotation,
                _targetRotation,
                _rotationSpeed * Time.deltaTime);
        }

        public void Interact(IInteractor interactor)
        {
            _isOpened = !_isOpened;
            _targetRotation = _isOpened ? _openedRotation : _closedRotation;

            AudioClip sound = _isOpened ? _openSound : _closeSound;
            PlaySound(sound);
        }

        private void SetupAudioSource()
        {
            // Looks the source up only while the cached reference is empty, then reuses it.
            if (_audioSource == null)
            {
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
