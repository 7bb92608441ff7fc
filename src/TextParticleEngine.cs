using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class TextParticleEngine
    {
        public TextParticleEngine(SpriteFont font, SpriteBatch spriteBatch) { }
        public void update(GameTime gameTime) { }
        public void draw(int player) { }
    }
}
