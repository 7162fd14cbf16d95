// Stand-in for Unity (not Unity's code): TextMesh Pro's TMP_Text, TextMeshProUGUI and their enums, written from the game's callers.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1
    }

    public enum TextAlignmentOptions
    {
        Left,
        Center
    }

    public enum TextOverflowModes
    {
        Ellipsis
    }

    /// <summary>Text state only: nothing is laid out or drawn.</summary>
    public abstract class TMP_Text : Graphic
    {
        public string text = string.Empty;
        public float fontSize = 36f;
        public FontStyles fontStyle;
        public TextAlignmentOptions alignment;
        public TextOverflowModes overflowMode;

        public float alpha
        {
            get => color.a;
            set => color.a = value;
        }

        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false)
        {
        }

        /// <summary>
        /// Plain estimate: a character is half the font size wide, a line 1.2 font sizes high, and
        /// each '\n'-separated paragraph wraps at the given width. Height is not limited.
        /// </summary>
        public Vector2 GetPreferredValues(string text, float width, float height)
        {
            if (string.IsNullOrEmpty(text))
                return Vector2.zero;

            float charWidth = 0.5f * fontSize;
            float charsPerLine = charWidth > 0f ? Math.Max(1f, (float)Math.Floor(width / charWidth)) : float.PositiveInfinity;
            int lines = 0;
            int longest = 0;
            foreach (string paragraph in text.Split('\n'))
            {
                longest = Math.Max(longest, paragraph.Length);
                lines += Math.Max(1, (int)Math.Ceiling(paragraph.Length / charsPerLine));
            }

            return new Vector2(Math.Min(width, longest * charWidth), lines * 1.2f * fontSize);
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
