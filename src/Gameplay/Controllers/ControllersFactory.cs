/*
 * Builds the player's controllers from shared services and bundles them into one composite. Every
 * controller it creates receives the same GameplayInteractionState passed in, so movement, look,
 * menu and interaction logic all read and change one shared lock state. The interaction controller
 * gets a fixed, ordered list of handlers built here.
 */
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Interactions.Handlers;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using _Project.Develop.Runtime.Gameplay.Lifecycle;
using _Project.Develop.Runtime.Gameplay.Movements;
using _Project.Develop.Runtime.UI.Gameplay;

namespace _Project.Develop.Runtime.Gameplay.Controllers
{
    public class ControllersFactory
    {
        public FPSMovementController CreateFPSMovementController(IDirectionalMover mover, IInputService inputService, GameplayInteractionState interactionState)
        {
            return new FPSMovementController(mover, inputService, interactionState);
        }

        public FPSRotateController CreateFPSRotateController(IFPSRotator rotator, IInputService inputService,
            GameplayInteractionState interactionState)
        {
            return new FPSRotateController(rotator, inputService, interactionState);
        }

        public InteractionController CreateInteractionController(IInteractionRaycaster raycaster, IInputService inputService, IInteractor interactor, GameplayHudService hudService, GameplayPopupService popupService, GameplayDayCycleService dayCycleService, GameplayInteractionState interactionState)
        {
            // Order is priority: InteractionController starts the first handler whose CanStart
            // accepts the target and tries no others, so HoldInspectionHandler is checked first
            // and InstantInteractionHandler is reached only when none of the four before it
            // accepts the target.
            IInteractionHandler[] handlers =
            {
                new HoldInspectionHandler(inputService, hudService),
                new InspectionInteractionHandler(hudService),
                new NpcDialogueInteractionHandler(hudService),
                new EndDayInteractionHandler(popupService, hudService, dayCycleService),
                new InstantInteractionHandler(),
            };

            return new InteractionController(raycaster, inputService, interactor, handlers, interactionState);
        }
        
        public GameplayMenuController CreateGameplayMenuController(IInputService inputService, GameplayInteractionState interactionState, GameplayPopupService popupService)
        {
            return new GameplayMenuController(inputService, interactionState, popupService);
        }
        
        public CompositeController CreateFPSPlayerController(IDirectionalMover mover, IFPSRotator rotator, IInteractionRaycaster interactionRaycaster, IInteractor interactor, IInputService inputService, GameplayHudService hudService,
            GameplayPopupService popupService, GameplayDayCycleService dayCycleService, GameplayInteractionState interactionState)
        {
            // Children update in this order each frame. The menu controller runs before the
            // interaction controller, so on a frame with a cancel press the menu reads the
            // interaction state as it stood before the interaction controller reacts to that
            // press.
            return new CompositeController(CreateFPSMovementController(mover, inputService, interactionState),
                CreateFPSRotateController(rotator, inputService, interactionState), 
                CreateGameplayMenuController(inputService, interactionState, popupService),
                CreateInteractionController(interactionRaycaster, inputService, interactor, hudService, popupService, dayCycleService, interactionState));
        }
    }
}
