/*
 * Runs NPC dialogue in one of two modes. In focused mode the hero camera is swapped for the NPC's
 * dialogue camera and player control is disabled. Each Interact press then advances a line through
 * HandleInteractPressed until the dialogue ends, and the cameras and control are restored. In
 * unfocused mode one timed HUD line is shown, and Update completes the dialogue once the HUD line
 * is gone. ClearState resets every field after either ending or after Cancel.
 */
using _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Npc;
using _Project.Develop.Runtime.UI.Gameplay;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.Handlers
{
    public class NpcDialogueInteractionHandler : IInteractionHandler, IInteractionInputHandler
    {
        private readonly GameplayHudService _hudService;

        private INpcDialogueSource _dialogueSource;
        private IInteractor _interactor;
        private Camera _heroCamera;
        private Camera _dialogueCamera;
        /// <summary>
        /// Enabled flags saved before the camera swap, so RestoreCamera puts back the previous
        /// state rather than forcing cameras on.
        /// </summary>
        private bool _heroCameraWasEnabled;
        private bool _dialogueCameraWasEnabled;
        private bool _isFocusedDialogue;

        public NpcDialogueInteractionHandler(GameplayHudService hudService)
        {
            _hudService = hudService;
        }

        public bool IsActive { get; private set; }
        public bool ShouldCancelOnTargetLost => false;
        public IInteractable ActiveInteractable { get; private set; }

        public bool CanStart(IInteractable interactable)
        {
            // NPCs with no dialogue lines fall through to other handlers.
            return interactable is INpcDialogueSource npcDialogue && npcDialogue.HasDialogueLines;
        }

        public void Start(IInteractable interactable, IInteractor interactor)
        {
            _dialogueSource = (INpcDialogueSource)interactable;
            _interactor = interactor;
            ActiveInteractable = interactable;
            IsActive = true;
            _isFocusedDialogue = _dialogueSource.ShouldFocusCamera;

            _dialogueSource.BeginDialogue();

            if (_isFocusedDialogue)
            {
                // BeginCameraFocus clears _isFocusedDialogue when either camera is missing, so the
                // inner check falls back to a timed line for that case.
                BeginCameraFocus();

                if (_isFocusedDialogue)
                    _hudService.ShowDialogueLine(_dialogueSource.SpeakerName, _dialogueSource.GetCurrentDialogueLine());
                else
                    _hudService.ShowDialogueLine(
                        _dialogueSource.SpeakerName,
                        _dialogueSource.GetCurrentDialogueLine(),
                        _dialogueSource.DialogueLineLifetime);
            }
            else
            {
                _hudService.ShowDialogueLine(
                    _dialogueSource.SpeakerName,
                    _dialogueSource.GetCurrentDialogueLine(),
                    _dialogueSource.DialogueLineLifetime);
            }
        }

        public void Update(float deltaTime)
        {
            // Focused dialogue does not end on a timer; only Interact presses advance or finish
            // it.
            if (_isFocusedDialogue)
                return;

            if (_hudService.HasDialogueLine)
                return;

            _dialogueSource?.CompleteDialogue();
            ClearState();
        }

        /// <summary>
        /// Returns true when the press was used by the dialogue. It returns false when inactive or
        /// unfocused, which lets the press be handled elsewhere.
        /// </summary>
        public bool HandleInteractPressed()
        {
            if (IsActive == false || _dialogueSource == null)
                return false;

            if (!_isFocusedDialogue)
                return false;

            if (_dialogueSource.TryAdvanceDialogue())
            {
                _hudService.ShowDialogueLine(_dialogueSource.SpeakerName, _dialogueSource.GetCurrentDialogueLine());
                return true;
            }

            // The last line has been shown, so the dialogue is completed. The HUD, the cameras and
            // control are then restored, in that order.
            _dialogueSource.CompleteDialogue();
            _hudService.HideDialogueLine();
            RestoreCamera();
            ClearState();
            return true;
        }

        /// <summary>
        /// Unlike the normal endings, Cancel does not call CompleteDialogue. It only hides the
        /// line, undoes any camera focus and clears state.
        /// </summary>
        public void Cancel()
        {
            _hudService.HideDialogueLine();

            if (_isFocusedDialogue)
                RestoreCamera();

            ClearState();
        }

        private void BeginCameraFocus()
        {
            _heroCamera = _interactor?.Camera;
            _dialogueCamera = _dialogueSource.DialogueCamera;

            if (_heroCamera == null || _dialogueCamera == null)
            {
                _isFocusedDialogue = false;
                return;
            }

            _heroCameraWasEnabled = _heroCamera.enabled;
            _dialogueCameraWasEnabled = _dialogueCamera.enabled;
            // Control is disabled only when both cameras exist, so RestoreCamera's EnableControl
            // matches this call.
            _interactor.DisableControl();
            _heroCamera.enabled = false;
            _dialogueCamera.enabled = true;
        }

        private void RestoreCamera()
        {
            if (_dialogueCamera != null)
                _dialogueCamera.enabled = _dialogueCameraWasEnabled;

            if (_heroCamera != null)
                _heroCamera.enabled = _heroCameraWasEnabled;
            
            _interactor?.EnableControl();
        }

        private void ClearState()
        {
            ActiveInteractable = null;
            IsActive = false;
            _dialogueSource = null;
            _interactor = null;
            _heroCamera = null;
            _dialogueCamera = null;
            _heroCameraWasEnabled = false;
            _dialogueCameraWasEnabled = false;
            _isFocusedDialogue = false;
        }
    }
}
