/*
 * Ends the current gameplay day once the daily report has been submitted. It marks the reported
 * room as selected, advances the stored current day by one, waits for the save to finish, then
 * reloads the Gameplay scene for the new day. EndDay refuses to start twice or before a report
 * exists, and the work runs as a coroutine through the coroutine performer.
 */
using _Project.Develop.Runtime.Gameplay.Infrastructure;
using _Project.Develop.Runtime.Gameplay.Rooms;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.SceneManagement;

namespace _Project.Develop.Runtime.Gameplay.Lifecycle
{
    public class GameplayDayCycleService
    {
        private readonly ICoroutinesPerformer _coroutinesPerformer;
        private readonly SceneSwitcherService _sceneSwitcherService;
        private readonly DailyReportService _dailyReportService;
        private readonly DayDataProvider _dayDataProvider;
        private readonly GameplayInputArgs _args;

        /// <summary>
        /// Set when an end-of-day run starts and never cleared here, so EndDay works at most once
        /// per instance.
        /// </summary>
        private bool _isEndingDay;

        public GameplayDayCycleService(
            ICoroutinesPerformer coroutinesPerformer,
            SceneSwitcherService sceneSwitcherService,
            DailyReportService dailyReportService,
            DayDataProvider dayDataProvider,
            GameplayInputArgs args)
        {
            _coroutinesPerformer = coroutinesPerformer;
            _sceneSwitcherService = sceneSwitcherService;
            _dailyReportService = dailyReportService;
            _dayDataProvider = dayDataProvider;
            _args = args;
        }

        public int CurrentDayNumber => _args.DayNumber;
        public int NextDayNumber => CurrentDayNumber + 1;
        public bool IsEndingDay => _isEndingDay;
        public bool CanEndDay => _dailyReportService.IsReportSubmitted;

        public void EndDay()
        {
            // Quietly ignores the call if a run is already in progress or no report has been
            // submitted.
            if (_isEndingDay || !CanEndDay)
            {
                return;
            }

            _isEndingDay = true;
            _coroutinesPerformer.StartPerform(ProcessEndDay());
        }

        private System.Collections.IEnumerator ProcessEndDay()
        {
            // Both the room state and the day number change before SaveAsync, so a single save
            // stores both.
            _dayDataProvider.SetRoomState(_dailyReportService.RoomId, RoomVisualState.Selected);
            _dayDataProvider.SetCurrentDay(NextDayNumber);
            yield return _dayDataProvider.SaveAsync();

            // The scene args and label read the day back from the provider rather than using
            // NextDayNumber; if it now holds 4, the Gameplay scene loads with day 4 and the label
            // "Day 4".
            yield return _sceneSwitcherService.ProcessSwitchTo(
                "Gameplay",
                new GameplayInputArgs(_dayDataProvider.CurrentDay),
                $"Day {_dayDataProvider.CurrentDay}");
        }
    }
}
