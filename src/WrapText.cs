/*
 * Breaks text into lines that fit a box by inserting newlines between space-separated words,
 * measured with a SpriteFont. One overload first writes a "source:" heading line.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using System.Text;

namespace New_World_Creation
{
    public static class WrapText
    {
        /// <summary>
        /// Greedy wrap: a word stays on the line only if the line width plus the word is strictly
        /// less than the box width minus inset. With box 200, inset 20 and space 10, words 100 and
        /// 90 wide give width 110, then 110+90 is not below 180, so a new line starts.
        /// </summary>
        public static string wrapText(SpriteFont font, string text, string source, Rectangle textBox, int inset)
        {
            string[] words = text.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;
            float textWidth = textBox.Width - inset;
            float spaceWidth = font.MeasureString(" ").X;
            sb.Append(source + ":\n");
            foreach (string word in words)
            {
                Vector2 size = font.MeasureString(word);
                if (lineWidth + size.X < textWidth)
                {
                    sb.Append(word + " ");
                    lineWidth += size.X + spaceWidth;
                }
                else
                {
                    // An overlong first word still gets a newline first, leaving a blank line.
                    // Every word, including the last, is followed by a space.
                    sb.Append("\n" + word + " ");
                    lineWidth = size.X + spaceWidth;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same wrapping, without the heading line.
        /// </summary>
        public static string wrapText(SpriteFont font, string text, Rectangle textBox, int inset)
        {
            string[] words = text.Split(' ');
            StringBuilder sb = new StringBuilder();
            float lineWidth = 0f;
            float textWidth = textBox.Width - inset;
            float spaceWidth = font.MeasureString(" ").X;
            foreach (string word in words)
            {
                Vector2 size = font.MeasureString(word);
                if (lineWidth + size.X < textWidth)
                {
                    sb.Append(word + " ");
                    lineWidth += size.X + spaceWidth;
                }
                else
                {
                    sb.Append("\n" + word + " ");
                    lineWidth = size.X + spaceWidth;
                }
            }
            return sb.ToString();
        }
    }
}
