/*
 * Resident data assets. Each resident carries dossier fields, two flags and per-day dialogue.
 * GetDisplayName picks the name to show, and TryGetDialogue picks the dialogue entry for a given
 * day number.
 */
using System;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Configs
{
    [CreateAssetMenu(fileName = "ResidentsConfig", menuName = "Gameplay/Configs/ResidentsConfig")]
    public class ResidentsConfig : ScriptableObject
    {
        [field: SerializeField] public ResidentConfig[] Residents { get; private set; }
    }

    [Serializable]
    public class ResidentConfig
    {
        [field: SerializeField] public string ResidentId { get; private set; }
        [field: SerializeField] public string RoomId { get; private set; }
        [field: SerializeField] public string FullName { get; private set; }
        [field: SerializeField] public string FirstName { get; private set; }
        [field: SerializeField] public string Surname { get; private set; }
        [field: SerializeField] public string BirthDate { get; private set; }
        [field: SerializeField] public string Gender { get; private set; }
        [field: SerializeField] public string ApartmentNumber { get; private set; }
        [field: SerializeField] public int Age { get; private set; }
        [field: SerializeField] public string Occupation { get; private set; }
        [field: SerializeField] public string Registration { get; private set; }
        [field: SerializeField] public string Office { get; private set; }
        [field: SerializeField] public string Status { get; private set; }

        [field: SerializeField, TextArea(3, 10)] public string Notes { get; private set; }

        /// <summary>
        /// Defaults to true, so a newly added resident is included unless the box is cleared.
        /// </summary>
        [field: SerializeField] public bool CreateComputerDossier { get; private set; } = true;

        /// <summary>
        /// Also defaults to true.
        /// </summary>
        [field: SerializeField] public bool ShowInReporter { get; private set; } = true;

        [field: SerializeField] public ResidentDialogueDayConfig[] DailyDialogues { get; private set; }

        /// <summary>
        /// FullName wins when it has any non-whitespace text. Otherwise the first name and surname
        /// are joined and trimmed: "Ann" and "Lee" give "Ann Lee", "Ann" with an empty surname
        /// gives "Ann", and both empty give an empty string.
        /// </summary>
        public string GetDisplayName()
        {
            if (!string.IsNullOrWhiteSpace(FullName))
                return FullName;

            return $"{FirstName} {Surname}".Trim();
        }

        /// <summary>
        /// Day numbers start at 1, so zero or a negative day returns false without searching.
        /// Otherwise the first non-null entry whose Day matches is returned, so any duplicate day
        /// numbers after it are ignored.
        /// </summary>
        public bool TryGetDialogue(int day, out ResidentDialogueDayConfig dialogue)
        {
            dialogue = null;

            if (day <= 0 || DailyDialogues == null)
                return false;

            foreach (ResidentDialogueDayConfig item in DailyDialogues)
            {
                if (item == null)
                    continue;

                if (item.Day == day)
                {
                    dialogue = item;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Lines for one resident on one day. RepeatLine is a single string kept separately from the
    /// Lines array.
    /// </summary>
    [Serializable]
    public class ResidentDialogueDayConfig
    {
        [field: SerializeField] public int Day { get; private set; }
        [field: SerializeField, TextArea(2, 5)] public string[] Lines { get; private set; }
        [field: SerializeField, TextArea(2, 5)] public string RepeatLine { get; private set; }
    }
}
