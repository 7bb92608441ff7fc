using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// The maker's logo, faded in, held and faded out over black. It is timed, because no input
    /// is read while it shows.
    /// </summary>
    public class LogoScreen
    {
        Texture2D logo;
        Vector2 centre;
        Vector2 origin;
        float time = 0;

        /// <summary>
        /// Milliseconds of each phase: 3 seconds in all.
        /// </summary>
        const float fadeTime = 1000, holdTime = 1000;

        public LogoScreen(Texture2D logo, Vector2 centre)
        {
            this.logo = logo;
            this.centre = centre;
            origin = new Vector2(logo.Width, logo.Height) / 2;
        }

        /// <summary>
        /// Returns true once the logo has faded out.
        /// </summary>
        public bool update(GameTime gameTime)
        {
            time += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            return time >= fadeTime * 2 + holdTime;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Rises to 1 over the fade in, stays there for the hold, and falls back over the fade out.
            float alpha = MathHelper.Clamp(Math.Min(time, fadeTime * 2 + holdTime - time) / fadeTime, 0, 1);

            spriteBatch.Begin();
            spriteBatch.Draw(logo, centre, null, Color.White * alpha, 0, origin, 1, SpriteEffects.None, 0);
            spriteBatch.End();
        }
    }
}
