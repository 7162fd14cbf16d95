/*
 * Scene object the player can inspect. It supplies a title, a sequence of descriptions and
 * hold-motion settings to the inspection handlers. Each call to GetInspectionDescription moves
 * along the description list, skipping blank entries. Once the list is used up, it keeps returning
 * the default text. The Description property previews the next entry without moving on. Interact
 * optionally plays a sound through the AudioService that GameplayAudioInitializer injects.
 */
using _Project.Develop.Runtime.Utilities.AudioManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.Inspection
{
    public class InspectableObject : MonoBehaviour, IInspectable, IAudioServiceInitializable
    {
        [SerializeField] private string _title;
        [SerializeField, TextArea] private string[] _descriptions;
        [SerializeField, TextArea] private string _defaultDescription = "Nothing else interesting.";
        [SerializeField] private InspectionMode _inspectionMode;
        [SerializeField] private float _holdMoveDuration = 0.25f;
        [SerializeField] private float _holdRotationSpeed = 0.2f;

        [SerializeField] private bool _playSoundOnInteract;
        [SerializeField] private AudioClip _interactionSound;
        /// <summary>
        /// Index of the next unread description. It only grows, so descriptions are never repeated.
        /// </summary>
        private int _descriptionIndex;
        private AudioService _audioService;

        public string InteractionTitle => _title;
        public string Title => _title;
        public string Description => GetCurrentDescriptionPreview();
        public InspectionMode InspectionMode => _inspectionMode;
        public Transform InspectionTransform => transform;

        public float HoldMoveDuration => _holdMoveDuration;
        public float HoldRotationSpeed => _holdRotationSpeed;
        
        public void Initialize(AudioService audioService)
        {
            _audioService = audioService;
        }
        
        /// <summary>
        /// Consumes entries until a non-blank one is found. Example: for ["A", " ", "B"], calls
        /// return "A", then "B" (skipping the blank), then the default text from then on. A null
        /// array always yields the default.
        /// </summary>
        public string GetInspectionDescription()
        {
            while (_descriptions != null && _descriptionIndex < _descriptions.Length)
            {
                string description = _descriptions[_descriptionIndex];
                _descriptionIndex++;

                if (!string.IsNullOrWhiteSpace(description))
                    return description;
            }

            return _defaultDescription;
        }

        public void Interact(IInteractor interactor)
        {
            if (_playSoundOnInteract == false)
                return;
            
            // If the object was not active when the audio initializer ran, _audioService stays
            // null and the sound is skipped.
            _audioService?.SoundPlay(_interactionSound);
        }

        /// <summary>
        /// Same search as GetInspectionDescription, but it leaves _descriptionIndex unchanged.
        /// </summary>
        private string GetCurrentDescriptionPreview()
        {
            if (_descriptions != null)
            {
                for (int descriptionIndex = _descriptionIndex; descriptionIndex < _descriptions.Length; descriptionIndex++)
                {
                    if (!string.IsNullOrWhiteSpace(_descriptions[descriptionIndex]))
                        return _descriptions[descriptionIndex];
                }
            }

            return _defaultDescription;
        }
    }
}
