/*
 * Marks a scene object as interactable, with a configurable title, and also as an end-of-day
 * interactable; its own Interact does nothing.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject
{
    public class BedInteractable : MonoBehaviour, IInteractable, IEndDayInteractable
    {
        [SerializeField] private string _interactionTitle = "Bed";
        
        public string InteractionTitle => _interactionTitle;

        public void Interact(IInteractor interactor)
        {
        }
    }
}
