/*
 * Registers the project-wide services in the root DIContainer, each as a single instance built by
 * a factory method. Each factory receives the container and resolves what it needs from it, so
 * SceneSwitcherService can depend on SceneLoaderService and ILoadingScreen registered elsewhere in
 * the list. Some services are instantiated from prefabs loaded through ResourcesAssetsLoader, and
 * the rest are plain objects. GameEntryPoint calls Process before container.Initialize and before
 * any Resolve.
 */
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.UI.Core;
using _Project.Develop.Runtime.Utilities.AssetsManagement;
using _Project.Develop.Runtime.Utilities.AudioManagement;
using _Project.Develop.Runtime.Utilities.ConfigsManagement;
using _Project.Develop.Runtime.Utilities.CoroutinesManagement;
using _Project.Develop.Runtime.Utilities.DataManagement;
using _Project.Develop.Runtime.Utilities.DataManagement.DataProviders;
using _Project.Develop.Runtime.Utilities.DataManagement.DataRepository;
using _Project.Develop.Runtime.Utilities.DataManagement.KeysStorage;
using _Project.Develop.Runtime.Utilities.DataManagment.Serializers;
using _Project.Develop.Runtime.Utilities.LoadingScreen;
using _Project.Develop.Runtime.Utilities.SceneManagement;
using UnityEngine;
using JsonSerializer = _Project.Develop.Runtime.Utilities.DataManagment.Serializers.JsonSerializer;

namespace _Project.Develop.Runtime.Infrastructure.EntryPoint
{
    public class ProjectContextRegistrations
    {
        public static void Process(DIContainer container)
        {
            // Giving an interface type argument makes the instance resolvable as
            // ICoroutinesPerformer, ILoadingScreen or ISaveLoadService. The other registrations
            // are resolved by the concrete return type inferred from their factory.
            container.RegisterAsSingle<ICoroutinesPerformer>(CreateCoroutinesPerformer);
            container.RegisterAsSingle<ILoadingScreen>(CreateLoadingScreen);
            container.RegisterAsSingle(CreateSceneLoaderService);
            container.RegisterAsSingle(CreateSceneSwitcherService);
            container.RegisterAsSingle(CreateResourcesAssetsLoader);
            container.RegisterAsSingle(CreateConfigProviderService);
            container.RegisterAsSingle(CreateAudioService);
            container.RegisterAsSingle<ISaveLoadService>(CreateSaveLoadService);
            container.RegisterAsSingle(CreatePlayerDataProvider);
            container.RegisterAsSingle(CreateDayDataProvider);
            container.RegisterAsSingle(CreateViewFactory);
        }

        private static ViewFactory CreateViewFactory(DIContainer container)
        {
            return new ViewFactory(container.Resolve<ResourcesAssetsLoader>());
        }
        
        private static PlayerDataProvider CreatePlayerDataProvider(DIContainer container)
        {
            // The player data provider depends on configs as well as on saving, and GameEntryPoint
            // loads configs before it uses this provider.
            return new PlayerDataProvider(container.Resolve<ISaveLoadService>(), container.Resolve<ConfigsProviderService>());
        }

        private static DayDataProvider CreateDayDataProvider(DIContainer container)
        {
            // Both data providers receive the same single ISaveLoadService instance.
            return new DayDataProvider(container.Resolve<ISaveLoadService>());
        }

        private static SaveLoadService CreateSaveLoadService(DIContainer container)
        {
            // SaveLoadService combines this JSON serializer, a MapDataKeysStorage and a local file
            // repository.
            var serializer = new JsonSerializer();
            IDataKeysStorage keysStorage = new MapDataKeysStorage();

            // In the editor, saves go to Application.dataPath, the project's Assets folder. In
            // builds they go to Application.persistentDataPath, the per-user writable folder.
            string saveLoadPath = Application.isEditor ? Application.dataPath : Application.persistentDataPath;

            IDataRepository infoRepository =
                new LocalFileDataRepository(saveLoadPath, "json");

            return new SaveLoadService(serializer, keysStorage, infoRepository);
        }

        private static ConfigsProviderService CreateConfigProviderService(DIContainer container)
        {
            var resourcesConfigLoader = new ResourcesConfigLoader(container.Resolve<ResourcesAssetsLoader>());

            // ConfigsProviderService gets a single loader here, the resources config loader
            // wrapped in an array.
            return new ConfigsProviderService(new IConfigsLoader[]
            {
                resourcesConfigLoader
            });
        }

        private static SceneLoaderService CreateSceneLoaderService(DIContainer container)
        {
            return new SceneLoaderService();
        }

        private static ResourcesAssetsLoader CreateResourcesAssetsLoader(DIContainer container)
        {
            return new ResourcesAssetsLoader();
        }

        private static AudioService CreateAudioService(DIContainer container)
        {
            AudioService prefab = container
                .Resolve<ResourcesAssetsLoader>()
                .Load<AudioService>("Utilities/AudioService");

            // If the loader returns null for the AudioService prefab, a new GameObject with an
            // AudioService component is created instead.
            if (prefab != null)
                return Object.Instantiate(prefab);

            return new GameObject(nameof(AudioService)).AddComponent<AudioService>();
        }

        private static CoroutinesPerformer CreateCoroutinesPerformer(DIContainer container)
        {
            // Unlike AudioService, the coroutine performer and the loading screen have no
            // fallback. Object.Instantiate throws if the prefab at these paths is not found.
            return Object.Instantiate(container
                .Resolve<ResourcesAssetsLoader>()
                .Load<CoroutinesPerformer>("Utilities/CoroutinesPerformer"));
        }

        private static StandartLoadingScreen CreateLoadingScreen(DIContainer container)
        {
            return Object.Instantiate(container
                .Resolve<ResourcesAssetsLoader>()
                .Load<StandartLoadingScreen>("Utilities/StandartLoadingScreen"));
        }

        private static SceneSwitcherService CreateSceneSwitcherService(DIContainer container)
        {
            // The switcher receives the project container itself, along with the scene loader and
            // the loading screen.
            return new SceneSwitcherService(
                container.Resolve<SceneLoaderService>(),
                container.Resolve<ILoadingScreen>(),
                container);
        }
    }
}
