/*
 * Something the player can act on, with a title to show and an action that receives whoever acts.
 */
namespace _Project.Develop.Runtime.Gameplay.Interactions
{
    public interface IInteractable
    {
        string InteractionTitle { get; }
        void Interact(IInteractor interactor);
    }
}
