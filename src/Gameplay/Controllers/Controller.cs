/*
 * Base for per-frame controllers: Update forwards to the subclass's UpdateLogic only while
 * enabled, and a new controller starts disabled because the flag defaults to false until Enable
 * runs.
 */
namespace _Project.Develop.Runtime.Gameplay.Controllers
{
    public abstract class Controller
    {
        private bool _isEnabled;

        protected abstract void UpdateLogic(float deltaTime);

        public virtual void Enable()
        {
            _isEnabled = true;
        }

        public virtual void Disable()
        {
            _isEnabled = false;
        }

        public void Update(float deltaTime)
        {
            if (_isEnabled == false)
                return;

            UpdateLogic(deltaTime);
        }
    }
}
