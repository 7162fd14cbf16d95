// Stand-in for Unity (not Unity's code): Input System InputAction built from binding paths, written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }

    /// <summary>
    /// Bindings: "&lt;Keyboard&gt;/w" (any Key by name), "&lt;Mouse&gt;/delta", "&lt;Mouse&gt;/position",
    /// "&lt;Mouse&gt;/leftButton", and the "2DVector" composite (parts Up, Down, Left, Right, normalized
    /// as the digital default). A path that names no such control reads nothing, as an unmatched
    /// binding does. With several bindings the strongest one wins. A disabled action reads default.
    /// </summary>
    public class InputAction : IDisposable
    {
        private const float PressPoint = 0.5f;

        private readonly List<Func<Vector2>> _bindings = new List<Func<Vector2>>();

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            if (!string.IsNullOrEmpty(binding))
                AddBinding(binding);
        }

        public bool enabled { get; private set; }

        public void AddBinding(string path)
        {
            _bindings.Add(ResolveControl(path));
        }

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            if (!string.Equals(composite, "2DVector", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only the 2DVector composite is supported: " + composite);

            var parts = new Vector2Composite();
            _bindings.Add(parts.Read);
            return new CompositeSyntax(parts);
        }

        public void Enable() => enabled = true;

        public void Disable() => enabled = false;

        public void Dispose() => Disable();

        /// <summary>Vector2 reads the strongest binding's vector; float reads its magnitude (1 or 0 for a button).</summary>
        public T ReadValue<T>() where T : struct
        {
            Vector2 value = Strongest();
            if (typeof(T) == typeof(Vector2))
                return (T)(object)value;

            if (typeof(T) == typeof(float))
                return (T)(object)Magnitude(value);

            throw new InvalidOperationException("Cannot read value of type " + typeof(T).Name);
        }

        public bool IsPressed() => Magnitude(Strongest()) >= PressPoint;

        private Vector2 Strongest()
        {
            Vector2 strongest = Vector2.zero;
            if (!enabled)
                return strongest;

            foreach (Func<Vector2> binding in _bindings)
            {
                Vector2 value = binding();
                if (Magnitude(value) > Magnitude(strongest))
                    strongest = value;
            }

            return strongest;
        }

        private static float Magnitude(Vector2 value) => (float)Math.Sqrt(value.x * value.x + value.y * value.y);

        /// <summary>A button reads as (1, 0) while pressed.</summary>
        private static Func<Vector2> ResolveControl(string path)
        {
            int slash = path.IndexOf('/');
            string device = slash > 0 ? path.Substring(0, slash).Trim('<', '>') : string.Empty;
            string control = slash > 0 ? path.Substring(slash + 1) : path;

            if (device == "Keyboard" && Enum.TryParse(control, true, out Key key) && key != Key.None)
                return () => Keyboard.current[key].isPressed ? new Vector2(1f, 0f) : Vector2.zero;

            if (device == "Mouse")
            {
                switch (control.ToLowerInvariant())
                {
                    case "delta":
                        return () => Mouse.current.delta.ReadValue();
                    case "position":
                        return () => Mouse.current.position.ReadValue();
                    case "leftbutton":
                        return () => Mouse.current.leftButton.isPressed ? new Vector2(1f, 0f) : Vector2.zero;
                }
            }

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
            private readonly Dictionary<string, List<Func<Vector2>>> _parts =
                new Dictionary<string, List<Func<Vector2>>>(StringComparer.OrdinalIgnoreCase);

            public void Add(string part, Func<Vector2> control)
            {
                if (part == null || !(part.Equals("Up", StringComparison.OrdinalIgnoreCase) ||
                                      part.Equals("Down", StringComparison.OrdinalIgnoreCase) ||
                                      part.Equals("Left", StringComparison.OrdinalIgnoreCase) ||
                                      part.Equals("Right", StringComparison.OrdinalIgnoreCase)))
                    throw new ArgumentException("Unknown 2DVector part: " + part);

                if (!_parts.TryGetValue(part, out List<Func<Vector2>> controls))
                {
                    controls = new List<Func<Vector2>>();
                    _parts.Add(part, controls);
                }

                controls.Add(control);
            }

            public Vector2 Read()
            {
                float x = Part("Right") - Part("Left");
                float y = Part("Up") - Part("Down");
                float length = (float)Math.Sqrt(x * x + y * y);
                return length > 1f ? new Vector2(x / length, y / length) : new Vector2(x, y);
            }

            private float Part(string part)
            {
                if (!_parts.TryGetValue(part, out List<Func<Vector2>> controls))
                    return 0f;

                foreach (Func<Vector2> control in controls)
                {
                    if (Magnitude(control()) >= PressPoint)
                        return 1f;
                }

                return 0f;
            }
        }
    }
}
