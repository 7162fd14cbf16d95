/*
 * Connects the pause menu's buttons to the popup service: Continue closes the menu and Main Menu
 * switches scenes.
 */
namespace _Project.Develop.Runtime.UI.Gameplay
{
    public class GameplayMenuPopupPresenter
    {
        public GameplayMenuPopupPresenter(GameplayMenuPopupView view, GameplayPopupService popupService)
        {
            view.ContinueClicked += popupService.CloseGameplayMenu;
            view.MainMenuClicked += popupService.SwitchToMainMenu;
        }
    }
}
