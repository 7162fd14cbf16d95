/*
 * Editor-authored dialogue asset with an id, a speaker name and its lines of text.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Configs
{
    [CreateAssetMenu(fileName = "NpcDialogueConfig", menuName = "Gameplay/Configs/NpcDialogueConfig")]
    public class NpcDialogueConfig : ScriptableObject
    {
        [field: SerializeField] public string DialogueId { get; private set; }
        [field: SerializeField] public string SpeakerName { get; private set; }
        [field: SerializeField, TextArea(2, 5)] public string[] Lines { get; private set; }
    }
}
