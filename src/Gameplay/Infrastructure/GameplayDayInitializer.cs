/*
 * Pushes day-specific data into scene components at startup. It looks up the day config for the
 * args' day number. It then scans all MonoBehaviours three separate times, inactive ones included,
 * and calls Initialize on those that implement each interface: first with the day config, then
 * with the daily report service, then with the residents config and the day data provider.
 */
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.Utilities.ConfigsManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using System.Linq;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Infrastructure
{
    public class GameplayDayInitializer
    {
        private readonly ConfigsProviderService _configsProviderService;
        private readonly DailyReportService _dailyReportService;
        private readonly DayDataProvider _dayDataProvider; 
        private readonly GameplayInputArgs _args;

        public GameplayDayInitializer(
            ConfigsProviderService configsProviderService,
            DailyReportService dailyReportService,
            DayDataProvider dayDataProvider,
            GameplayInputArgs args
        )
        {
            _configsProviderService = configsProviderService;
            _dailyReportService = dailyReportService;
            _dayDataProvider = dayDataProvider;
            _args = args;
        }
        
        /// <summary>
        /// Needs non-null args, since DayNumber is read straight away.
        /// </summary>
        public void Initialize()
        {
            DayConfig dayConfig = _configsProviderService.GetConfig<TimelineConfig>().GetDay(_args.DayNumber);
            
            // Every matching component gets the day config before any gets the report service, and
            // a component that implements several of the interfaces is called once per pass.
            // FindObjectsSortMode.None gives no set order among components within a pass.
            foreach (IDayConfigInitializable initializable in Object.FindObjectsByType<MonoBehaviour>(FindObjectsInactive.Include, FindObjectsSortMode.None)
                         .OfType<IDayConfigInitializable>().ToArray())
            {
                initializable.Initialize(dayConfig);
            }

            foreach (IDailyReportServiceInitializable initializable in Object.FindObjectsByType<MonoBehaviour>(FindObjectsInactive.Include, FindObjectsSortMode.None)
                         .OfType<IDailyReportServiceInitializable>().ToArray())
            {
                initializable.Initialize(_dailyReportService);
            }
            
            ResidentsConfig residentsConfig = _configsProviderService.GetConfig<ResidentsConfig>();
            foreach (IResidentsConfigInitializable initializable in Object.FindObjectsByType<MonoBehaviour>(FindObjectsInactive.Include, FindObjectsSortMode.None)
                         .OfType<IResidentsConfigInitializable>().ToArray())
            {
                initializable.Initialize(residentsConfig, _dayDataProvider);
            }
        }
    }
}
