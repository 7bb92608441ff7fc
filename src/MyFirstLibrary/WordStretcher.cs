using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    /// <summary>
    /// Draws the highlighted word of a menu growing and shrinking about its centre.
    /// </summary>
    public class WordStretcher
    {
        Color color = Color.White;
        float time = 0;
        float scale = 1;

        /// <summary>
        /// The word swings between 1 and 1 + 2 * stretch of its size, once per period (seconds).
        /// </summary>
        const float stretch = .05f, period = 1f;

        public WordStretcher()
        {
        }

        public void update(GameTime gameTime)
        {
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            scale = 1 + stretch + stretch * (float)Math.Sin(time * MathHelper.TwoPi / period);
        }

        /// <summary>
        /// topLeft is where the unstretched word would sit. The caller's batch must be open.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, SpriteFont font, string text, Vector2 topLeft)
        {
            // Scaling about the centre keeps the word centred where it would have been drawn.
            Vector2 origin = font.MeasureString(text) / 2;
            spriteBatch.DrawString(font, text, topLeft + origin, color, 0, origin, scale, SpriteEffects.None, 0);
        }
    }
}
