/*
 * Wraps the InputSystemActions asset as both the gameplay input source and its
 * enable/disable/dispose lifecycle. Each property reads the current action value at the moment it
 * is accessed.
 */
using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.InputSystem
{
    public class InputActionsService : IInputService, IInputActionsLifecycle
    {
        private readonly InputSystemActions _inputSystem = new();

        public Vector2 Movement => _inputSystem.Player.Move.ReadValue<Vector2>();
        /// <summary>
        /// This reads the Player Look action, not a screen position. HoldInspectionHandler uses it
        /// as a rotation amount.
        /// </summary>
        public Vector2 MousePosition => _inputSystem.Player.Look.ReadValue<Vector2>();
        public bool IsInteractPressed => _inputSystem.Player.Interact.IsPressed();
        public bool IsCancelPressed => _inputSystem.UI.Cancel.IsPressed();

        public void Enable()
        {
            _inputSystem.Enable();
        }

        public void Disable()
        {
            _inputSystem.Disable();
        }

        public void Dispose()
        {
            _inputSystem.Dispose();
        }
    }
}
