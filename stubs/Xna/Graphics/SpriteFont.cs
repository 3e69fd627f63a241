// Part of the XNA 3.1 stand-in: sprite font with fixed metrics, every character 11 pixels wide and lines 22 high.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteFont
    {
        private const int s_charWidth = 11;

        /// <summary>The placeholder ContentManager loads in place of a missing font.</summary>
        internal SpriteFont() { }

        public int LineSpacing { get { return 22; } }

        /// <summary>Width of the longest line by height of all lines; an empty string measures nothing.</summary>
        public Vector2 MeasureString(string text)
        {
            if (text.Length == 0) return Vector2.Zero;
            string[] lines = text.Replace("\r", "").Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Vector2(longest * s_charWidth, lines.Length * LineSpacing);
        }
    }
}
