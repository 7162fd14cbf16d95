/*
 * A per-day content asset: it converts its mail assets into computer mail messages and looks up
 * resident dialogue for that day by resident id.
 */
using _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Computer;
using System.Collections.Generic;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Configs
{
    [CreateAssetMenu(fileName = "DayConfig", menuName = "Gameplay/Configs/DayConfig")]
    public class DayConfig : ScriptableObject
    {
        [field: SerializeField] public int Day { get; private set; }
        [field: SerializeField] public bool IsFinalDay { get; private set; }
        [field: SerializeField] public MailConfig[] MailMessages { get; private set; }
        [field: SerializeField] public ResidentDayDialogueConfig[] ResidentDialogues { get; private set; }

        /// <summary>
        /// Builds a new list on every call. A null array gives an empty list, and null entries are
        /// skipped, so the list can be shorter than MailMessages.
        /// </summary>
        public List<ComputerMailMessage> GetMailMessages()
        {
            List<ComputerMailMessage> mails = new();

            if (MailMessages == null)
                return mails;

            foreach (MailConfig mailConfig in MailMessages)
            {
                if (mailConfig == null)
                    continue;

                // The arguments are passed as address, title, body text and reader-panel flag, in
                // that order.
                mails.Add(new ComputerMailMessage(
                    mailConfig.MailAddress,
                    mailConfig.MailTitle,
                    mailConfig.MailContext,
                    mailConfig.UseReaderPanelWithButton));
            }

            return mails;
        }

        /// <summary>
        /// Returns the first entry whose ResidentId matches exactly, so duplicate ids after it are
        /// never reached. A null or empty id, or no array, returns false with dialogue set to null.
        /// </summary>
        public bool TryGetResidentDialogue(string residentId, out ResidentDayDialogueConfig dialogue)
        {
            dialogue = null;

            if (string.IsNullOrEmpty(residentId) || ResidentDialogues == null)
                return false;

            foreach (ResidentDayDialogueConfig item in ResidentDialogues)
            {
                if (item == null)
                    continue;

                if (item.ResidentId == residentId)
                {
                    dialogue = item;
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// One resident's speaker name and lines for the day that owns this entry.
    /// </summary>
    [System.Serializable]
    public class ResidentDayDialogueConfig
    {
        [field: SerializeField] public string ResidentId { get; private set; }
        [field: SerializeField] public string SpeakerName { get; private set; }
        [field: SerializeField, TextArea(2, 5)] public string[] Lines { get; private set; }
    }
}
