/*
 * Picks and steps through a resident's dialogue lines. The two Initialize calls store the day
 * config, the current day and the resident whose id matches, and GetLines uses them to choose
 * lines and a speaker. BeginDialogue takes a copy of that choice, GetCurrentDialogueLine and
 * TryAdvanceDialogue walk it by index, and CompleteDialogue marks the daily lines as played.
 * BeginDialogue should follow Initialize; before it only the dialogue config can supply lines.
 */
using System;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Npc
{
    /// <summary>
    /// A resident who talks. Lines come from the resident's entry for the current day (its repeat
    /// line once those have been played), else from the day config's entry for the resident id,
    /// else from the dialogue config. A dialogue camera, when set, makes the dialogue focused.
    /// </summary>
    public class NpcInteractable : MonoBehaviour, INpcDialogueSource, IDayConfigInitializable, IResidentsConfigInitializable
    {
        [SerializeField] private string _interactionTitle = "Жилец";
        [SerializeField] private string _residentId;
        [SerializeField] private NpcDialogueConfig _dialogueConfig;
        [SerializeField] private Camera _dialogueCamera;
        [SerializeField] private float _dialogueLineLifetime = 3f;

        private DayConfig _dayConfig;
        private ResidentConfig _resident;
        private int _currentDay;
        /// <summary>
        /// Set only by CompleteDialogue, and read only in the resident-day branch of GetLines.
        /// </summary>
        private bool _hasPlayedDailyLines;
        /// <summary>
        /// Starts empty so GetCurrentDialogueLine before any BeginDialogue returns an empty string.
        /// </summary>
        private string[] _lines = Array.Empty<string>();
        private int _lineIndex;

        public string InteractionTitle => _interactionTitle;
        /// <summary>
        /// Runs GetLines afresh on each read, so it reflects the current state and not the lines
        /// BeginDialogue took.
        /// </summary>
        public bool HasDialogueLines => GetLines(out _).Length > 0;
        public bool ShouldFocusCamera => _dialogueCamera != null;
        public Camera DialogueCamera => _dialogueCamera;
        public float DialogueLineLifetime => _dialogueLineLifetime;
        public string SpeakerName { get; private set; } = string.Empty;

        public void Initialize(DayConfig config)
        {
            _dayConfig = config;
        }

        public void Initialize(ResidentsConfig config, DayDataProvider dayDataProvider)
        {
            _currentDay = dayDataProvider.CurrentDay;
            // Cleared first, so a config without this id leaves no resident from an earlier call
            // and the fallbacks apply.
            _resident = null;

            if (config?.Residents == null)
                return;

            foreach (ResidentConfig resident in config.Residents)
            {
                // The first matching entry wins; later duplicates of the id are ignored.
                if (resident != null && resident.ResidentId == _residentId)
                {
                    _resident = resident;
                    return;
                }
            }
        }

        /// <summary>
        /// The dialogue handler does the talking; a direct interaction does nothing.
        /// </summary>
        public void Interact(IInteractor interactor)
        {
        }

        /// <summary>
        /// Takes the lines as they are now and starts at the first; they stay fixed until the next
        /// BeginDialogue.
        /// </summary>
        public void BeginDialogue()
        {
            _lines = GetLines(out string speakerName);
            SpeakerName = speakerName;
            _lineIndex = 0;
        }

        public string GetCurrentDialogueLine()
        {
            // With no lines, index 0 is not below length 0, so this gives an empty string.
            return _lineIndex < _lines.Length ? _lines[_lineIndex] : string.Empty;
        }

        public bool TryAdvanceDialogue()
        {
            // It never steps past the last line: with 3 lines at index 2, 3 < 3 fails, so it
            // returns false and the index stays 2.
            if (_lineIndex + 1 < _lines.Length)
            {
                _lineIndex++;
                return true;
            }

            return false;
        }

        public void CompleteDialogue()
        {
            _hasPlayedDailyLines = true;
        }

        private string[] GetLines(out string speakerName)
        {
            if (_resident != null
                && _resident.TryGetDialogue(_currentDay, out ResidentDialogueDayConfig daily)
                && HasAny(daily.Lines))
            {
                speakerName = _resident.GetDisplayName();

                // The repeat line replaces the daily lines only after CompleteDialogue and only
                // when it is non-empty; otherwise the daily lines play again.
                return _hasPlayedDailyLines && string.IsNullOrEmpty(daily.RepeatLine) == false
                    ? new[] { daily.RepeatLine }
                    : daily.Lines;
            }

            if (_dayConfig != null
                && _dayConfig.TryGetResidentDialogue(_residentId, out ResidentDayDialogueConfig dayDialogue)
                && HasAny(dayDialogue.Lines))
            {
                // A null speaker name becomes empty, which hides the speaker label on the HUD.
                speakerName = dayDialogue.SpeakerName ?? string.Empty;
                return dayDialogue.Lines;
            }

            if (_dialogueConfig != null && HasAny(_dialogueConfig.Lines))
            {
                speakerName = _dialogueConfig.SpeakerName ?? string.Empty;
                return _dialogueConfig.Lines;
            }

            speakerName = string.Empty;
            return Array.Empty<string>();
        }

        private static bool HasAny(string[] lines)
        {
            return lines != null && lines.Length > 0;
        }
    }
}
