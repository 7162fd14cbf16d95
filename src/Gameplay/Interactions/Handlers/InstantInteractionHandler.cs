/*
 * Fallback handler that accepts any non-null interactable and just calls its Interact. It never
 * becomes active, so Update and Cancel have nothing to do.
 */
namespace _Project.Develop.Runtime.Gameplay.Interactions.Handlers
{
    public class InstantInteractionHandler : IInteractionHandler
    {
        public bool IsActive => false;
        public bool ShouldCancelOnTargetLost => false;
        public IInteractable ActiveInteractable => null;

        public bool CanStart(IInteractable interactable)
        {
            return interactable != null;
        }

        public void Start(IInteractable interactable, IInteractor interactor)
        {
            interactable.Interact(interactor);
        }

        public void Update(float deltaTime)
        {
        }

        public void Cancel()
        {
        }
    }
}
