using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class LogoScreen
    {
        public LogoScreen(Texture2D logo, Vector2 centre) { }
        public bool update(GameTime gameTime) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
    }
}
