using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// Text drawn in the world that floats up and fades away. Nothing in the game adds any yet.
    /// </summary>
    public class TextParticleEngine
    {
        class TextParticle
        {
            public string text;
            public Vector2 position;
            public Color color;
            public float life;
        }

        SpriteFont font;
        SpriteBatch spriteBatch;
        List<TextParticle> particles = new List<TextParticle>();

        /// <summary>
        /// Milliseconds a particle lives and world pixels it rises per update.
        /// </summary>
        const float lifeTime = 1000, rise = 1;

        public TextParticleEngine(SpriteFont font, SpriteBatch spriteBatch)
        {
            this.font = font;
            this.spriteBatch = spriteBatch;
        }

        public void addText(string text, Vector2 worldPosition, Color color)
        {
            particles.Add(new TextParticle { text = text, position = worldPosition, color = color, life = lifeTime });
        }

        public void update(GameTime gameTime)
        {
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                particles[i].life -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                particles[i].position.Y -= rise;

                if (particles[i].life <= 0)
                {
                    particles.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Uses the stored batch, which the caller has already opened with this player's camera.
        /// </summary>
        public void draw(int player)
        {
            foreach (TextParticle particle in particles)
            {
                spriteBatch.DrawString(font, particle.text, particle.position, particle.color * (particle.life / lifeTime));
            }
        }
    }
}
