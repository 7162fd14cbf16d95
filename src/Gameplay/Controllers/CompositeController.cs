/*
 * Groups controllers so they are enabled, disabled and updated together, in the order passed to
 * the constructor.
 */
namespace _Project.Develop.Runtime.Gameplay.Controllers
{
    public class CompositeController : Controller
    {
        private readonly Controller[] _controllers;

        public CompositeController(params Controller[] controllers)
        {
            _controllers = controllers;
        }

        public override void Enable()
        {
            base.Enable();

            foreach (Controller controller in _controllers)
                controller.Enable();
        }

        public override void Disable()
        {
            base.Disable();

            foreach (Controller controller in _controllers)
                controller.Disable();
        }

        protected override void UpdateLogic(float deltaTime)
        {
            // Called only while the composite itself is enabled, and each child still skips its
            // update unless its own flag is set.
            foreach (Controller controller in _controllers)
                controller.Update(deltaTime);
        }
    }
}
