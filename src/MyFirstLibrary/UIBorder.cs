using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    public static class UIBorder
    {
        public static Rectangle getMenuBounds(int xPad, int yPad, Vector2[] positions, string[] texts, SpriteFont font, float scale) { throw new NotImplementedException(); }
        public static Texture2D CreateFilledTexture(GraphicsDevice graphicsDevice, int width, int height, Color fill, int borderThickness, Color borderColor) { throw new NotImplementedException(); }
    }
}
