/*
 * Registers the gameplay scene's services in the DI container, each through a static factory
 * method that resolves its own dependencies. The scene arguments are kept in a static field and
 * read by the factories only when they run, so the day cycle, final-day ending and the day and
 * room initializers all see whatever args the last Process call stored. ViewFactory,
 * ICoroutinesPerformer, SceneSwitcherService, ResourcesAssetsLoader, ConfigsProviderService,
 * AudioService and DayDataProvider are resolved here but not registered, so the container must
 * already provide them.
 */
using _Project.Develop.Runtime.Gameplay.Characters;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.Controllers;
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.Gameplay.Movements;
using _Project.Develop.Runtime.Gameplay.Rooms;
using _Project.Develop.Runtime.Gameplay.Spawners;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.UI;
using _Project.Develop.Runtime.UI.Core;
using _Project.Develop.Runtime.UI.Gameplay;
using _Project.Develop.Runtime.Utilities.AssetsManagement;
using _Project.Develop.Runtime.Utilities.AudioManagement;
using _Project.Develop.Runtime.Utilities.ConfigsManagement;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.SceneManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Infrastructure
{
    public class GameplayContextRegistrations
    {
        /// <summary>
        /// Static, so it outlives a single Process call and is shared by all factories; each call
        /// to Process overwrites it.
        /// </summary>
        private static GameplayInputArgs _args;

        /// <summary>
        /// args defaults to null, and that null is handed unchanged to every service that takes it.
        /// </summary>
        public static void Process(DIContainer container, GameplayInputArgs args = null)
        {
            _args = args;
            
            container.RegisterAsSingle(CreateControllersFactory);
            container.RegisterAsSingle(CreateCharactersFactory);
            container.RegisterAsSingle(CreateControllersUpdateService);
            // One interaction state is shared: the popup service, the final-day ending service and
            // the hero spawner all resolve it, and through the spawner it reaches the controllers.
            container.RegisterAsSingle(CreateGameplayInteractionState);
            container.RegisterAsSingle(CreateDailyReportService);
            container.RegisterAsSingle(CreateGameplayDayCycleService);
            container.RegisterAsSingle(CreateFinalDayEndingService);
            container.RegisterAsSingle(CreateGameplayAudioInitializer);
            container.RegisterAsSingle(CreateHeroSpawner);
            container.RegisterAsSingle(CreateInputActionsService);
            // Both interfaces forward to the InputActionsService registration instead of
            // constructing their own instance, so they resolve to whatever the container returns
            // for that type.
            container.RegisterAsSingle<IInputService>(c => container.Resolve<InputActionsService>());
            container.RegisterAsSingle<IInputActionsLifecycle>(c => container.Resolve<InputActionsService>());
                
            // The UI root and HUD are marked NonLazy, unlike the rest. The HUD, popup service and
            // final-day ending service all resolve GameplayUIRoot, so they work against the same
            // registered root.
            container.RegisterAsSingle(CreateGameplayUIRoot).NonLazy();
            container.RegisterAsSingle(CreateGameplayHudService).NonLazy();
            container.RegisterAsSingle(CreateGameplayPopupService);
            container.RegisterAsSingle(CreateGameplayDayInitializer);
            container.RegisterAsSingle(CreateGameplayRoomsStateInitializer);
        }
        
        private static GameplayRoomsStateInitializer CreateGameplayRoomsStateInitializer(DIContainer container)
        {
            return new GameplayRoomsStateInitializer(
                container.Resolve<DayDataProvider>(),
                _args
            );
        }
        
        private static GameplayDayInitializer CreateGameplayDayInitializer(DIContainer container)
        {
            return new GameplayDayInitializer(
                container.Resolve<ConfigsProviderService>(),
                container.Resolve<DailyReportService>(),
                container.Resolve<DayDataProvider>(),
                _args
            );
        }

        /// <summary>
        /// Loads the prefab from the Resources path and instantiates a copy; Object here means
        /// UnityEngine.Object because of the using directive.
        /// </summary>
        private static GameplayUIRoot CreateGameplayUIRoot(DIContainer container) =>
            Object.Instantiate(
                container.Resolve<ResourcesAssetsLoader>()
                    .Load<GameplayUIRoot>("UI/Gameplay/GameplayUIRoot"));
        
        /// <summary>
        /// A new ProjectPresenterFactory is created for the popup service and given the container
        /// itself.
        /// </summary>
        private static GameplayPopupService CreateGameplayPopupService(DIContainer container) =>
            new(
                container.Resolve<ViewFactory>(),
                new ProjectPresenterFactory(container),
                container.Resolve<GameplayUIRoot>(),
                container.Resolve<ICoroutinesPerformer>(),
                container.Resolve<SceneSwitcherService>(),
                container.Resolve<GameplayInteractionState>()
            );

        private static GameplayHudService CreateGameplayHudService(DIContainer container) =>
            new(container.Resolve<ViewFactory>(), container.Resolve<GameplayUIRoot>(),
                container.Resolve<ICoroutinesPerformer>());

        /// <summary>
        /// HeroSpawner gets the update service plus every dependency of
        /// ControllersFactory.CreateFPSPlayerController except the mover, rotator, raycaster and
        /// interactor.
        /// </summary>
        private static HeroSpawner CreateHeroSpawner(DIContainer container) => new(
            container.Resolve<CharactersFactory>(),
            container.Resolve<ControllersFactory>(),
            container.Resolve<ControllersUpdateService>(),
            container.Resolve<ResourcesAssetsLoader>(),
            container.Resolve<ConfigsProviderService>(),
            container.Resolve<IInputService>(),
            container.Resolve<GameplayHudService>(),
            container.Resolve<GameplayPopupService>(),
            container.Resolve<GameplayDayCycleService>(),
            container.Resolve<GameplayInteractionState>()
        );

        /// <summary>
        /// DailyReportService is resolved here and in CreateGameplayDayInitializer, so both use the
        /// one instance registered as single.
        /// </summary>
        private static GameplayDayCycleService CreateGameplayDayCycleService(DIContainer container) => new(
            container.Resolve<ICoroutinesPerformer>(),
            container.Resolve<SceneSwitcherService>(),
            container.Resolve<DailyReportService>(),
            container.Resolve<DayDataProvider>(),
            _args
        );

        private static FinalDayEndingService CreateFinalDayEndingService(DIContainer container) => new(
            container.Resolve<ICoroutinesPerformer>(),
            container.Resolve<SceneSwitcherService>(),
            container.Resolve<ConfigsProviderService>(),
            container.Resolve<GameplayInteractionState>(),
            container.Resolve<IInputService>(),
            container.Resolve<GameplayUIRoot>(),
            _args
        );

        private static GameplayAudioInitializer CreateGameplayAudioInitializer(DIContainer container) =>
            new(container.Resolve<AudioService>());

        private static DailyReportService CreateDailyReportService(DIContainer container) => new();

        private static InputActionsService CreateInputActionsService(DIContainer container) => new();

        private static ControllersFactory CreateControllersFactory(DIContainer container) => new();
        
        private static CharactersFactory CreateCharactersFactory(DIContainer container) => new();

        private static ControllersUpdateService CreateControllersUpdateService(DIContainer container) => new();

        private static GameplayInteractionState CreateGameplayInteractionState(DIContainer container) => new();
    }
}
