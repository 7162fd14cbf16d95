/*
 * Editor-authored content for one mail message, which DayConfig turns into a computer mail
 * message.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Configs
{
    [CreateAssetMenu(fileName = "MailConfig", menuName = "Gameplay/Configs/MailConfig")]
    public class MailConfig : ScriptableObject
    {
        [field: SerializeField] public string MailTitle { get; private set; }
        [field: SerializeField] public string MailAddress { get; private set; }
        [field: SerializeField, TextArea(5, 10)] public string MailContext { get; private set; }
        /// <summary>
        /// Passed unchanged as the last constructor argument of the computer mail message.
        /// </summary>
        [field: SerializeField] public bool UseReaderPanelWithButton { get; private set; }
    }
}
