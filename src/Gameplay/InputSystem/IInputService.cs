using UnityEngine;

namespace _Project.Develop.Runtime.Gameplay.InputSystem
{
    public interface IInputService
    {
        Vector2 Movement { get; }
        /// <summary>
        /// The look delta of this frame, despite the name.
        /// </summary>
        Vector2 MousePosition { get; }
        bool IsInteractPressed { get; }
        bool IsCancelPressed { get; }
    }
}
