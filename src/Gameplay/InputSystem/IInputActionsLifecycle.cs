/*
 * Turns a set of input actions on and off with one pair of calls.
 */
namespace _Project.Develop.Runtime.Gameplay.InputSystem
{
    public interface IInputActionsLifecycle
    {
        void Enable();
        void Disable();
    }
}
