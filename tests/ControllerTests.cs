/*
 * InteractionController and ControllersUpdateService are tested here with hand-made fakes: a
 * raycaster that always returns one target, input with a settable interact flag, handlers that
 * count their starts, and a Controller subclass that counts its updates. The tests show that a
 * held key starts an interaction only once, that only the first accepting handler in array order
 * starts, and that a removal condition takes effect before an update.
 */
using _Project.Develop.Runtime.Gameplay.Controllers;
using _Project.Develop.Runtime.Gameplay.Interactions;
using _Project.Develop.Runtime.Gameplay.Interactions.Handlers;
using _Project.Develop.Runtime.Gameplay.InputSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ControllerTests
    {
        private class Target : IInteractable
        {
            public string InteractionTitle => "target";

            public void Interact(IInteractor interactor)
            {
            }
        }

        private class Raycaster : IInteractionRaycaster
        {
            public IInteractable Hit;

            public bool TryGetInteractable(out IInteractable interactable)
            {
                interactable = Hit;
                return Hit != null;
            }
        }

        private class Input : IInputService
        {
            public bool Interact;

            public Vector2 Movement => Vector2.zero;
            public Vector2 MousePosition => Vector2.zero;
            public bool IsInteractPressed => Interact;
            public bool IsCancelPressed => false;
        }

        private class Handler : IInteractionHandler
        {
            public bool Accepts;
            public int Starts;

            public bool IsActive => false;
            public bool ShouldCancelOnTargetLost => false;
            public IInteractable ActiveInteractable => null;

            public bool CanStart(IInteractable interactable) => Accepts;
            public void Start(IInteractable interactable, IInteractor interactor) => Starts++;

            public void Update(float deltaTime)
            {
            }

            public void Cancel()
            {
            }
        }

        private class Counter : Controller
        {
            public int Updates;

            protected override void UpdateLogic(float deltaTime) => Updates++;
        }

        [Fact]
        public void InteractStartsOnlyTheFirstAcceptingHandlerOncePerPress()
        {
            var refusing = new Handler();
            var first = new Handler { Accepts = true };
            var later = new Handler { Accepts = true };
            var input = new Input();
            var controller = new InteractionController(new Raycaster { Hit = new Target() }, input, null,
                new IInteractionHandler[] { refusing, first, later }, new GameplayInteractionState());
            controller.Enable();

            input.Interact = true;
            // Interact is held for three frames but starts the handler only once, so an
            // interaction starts only when the key goes from up to down.
            for (int frame = 0; frame < 3; frame++)
                controller.Update(0.1f);

            Assert.Equal(1, first.Starts);

            input.Interact = false;
            controller.Update(0.1f);
            input.Interact = true;
            // Releasing for one frame and pressing again starts first a second time. later never
            // runs, even though it also accepts.
            controller.Update(0.1f);

            Assert.Equal(2, first.Starts);
            Assert.Equal(0, later.Starts);
            Assert.Equal(0, refusing.Starts);
        }

        [Fact]
        public void UpdateServiceDropsAControllerOnceItsReasonHoldsBeforeUpdatingIt()
        {
            var service = new ControllersUpdateService();
            var controller = new Counter();
            controller.Enable();
            bool remove = false;
            // The lambda captures remove, so each Update reads its current value.
            service.Add(controller, () => remove);

            service.Update(0.1f);
            remove = true;
            // With remove true, the controller is dropped before it updates, so this frame adds
            // nothing.
            service.Update(0.1f);
            remove = false;
            // Setting remove back to false does not restore the controller, so the single update
            // from the first frame stays the total.
            service.Update(0.1f);

            Assert.Equal(1, controller.Updates);
        }
    }
}
