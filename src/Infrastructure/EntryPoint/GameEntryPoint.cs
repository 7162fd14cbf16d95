/*
 * Starts the application. Awake applies frame settings, builds the project DIContainer, registers
 * services through ProjectContextRegistrations, initializes the container, and then runs
 * Initialize as a coroutine on the resolved ICoroutinesPerformer. That coroutine shows the loading
 * screen, loads configs, loads or creates player and day data, and finally switches to the
 * MainMenu scene.
 */
using System.Collections;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.Utilities.ConfigsManagement;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.LoadingScreen;
using _Project.Develop.Runtime.Utilities.SceneManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.Infrastructure.EntryPoint
{
    public class GameEntryPoint : MonoBehaviour
    {
        private void Awake()
        {
            SetupAppSettings();

            var container = new DIContainer();

            ProjectContextRegistrations.Process(container);

            container.Initialize();

            ICoroutinesPerformer coroutinesPerformer = container.Resolve<ICoroutinesPerformer>();
            coroutinesPerformer.StartPerform(Initialize(container));
        }

        private void SetupAppSettings()
        {
            // With vSync turned off, Unity honours targetFrameRate, which caps the game at 60
            // frames per second.
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 60;
        }

        private IEnumerator Initialize(DIContainer container)
        {
            var loadingScreen = container.Resolve<ILoadingScreen>();
            var sceneSwitcherService = container.Resolve<SceneSwitcherService>();
            var playerDataProvider = container.Resolve<PlayerDataProvider>();
            var dayDataProvider = container.Resolve<DayDataProvider>();

            loadingScreen.Show();

            // Configs are loaded before either data provider is used. PlayerDataProvider is
            // constructed with ConfigsProviderService.
            yield return container.Resolve<ConfigsProviderService>().LoadAsync();

            bool isPlayerDataSaveExists = false;

            // The flag keeps its false value unless the callback has run by the time the coroutine
            // resumes after this yield.
            yield return playerDataProvider.ExistsAsync(result =>
            {
                isPlayerDataSaveExists = result;
            });

            if (isPlayerDataSaveExists)
            {
                yield return playerDataProvider.LoadAsync();
            }
            else
            {
                // When no save exists, player data is reset instead of loaded. Day data falls back
                // the same way to StartNewGame below.
                playerDataProvider.Reset();
            }

            bool isDayDataSaveExists = false;

            yield return dayDataProvider.ExistsAsync(result =>
            {
                isDayDataSaveExists = result;
            });

            if (isDayDataSaveExists)
            {
                yield return dayDataProvider.LoadAsync();
            }
            else
            {
                dayDataProvider.StartNewGame();
            }

            // The loading screen stays up for one more second after loading finishes.
            yield return new WaitForSeconds(1f);
            loadingScreen.Hide();

            yield return sceneSwitcherService.ProcessSwitchTo("MainMenu", null, null);
        }
    }
}
