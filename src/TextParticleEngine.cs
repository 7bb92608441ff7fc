using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// Text drawn in the world with the game's batch. Nothing in the game produces text particles,
    /// so update and draw have nothing to move or show.
    /// </summary>
    public class TextParticleEngine
    {
        SpriteFont font;
        SpriteBatch spriteBatch;

        public TextParticleEngine(SpriteFont font, SpriteBatch spriteBatch)
        {
            this.font = font;
            this.spriteBatch = spriteBatch;
        }

        public void update(GameTime gameTime)
        {
        }

        /// <summary>
        /// Would use the stored batch, which the caller has already opened with this player's
        /// camera.
        /// </summary>
        public void draw(int player)
        {
        }
    }
}
