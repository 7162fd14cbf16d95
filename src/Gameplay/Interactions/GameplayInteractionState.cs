/*
 * Holds three independent flags for gameplay code to read and set: whether gameplay input is
 * locked, whether an interaction is active, and whether the gameplay menu is open. Each setter
 * just overwrites its flag, with no counting or checks.
 */
namespace _Project.Develop.Runtime.Gameplay.Interactions
{
    public class GameplayInteractionState
    {
        public bool IsGameplayInputLocked { get; private set; }
        public bool IsInteractionActive { get; private set; }
        public bool IsGameplayMenuOpen { get; private set; }

        public void LockGameplayInput()
        {
            IsGameplayInputLocked = true;
        }

        public void UnlockGameplayInput()
        {
            IsGameplayInputLocked = false;
        }

        public void SetInteractionActive(bool isActive)
        {
            IsInteractionActive = isActive;
        }

        public void SetGameplayMenuOpen(bool isOpen)
        {
            IsGameplayMenuOpen = isOpen;
        }
    }
}
