// Stand-in for Unity (not Unity's code): Input System devices (Keyboard, Mouse), their controls and the per-frame state, written from the game's callers.
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem.Controls
{
    /// <summary>Reads the state latched at the start of the frame from what the host set.</summary>
    public class ButtonControl
    {
        private bool _hostPressed;
        private bool _pressed;
        private bool _pressedLastFrame;

        public bool isPressed => _pressed;
        public bool wasPressedThisFrame => _pressed && !_pressedLastFrame;

        internal void Set(bool pressed) => _hostPressed = pressed;

        internal void BeginFrame()
        {
            _pressedLastFrame = _pressed;
            _pressed = _hostPressed;
        }
    }

    public class Vector2Control
    {
        internal Vector2 value;

        public Vector2 ReadValue() => value;
    }
}

namespace UnityEngine.InputSystem
{
    public enum Key
    {
        A,
        D,
        E,
        S,
        W,
        Escape
    }

    public class Keyboard
    {
        private readonly Dictionary<Key, ButtonControl> _keys = new Dictionary<Key, ButtonControl>();

        public static Keyboard current { get; } = new Keyboard();

        public ButtonControl this[Key key]
        {
            get
            {
                if (!_keys.TryGetValue(key, out ButtonControl control))
                {
                    control = new ButtonControl();
                    _keys.Add(key, control);
                }

                return control;
            }
        }

        /// <summary>Host: holds the key down or releases it from the next frame on.</summary>
        public void SetKey(Key key, bool pressed) => this[key].Set(pressed);

        internal void BeginFrame()
        {
            foreach (ButtonControl control in _keys.Values)
                control.BeginFrame();
        }

    }

    public class Mouse
    {
        private Vector2 _hostPosition;
        private Vector2 _hostDelta;

        public static Mouse current { get; } = new Mouse();

        public Vector2Control position { get; } = new Vector2Control();
        public Vector2Control delta { get; } = new Vector2Control();
        public ButtonControl leftButton { get; } = new ButtonControl();

        /// <summary>
        /// Host: the state for the next frame. Position and button hold until set again; the delta
        /// (pixels) is that one frame's movement and reads zero in later frames.
        /// </summary>
        public void SetState(Vector2 position, Vector2 delta, bool leftPressed)
        {
            _hostPosition = position;
            _hostDelta = delta;
            leftButton.Set(leftPressed);
        }

        internal void BeginFrame()
        {
            position.value = _hostPosition;
            delta.value = _hostDelta;
            _hostDelta = Vector2.zero;
            leftButton.BeginFrame();
        }
    }
}
