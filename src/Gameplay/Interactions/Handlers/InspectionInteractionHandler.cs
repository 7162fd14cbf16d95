/*
 * Handles DescriptionOnly inspectables. It calls Interact, shows the title and the next
 * description as a 2-second HUD line, and stays active until the HUD no longer reports any
 * dialogue line.
 */
using _Project.Develop.Runtime.Gameplay.Interactions.Inspection;
using _Project.Develop.Runtime.UI.Gameplay;

namespace _Project.Develop.Runtime.Gameplay.Interactions.Handlers
{
    public class InspectionInteractionHandler : IInteractionHandler
    {
        private const float DialogueLineLifetime = 2f;

        private readonly GameplayHudService _hudService;

        public InspectionInteractionHandler(GameplayHudService hudService)
        {
            _hudService = hudService;
        }

        public bool IsActive { get; private set; }
        public bool ShouldCancelOnTargetLost => false;
        public IInteractable ActiveInteractable { get; private set; }

        public bool CanStart(IInteractable interactable)
        {
            return interactable is IInspectable inspectable
                && inspectable.InspectionMode == InspectionMode.DescriptionOnly;
        }

        public void Start(IInteractable interactable, IInteractor interactor)
        {
            IInspectable inspectable = (IInspectable)interactable;
            ActiveInteractable = interactable;
            IsActive = true;

            interactable.Interact(interactor);

            _hudService.ShowDialogueLine(
                inspectable.Title ?? string.Empty,
                inspectable.GetInspectionDescription(),
                DialogueLineLifetime);
        }

        /// <summary>
        /// The handler ends itself once the HUD line has expired. It checks for any dialogue line,
        /// not specifically the one it showed.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (_hudService.HasDialogueLine)
                return;

            ActiveInteractable = null;
            IsActive = false;
        }

        /// <summary>
        /// Hides the line at once rather than waiting for its lifetime.
        /// </summary>
        public void Cancel()
        {
            _hudService.HideDialogueLine();
            ActiveInteractable = null;
            IsActive = false;
        }
    }
}
