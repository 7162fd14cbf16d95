namespace _Project.Develop.Runtime.Gameplay.Interactions.Handlers
{
    /// <summary>
    /// One way of interacting. A handler that is still active after Start is updated each frame
    /// until it ends itself or is cancelled.
    /// </summary>
    public interface IInteractionHandler
    {
        bool IsActive { get; }
        bool ShouldCancelOnTargetLost { get; }
        IInteractable ActiveInteractable { get; }

        bool CanStart(IInteractable interactable);
        void Start(IInteractable interactable, IInteractor interactor);
        void Update(float deltaTime);
        void Cancel();
    }
}
