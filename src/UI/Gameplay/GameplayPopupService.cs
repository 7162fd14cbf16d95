/*
 * Shows and hides the in-game popups. Each Show creates the view from the view factory under the
 * popups layer, attaches its presenter, and goes through LockGameplay. Each Close releases the
 * stored view and goes through UnlockGameplay. The menu also sets the interaction state's
 * menu-open flag, before locking on show and before unlocking on close. Switching to the main menu
 * runs as a coroutine on the coroutines performer.
 */
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.UI.Core;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using _Project.Develop.Runtime.Utilities.SceneManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.UI.Gameplay
{
    /// <summary>
    /// Opens the pause menu and the end-day confirmation on the popups layer. While either is
    /// open, gameplay input is locked and the cursor is free.
    /// </summary>
    public class GameplayPopupService
    {
        private readonly ViewFactory _viewFactory;
        private readonly ProjectPresenterFactory _presenterFactory;
        private readonly GameplayUIRoot _uiRoot;
        private readonly ICoroutinesPerformer _coroutinesPerformer;
        private readonly SceneSwitcherService _sceneSwitcherService;
        private readonly GameplayInteractionState _interactionState;

        /// <summary>
        /// Null while the menu is closed; HasGameplayMenu reads this.
        /// </summary>
        private GameplayMenuPopupView _gameplayMenuView;
        private EndDayPopupView _endDayView;

        public GameplayPopupService(
            ViewFactory viewFactory,
            ProjectPresenterFactory presenterFactory,
            GameplayUIRoot uiRoot,
            ICoroutinesPerformer coroutinesPerformer,
            SceneSwitcherService sceneSwitcherService,
            GameplayInteractionState interactionState)
        {
            _viewFactory = viewFactory;
            _presenterFactory = presenterFactory;
            _uiRoot = uiRoot;
            _coroutinesPerformer = coroutinesPerformer;
            _sceneSwitcherService = sceneSwitcherService;
            _interactionState = interactionState;
        }

        public bool HasGameplayMenu => _gameplayMenuView != null;

        public void ShowGameplayMenu()
        {
            _gameplayMenuView = _viewFactory.Create<GameplayMenuPopupView>(ViewIDs.GameplayMenuPopupView, _uiRoot.PopupsLayer);
            _presenterFactory.CreateGameplayMenuPopupPresenter(_gameplayMenuView);
            _interactionState.SetGameplayMenuOpen(true);
            LockGameplay();
        }

        public void CloseGameplayMenu()
        {
            // The field is cleared after release, so HasGameplayMenu turns false.
            _viewFactory.Release(_gameplayMenuView);
            _gameplayMenuView = null;
            _interactionState.SetGameplayMenuOpen(false);
            UnlockGameplay();
        }

        public void ShowEndDayConfirmation(GameplayDayCycleService dayCycleService)
        {
            _endDayView = _viewFactory.Create<EndDayPopupView>(ViewIDs.EndDayPopupView, _uiRoot.PopupsLayer);
            // The day cycle service is passed on to the end-day presenter.
            _presenterFactory.CreateEndDayPopupPresenter(_endDayView, dayCycleService);
            LockGameplay();
        }

        public void CloseEndDayConfirmation()
        {
            _viewFactory.Release(_endDayView);
            _endDayView = null;
            // Either Close unlocks input and locks the cursor again, whether or not the other
            // popup is still open.
            UnlockGameplay();
        }

        public void SwitchToMainMenu()
        {
            // The switch runs as a coroutine over later frames; the menu view is not released
            // here.
            _coroutinesPerformer.StartPerform(_sceneSwitcherService.ProcessSwitchTo("MainMenu"));
        }

        private void LockGameplay()
        {
            _interactionState.LockGameplayInput();
            // Frees and shows the cursor so popup buttons can be clicked.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        private void UnlockGameplay()
        {
            _interactionState.UnlockGameplayInput();
            // Locks the cursor again and hides it.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }
}
