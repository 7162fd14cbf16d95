// Stand-in for Unity (not Unity's code): Input System InputAction built from binding paths, written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Builds an action from one binding path or a 2DVector composite of parts and reads the bound
    /// control again at each read, giving a Vector2 only while the action is enabled.
    /// </summary>
    public enum InputActionType
    {
        Value,
        Button
    }

    /// <summary>
    /// One binding: "&lt;Keyboard&gt;/w" (any Key by name), "&lt;Mouse&gt;/delta", or the "2DVector"
    /// composite (parts Up, Down, Left, Right, normalized as the digital default). A path that names no
    /// such control reads nothing, as an unmatched binding does. A disabled action reads default.
    /// </summary>
    public class InputAction
    {
        /// <summary>
        /// The press point is fixed in this stub, whereas Unity takes it from the input settings,
        /// where it is 0.5 by default.
        /// </summary>
        private const float PressPoint = 0.5f;

        private Func<Vector2> _binding;

        /// <summary>
        /// The name and type are ignored in this stub, while Unity keeps both on the action.
        /// </summary>
        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            if (!string.IsNullOrEmpty(binding))
                _binding = ResolveControl(binding);
        }

        public bool enabled { get; private set; }

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            if (!string.Equals(composite, "2DVector", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only the 2DVector composite is supported: " + composite);

            var parts = new Vector2Composite();
            _binding = parts.Read;
            return new CompositeSyntax(parts);
        }

        public void Enable() => enabled = true;

        public void Disable() => enabled = false;

        public void Dispose() => Disable();

        /// <summary>Vector2 reads the binding's vector; no other type can be read.</summary>
        public T ReadValue<T>() where T : struct
        {
            Vector2 value = Read();
            if (typeof(T) == typeof(Vector2))
                return (T)(object)value;

            throw new InvalidOperationException("Cannot read value of type " + typeof(T).Name);
        }

        public bool IsPressed() => Magnitude(Read()) >= PressPoint;

        private Vector2 Read() => enabled && _binding != null ? _binding() : Vector2.zero;

        private static float Magnitude(Vector2 value) => (float)Math.Sqrt(value.x * value.x + value.y * value.y);

        /// <summary>A key reads as (1, 0) while pressed.</summary>
        private static Func<Vector2> ResolveControl(string path)
        {
            int slash = path.IndexOf('/');
            string device = slash > 0 ? path.Substring(0, slash).Trim('<', '>') : string.Empty;
            string control = slash > 0 ? path.Substring(slash + 1) : path;

            if (device == "Keyboard" && Enum.TryParse(control, true, out Key key))
                return () => Keyboard.current[key].isPressed ? new Vector2(1f, 0f) : Vector2.zero;

            if (device == "Mouse" && string.Equals(control, "delta", StringComparison.OrdinalIgnoreCase))
                return () => Mouse.current.delta.ReadValue();

            return () => Vector2.zero;
        }

        public readonly struct CompositeSyntax
        {
            private readonly Vector2Composite _composite;

            internal CompositeSyntax(Vector2Composite composite)
            {
                _composite = composite;
            }

            public CompositeSyntax With(string name, string binding)
            {
                _composite.Add(name, ResolveControl(binding));
                return this;
            }
        }

        internal class Vector2Composite
        {
            private readonly Dictionary<string, Func<Vector2>> _parts =
                new Dictionary<string, Func<Vector2>>(StringComparer.OrdinalIgnoreCase);

            public void Add(string part, Func<Vector2> control)
            {
                if (part == null || !(part.Equals("Up", StringComparison.OrdinalIgnoreCase) ||
                                      part.Equals("Down", StringComparison.OrdinalIgnoreCase) ||
                                      part.Equals("Left", StringComparison.OrdinalIgnoreCase) ||
                                      part.Equals("Right", StringComparison.OrdinalIgnoreCase)))
                    throw new ArgumentException("Unknown 2DVector part: " + part);

                _parts[part] = control;
            }

            public Vector2 Read()
            {
                float x = Part("Right") - Part("Left");
                float y = Part("Up") - Part("Down");
                float length = (float)Math.Sqrt(x * x + y * y);
                return length > 1f ? new Vector2(x / length, y / length) : new Vector2(x, y);
            }

            private float Part(string part) =>
                _parts.TryGetValue(part, out Func<Vector2> control) && Magnitude(control()) >= PressPoint ? 1f : 0f;
        }
    }
}
