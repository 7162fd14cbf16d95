using _Project.Develop.Runtime.Gameplay.Lifecycle;

namespace _Project.Develop.Runtime.UI.Gameplay
{
    public class EndDayPopupPresenter
    {
        public EndDayPopupPresenter(EndDayPopupView view, GameplayDayCycleService dayCycleService, GameplayPopupService popupService)
        {
            // Confirm leaves the popup up: the day cycle switches the scene, which removes it.
            view.ConfirmClicked += dayCycleService.EndDay;
            view.CancelClicked += popupService.CloseEndDayConfirmation;
        }
    }
}
