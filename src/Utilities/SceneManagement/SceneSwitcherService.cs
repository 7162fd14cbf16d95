/*
 * Drives a scene switch as one coroutine that the caller must run to its end, since the new scene
 * only starts on the last step.
 */
using System;
using System.Collections;
using _Project.Develop.Runtime.Infrastructure;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.Utilities.LoadingScreen;
using UnityEngine;
using Object = UnityEngine.Object;

namespace _Project.Develop.Runtime.Utilities.SceneManagement
{
    public class SceneSwitcherService
    {
        private readonly SceneLoaderService _sceneLoaderService;
        private readonly ILoadingScreen _loadingScreen;
        private readonly DIContainer _projectContainer;

        public SceneSwitcherService(SceneLoaderService sceneLoaderService, ILoadingScreen loadingScreen,
            DIContainer projectContainer)
        {
            _sceneLoaderService = sceneLoaderService;
            _loadingScreen = loadingScreen;
            _projectContainer = projectContainer;
        }

        /// <summary>
        /// Loads the scene behind the loading screen, then sets up its bootstrap in a child container
        /// of the project container and runs it once its Initialize has finished.
        /// </summary>
        public IEnumerator ProcessSwitchTo(string sceneName, IInputSceneArgs sceneArgs = null, string loadingText = null)
        {
            _loadingScreen.Show(loadingText);

            yield return _sceneLoaderService.LoadAsync(sceneName);

            // FindObjectsInactive.Exclude skips a bootstrap on an inactive object, so such a scene
            // counts as having none and throws below.
            SceneBootstrap sceneBootstrap = Object.FindFirstObjectByType<SceneBootstrap>(FindObjectsInactive.Exclude);

            if (sceneBootstrap == null)
                throw new InvalidOperationException($"Scene '{sceneName}' has no {nameof(SceneBootstrap)}.");

            // A new container for each switch; a type it does not register is resolved from the
            // project container.
            var sceneContainer = new DIContainer(_projectContainer);

            sceneBootstrap.ProcessRegistrations(sceneContainer, sceneArgs);
            // Every registration must be made before this call, which builds the NonLazy ones in
            // the order they were registered.
            sceneContainer.Initialize();

            yield return sceneBootstrap.Initialize();

            // Hidden only after the bootstrap's Initialize coroutine ends, so the scene is covered
            // while it is being set up.
            _loadingScreen.Hide();

            sceneBootstrap.Run();
        }
    }
}
