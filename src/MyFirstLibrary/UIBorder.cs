using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    public static class UIBorder
    {
        /// <summary>
        /// The smallest rectangle holding every text (drawn at its position and scale), grown by
        /// xPad on the left and right and by yPad on the top and bottom.
        /// </summary>
        public static Rectangle getMenuBounds(int xPad, int yPad, Vector2[] positions, string[] texts, SpriteFont font, float scale)
        {
            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;

            for (int i = 0; i < texts.Length; i++)
            {
                Vector2 size = font.MeasureString(texts[i]) * scale;

                left = Math.Min(left, positions[i].X);
                top = Math.Min(top, positions[i].Y);
                right = Math.Max(right, positions[i].X + size.X);
                bottom = Math.Max(bottom, positions[i].Y + size.Y);
            }

            return new Rectangle((int)left - xPad, (int)top - yPad, (int)(right - left) + xPad * 2, (int)(bottom - top) + yPad * 2);
        }

        /// <summary>
        /// A width × height panel filled with fill and framed by borderThickness pixels of
        /// borderColor. Only creates the texture and sets its data, so it may run on a loader thread.
        /// </summary>
        public static Texture2D CreateFilledTexture(GraphicsDevice graphicsDevice, int width, int height, Color fill, int borderThickness, Color borderColor)
        {
            Color[] data = new Color[width * height];

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    bool border = x < borderThickness || y < borderThickness || x >= width - borderThickness || y >= height - borderThickness;
                    data[y * width + x] = border ? borderColor : fill;
                }
            }

            Texture2D texture = new Texture2D(graphicsDevice, width, height);
            texture.SetData(data);
            return texture;
        }
    }
}
