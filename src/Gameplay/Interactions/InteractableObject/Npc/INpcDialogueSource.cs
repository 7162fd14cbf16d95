using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject.Npc
{
    public interface INpcDialogueSource : IInteractable
    {
        bool HasDialogueLines { get; }
        string SpeakerName { get; }
        float DialogueLineLifetime { get; }
        bool ShouldFocusCamera { get; }
        Camera DialogueCamera { get; }

        void BeginDialogue();
        string GetCurrentDialogueLine();
        /// <summary>
        /// Moves to the next line; false past the last one.
        /// </summary>
        bool TryAdvanceDialogue();
        void CompleteDialogue();
    }
}
