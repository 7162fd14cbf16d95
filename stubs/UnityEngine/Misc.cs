// Stand-in for Unity (not Unity's code): the attributes, Cursor, Debug, QualitySettings, Screen, enums and MissingReferenceException, written from the game's callers.
using System;

namespace UnityEngine
{
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute()
        {
        }

        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>A marker only: each asset node lists the required components itself.</summary>
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public enum Space
    {
        World
    }

    public enum FindObjectsInactive
    {
        Exclude,
        Include
    }

    public enum FindObjectsSortMode
    {
        None
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// The value is dropped in this stub, unlike Unity, which uses the vertical sync count to
        /// pace frames.
        /// </summary>
        public static int vSyncCount { set { } }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    /// <summary>To standard error; errors are also kept in Host.Errors.</summary>
    public static class Debug
    {
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
            Host.AddError(message?.ToString());
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
