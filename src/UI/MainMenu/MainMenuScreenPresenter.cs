/*
 * Reacts to the view's Play click by switching to the Gameplay scene for the saved day. The day is
 * read from the data provider at click time, so a change made after the presenter was built is
 * still used.
 */
using _Project.Develop.Runtime.Gameplay.Infrastructure;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.SceneManagement;

namespace _Project.Develop.Runtime.UI.MainMenu
{
    /// <summary>
    /// Play opens the saved day the way the day cycle opens the next one.
    /// </summary>
    public class MainMenuScreenPresenter
    {
        private readonly SceneSwitcherService _sceneSwitcherService;
        private readonly ICoroutinesPerformer _coroutinesPerformer;
        private readonly DayDataProvider _dayDataProvider;

        public MainMenuScreenPresenter(
            MainMenuScreenView view,
            SceneSwitcherService sceneSwitcherService,
            ICoroutinesPerformer coroutinesPerformer,
            DayDataProvider dayDataProvider)
        {
            _sceneSwitcherService = sceneSwitcherService;
            _coroutinesPerformer = coroutinesPerformer;
            _dayDataProvider = dayDataProvider;

            // The presenter keeps no reference to the view; this subscription is all that ties
            // them together.
            view.PlayClicked += OnPlayClicked;
        }

        private void OnPlayClicked()
        {
            int day = _dayDataProvider.CurrentDay;
            // The day goes in both as the gameplay input args and as the third argument, formatted
            // "Day 3" for day 3.
            _coroutinesPerformer.StartPerform(_sceneSwitcherService.ProcessSwitchTo(
                "Gameplay",
                new GameplayInputArgs(day),
                $"Day {day}"));
        }
    }
}
