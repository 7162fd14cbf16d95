/*
 * Tries to find an interactable and hands it back through the out parameter.
 */
namespace _Project.Develop.Runtime.Gameplay.Interactions
{
    public interface IInteractionRaycaster
    {
        bool TryGetInteractable(out IInteractable interactable);
    }
}
