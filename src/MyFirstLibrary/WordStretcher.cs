using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    public class WordStretcher
    {
        public WordStretcher() { }
        public void update(GameTime gameTime) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 topLeft) { throw new NotImplementedException(); }
    }
}
