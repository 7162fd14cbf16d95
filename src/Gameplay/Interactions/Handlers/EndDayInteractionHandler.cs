/*
 * Starts the end-of-day flow when the player interacts with an IEndDayInteractable. If the day
 * cycle does not yet allow ending, it only shows a timed HUD line. Otherwise it opens the end-day
 * confirmation popup. The handler never stays active, so the interaction system has nothing to
 * update or cancel afterward.
 */
using _Project.Develop.Runtime.Gameplay.Interactions.InteractableObject;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.UI.Gameplay;

namespace _Project.Develop.Runtime.Gameplay.Interactions.Handlers
{
    public class EndDayInteractionHandler : IInteractionHandler
    {
        private const string EmptySpeakerName = "";
        private const string ReportRequiredLine = "Сначала нужно отправить отчет в КЧЗ.";
        private const float ReportRequiredLineLifetime = 3f;

        private readonly GameplayPopupService _popupService;
        private readonly GameplayHudService _hudService;
        private readonly GameplayDayCycleService _dayCycleService;

        public EndDayInteractionHandler(
            GameplayPopupService popupService,
            GameplayHudService hudService,
            GameplayDayCycleService dayCycleService)
        {
            _popupService = popupService;
            _hudService = hudService;
            _dayCycleService = dayCycleService;
        }

        /// <summary>
        /// Start finishes its work at once, so the handler never reports itself active and holds no
        /// interactable.
        /// </summary>
        public bool IsActive => false;
        public bool ShouldCancelOnTargetLost => false;
        public IInteractable ActiveInteractable => null;

        public bool CanStart(IInteractable interactable)
        {
            return interactable is IEndDayInteractable;
        }

        public void Start(IInteractable interactable, IInteractor interactor)
        {
            // Gate: until the day cycle reports CanEndDay, the confirmation popup is never opened.
            // The reminder line is shown for ReportRequiredLineLifetime (3) seconds instead.
            if (_dayCycleService.CanEndDay == false)
            {
                _hudService.ShowDialogueLine(
                    EmptySpeakerName,
                    ReportRequiredLine,
                    ReportRequiredLineLifetime);
                return;
            }

            // The day cycle service is passed along to the popup, which is left to perform the
            // actual end of day.
            _popupService.ShowEndDayConfirmation(_dayCycleService);
        }

        public void Update(float deltaTime)
        {
        }

        public void Cancel()
        {
        }
    }
}
