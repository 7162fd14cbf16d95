/*
 * Builds the game's input actions in code and groups them into a player map and a UI map. Each map
 * enables, disables and disposes its own actions as a set, and the outer class forwards each of
 * those calls to both maps. One Enable therefore turns on Move, Look, Interact and Cancel
 * together.
 */
using System;
using UnityEngine.InputSystem;

namespace _Project.Develop.Runtime.Gameplay.InputSystem
{
    /// <summary>
    /// The game's input actions, written by hand in the shape Unity's generator gives them: a Player
    /// map (Move on WASD, Look on the mouse delta, Interact on E) and a UI map (Cancel on Escape).
    /// Every action reads its default value until enabled.
    /// </summary>
    public class InputSystemActions : IDisposable
    {
        /// <summary>
        /// The maps are built once here and never replaced, so Player and UI always return the same
        /// actions.
        /// </summary>
        public InputSystemActions()
        {
            Player = new PlayerActions();
            UI = new UIActions();
        }

        public PlayerActions Player { get; }
        public UIActions UI { get; }

        public void Enable()
        {
            Player.Enable();
            UI.Enable();
        }

        public void Disable()
        {
            Player.Disable();
            UI.Disable();
        }

        public void Dispose()
        {
            // The object owns every action it creates, so disposing it disposes all four.
            Player.Dispose();
            UI.Dispose();
        }

        public class PlayerActions
        {
            public PlayerActions()
            {
                // A Value action that combines the four keys into one 2D vector: W alone reads (0,
                // 1), and W with D reads a diagonal.
                Move = new InputAction("Move", InputActionType.Value);
                Move.AddCompositeBinding("2DVector")
                    .With("Up", "<Keyboard>/w")
                    .With("Down", "<Keyboard>/s")
                    .With("Left", "<Keyboard>/a")
                    .With("Right", "<Keyboard>/d");

                // Bound to the mouse delta, the movement since the last update, not to the pointer
                // position.
                Look = new InputAction("Look", InputActionType.Value, "<Mouse>/delta");
                // A Button action, so a press of E triggers it.
                Interact = new InputAction("Interact", InputActionType.Button, "<Keyboard>/e");
            }

            public InputAction Move { get; }
            public InputAction Look { get; }
            public InputAction Interact { get; }

            public void Enable()
            {
                Move.Enable();
                Look.Enable();
                Interact.Enable();
            }

            public void Disable()
            {
                Move.Disable();
                Look.Disable();
                Interact.Disable();
            }

            public void Dispose()
            {
                Move.Dispose();
                Look.Dispose();
                Interact.Dispose();
            }
        }

        public class UIActions
        {
            public UIActions()
            {
                // Escape is the only binding for Cancel.
                Cancel = new InputAction("Cancel", InputActionType.Button, "<Keyboard>/escape");
            }

            public InputAction Cancel { get; }

            public void Enable() => Cancel.Enable();

            public void Disable() => Cancel.Disable();

            public void Dispose() => Cancel.Dispose();
        }
    }
}
