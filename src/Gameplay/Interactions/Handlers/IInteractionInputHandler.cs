namespace _Project.Develop.Runtime.Gameplay.Interactions.Handlers
{
    public interface IInteractionInputHandler
    {
        /// <summary>
        /// True when the active handler used the Interact press itself.
        /// </summary>
        bool HandleInteractPressed();
    }
}
