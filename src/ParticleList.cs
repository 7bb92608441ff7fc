using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class ParticleList
    {
        public ParticleList() { }
        public void addParticle(int type, Vector2 velocity, float scale, Vector2 position) { throw new NotImplementedException(); }
        public void addParticle(Color tint, int type, Vector2 velocity, float scale, Vector2 position) { throw new NotImplementedException(); }
        public void update(GameTime gameTime, World world) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch, int player) { throw new NotImplementedException(); }
    }

    public class Particle
    {
        public static void loadContent(ContentManager Content) { }
    }
}
