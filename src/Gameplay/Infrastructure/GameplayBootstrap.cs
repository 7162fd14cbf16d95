/*
 * Scene bootstrap for gameplay. ProcessRegistrations must run first: it checks the scene
 * arguments, keeps the container and registers the gameplay context. Initialize then resolves and
 * starts the gameplay services in a fixed order, enables input, locks the cursor and spawns the
 * hero. From then on, Unity's per-frame Update drives the controllers.
 */
using System;
using System.Collections;
using _Project.Develop.Runtime.Gameplay.Controllers;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.Gameplay.Rooms;
using _Project.Develop.Runtime.Gameplay.Spawners;
using _Project.Develop.Runtime.Infrastructure;
using _Project.Develop.Runtime.Infrastructure.DI;
using _Project.Develop.Runtime.Utilities.SceneManagement;
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.Infrastructure
{
    public class GameplayBootstrap : SceneBootstrap
    {
        private DIContainer _container;
        private GameplayInputArgs _inputArgs;
        private ControllersUpdateService _controllersUpdateService;

        public override void ProcessRegistrations(DIContainer container, IInputSceneArgs sceneArgs = null)
        {
            _container = container;

            // Any argument other than GameplayInputArgs fails fast with an ArgumentException,
            // including the default null.
            if (sceneArgs is not GameplayInputArgs inputArgs)
                throw new ArgumentException($"{nameof(sceneArgs)} is not match with {typeof(GameplayInputArgs)} type");

            _inputArgs = inputArgs;

            GameplayContextRegistrations.Process(_container, _inputArgs);
        }

        public override IEnumerator Initialize()
        {
            // Audio initialization runs before HeroSpawner.Spawn, so the scene search reaches only
            // objects already active at that point. Input is enabled before the hero exists.
            _container.Resolve<GameplayRoomsStateInitializer>().Initialize();
            _container.Resolve<GameplayDayInitializer>().Initialize();
            _container.Resolve<GameplayAudioInitializer>().Initialize();
            _container.Resolve<FinalDayEndingService>().Initialize();
            _container.Resolve<IInputActionsLifecycle>().Enable();
            _controllersUpdateService = _container.Resolve<ControllersUpdateService>();
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            _container.Resolve<HeroSpawner>().Spawn();

            // All initialization happens synchronously, so the coroutine completes on its first
            // step.
            yield break;
        }

        public override void Run()
        {
        }

        private void Update()
        {
            // Stays a no-op until Initialize has resolved the service, so frames that run before
            // initialization tick nothing.
            _controllersUpdateService?.Update(Time.deltaTime);
        }
    }
}
