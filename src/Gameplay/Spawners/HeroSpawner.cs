/*
 * Creates the player hero for a gameplay scene and connects it to input and the gameplay UI. Spawn
 * reads hero and physics settings from ConfigsProviderService and instantiates the Hero prefab
 * through CharactersFactory. It then builds an FPS player controller around the new character,
 * using the input, HUD, popup, day-cycle and interaction services given to the constructor.
 * Finally it enables the controller and registers it with ControllersUpdateService.
 */
using _Project.Develop.Runtime.Gameplay.Characters;
using _Project.Develop.Runtime.Gameplay.Configs;
using _Project.Develop.Runtime.Gameplay.Controllers;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.Utilities.AssetsManagement;
using _Project.Develop.Runtime.Utilities.ConfigsManagement;
using _Project.Develop.Runtime.UI.Gameplay;
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Lifecycle;

namespace _Project.Develop.Runtime.Gameplay.Spawners
{
    public class HeroSpawner
    {
        private readonly CharactersFactory _charactersFactory;
        private readonly ControllersFactory _controllersFactory;
        private readonly ControllersUpdateService _controllersUpdateService;
        private readonly ResourcesAssetsLoader _resourcesAssetsLoader;
        private readonly ConfigsProviderService _configsProviderService;
        private readonly IInputService _inputService;
        private readonly GameplayHudService _hudService;
        private readonly GameplayPopupService _popupService;
        private readonly GameplayDayCycleService _dayCycleService;
        private readonly GameplayInteractionState _interactionState;

        public HeroSpawner(CharactersFactory charactersFactory, ControllersFactory controllersFactory, 
            ControllersUpdateService controllersUpdateService, ResourcesAssetsLoader resourcesAssetsLoader,
            ConfigsProviderService configsProviderService, IInputService inputService,
            GameplayHudService hudService, GameplayPopupService popupService, GameplayDayCycleService dayCycleService,
            GameplayInteractionState interactionState)
        {
            _charactersFactory = charactersFactory;
            _controllersFactory = controllersFactory;
            _controllersUpdateService = controllersUpdateService;
            _resourcesAssetsLoader = resourcesAssetsLoader;
            _configsProviderService = configsProviderService;
            _inputService = inputService;
            _hudService = hudService;
            _popupService = popupService;
            _dayCycleService = dayCycleService;
            _interactionState = interactionState;
        }

        public Character Spawn()
        {
            // Spawn position, move speed, raycast distance, camera sensitivity and pitch limits
            // come from HeroConfig. Gravity and ground stick force come from the shared
            // GameplayPhysicsConfig.
            var heroConfig = _configsProviderService.GetConfig<HeroConfig>();
            var gameplayPhysicsConfig = _configsProviderService.GetConfig<GameplayPhysicsConfig>();

            // The loaded template is only a prefab reference. The scene object is the instance
            // that CreateFPSCharacter returns.
            var characterTemplate = _resourcesAssetsLoader.Load<Character>("Gameplay/Prefabs/Hero");
            
            var characterInstance = _charactersFactory.CreateFPSCharacter(characterTemplate, heroConfig.SpawnPosition,
                gameplayPhysicsConfig.Gravity, gameplayPhysicsConfig.GroundedStickForce, heroConfig.MoveSpeed,
                heroConfig.RaycastDistance, heroConfig.CameraSensitivity, heroConfig.MinPitch, heroConfig.MaxPitch);
            
            // The same character instance fills the first four parameters, so it has to provide
            // every role the controller expects from those parameters.
            var playerController = _controllersFactory.CreateFPSPlayerController(characterInstance, characterInstance,
                characterInstance, characterInstance, _inputService, _hudService, _popupService, _dayCycleService,
                _interactionState);
            
            playerController.Enable();

            // The lambda captures characterInstance and reads IsDestroyed each time it is invoked.
            // The condition therefore becomes true once the character is destroyed later, not at
            // registration time.
            _controllersUpdateService.Add(playerController,
                () => characterInstance.IsDestroyed);

            return characterInstance;
        }
    }
}
