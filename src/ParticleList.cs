using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// A fixed pool of particles in world coordinates. Adding never allocates: when the pool is full
    /// the oldest slot in ring order is reused.
    /// </summary>
    public class ParticleList
    {
        const int maxParticles = 512;

        Particle[] particles = new Particle[maxParticles];

        // The next slot to fill; it wraps, so the oldest particle is replaced first.
        int nextParticle = 0;

        public ParticleList()
        {
            for (int n = 0; n < particles.Length; n++)
            {
                particles[n] = new Particle();
            }
        }

        /// <summary>
        /// Adds a particle of type ID.*Particle (0-17) tinted with that type's own colour. velocity
        /// is in pixels per frame, scale is the sprite scale and position is the world centre.
        /// </summary>
        public void addParticle(int type, Vector2 velocity, float scale, Vector2 position)
        {
            addParticle(Particle.typeColor(type), type, velocity, scale, position);
        }

        /// <summary>
        /// As the other overload, but with the given tint instead of the type's colour.
        /// </summary>
        public void addParticle(Color tint, int type, Vector2 velocity, float scale, Vector2 position)
        {
            // noParticle is never shown.
            if (type == ID.noParticle)
            {
                return;
            }

            particles[nextParticle].start(tint, type, velocity, scale, position);
            nextParticle = (nextParticle + 1) % particles.Length;
        }

        public void update(GameTime gameTime, World world)
        {
            for (int n = 0; n < particles.Length; n++)
            {
                if (particles[n].active)
                {
                    particles[n].update(world);
                }
            }
        }

        /// <summary>
        /// The caller has the batch open with player's camera transform, so particles are drawn
        /// at world positions. Only those inside that camera's area are drawn.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, int player)
        {
            Rectangle cameraArea = Game1.cameraArray[player].getCameraArea;
            // Widened by one frame so particles half outside the edge are still drawn.
            cameraArea.Inflate(Particle.frameSize, Particle.frameSize);

            for (int n = 0; n < particles.Length; n++)
            {
                if (particles[n].active && cameraArea.Contains((int)particles[n].position.X, (int)particles[n].position.Y))
                {
                    particles[n].draw(spriteBatch);
                }
            }
        }
    }

    /// <summary>
    /// One pooled particle. The sheet holds one square frame per type, indexed by the type code.
    /// </summary>
    public class Particle
    {
        static Texture2D texture;

        public const int frameSize = 16;

        // Pixels per frame added to falling particles' downward speed each frame.
        const float gravity = 0.35f;

        // Magic dust keeps this share of its speed each frame, so it rises quickly then hangs.
        const float dustDrag = 0.9f;

        // Lifetimes in frames.
        const int debrisLife = 45;
        const int waterLife = 30;
        const int bubbleLife = 300;
        const int dustLife = 30;

        public bool active = false;
        public Vector2 position;
        int type;
        Vector2 velocity;
        float scale;
        Color tint;
        int life;
        int maxLife;

        public static void loadContent(ContentManager Content)
        {
            texture = Content.Load<Texture2D>("Particles/particles");
        }

        /// <summary>
        /// The placeholder sheet is flat, so each type gets its colour here.
        /// </summary>
        public static Color typeColor(int type)
        {
            switch (type)
            {
                case ID.earthParticle: return new Color(120, 80, 45);
                case ID.wildGrassParticle: return new Color(70, 150, 50);
                case ID.waterParticle: return new Color(90, 150, 230);
                case ID.set1WoodParticle: return new Color(175, 130, 80);
                case ID.medievalBrickParticle: return new Color(150, 145, 135);
                case ID.contemporaryBrickParticle: return new Color(170, 70, 50);
                case ID.futuristicBrickParticle: return new Color(140, 155, 175);
                case ID.medievalWindowParticle: return new Color(190, 215, 200);
                case ID.contemporaryWindowParticle: return new Color(200, 230, 245);
                case ID.futuristicWindowParticle: return new Color(170, 240, 255);
                case ID.set1RoofParticle: return new Color(165, 60, 45);
                case ID.set2RoofParticle: return new Color(80, 85, 95);
                case ID.set3RoofParticle: return new Color(50, 110, 110);
                case ID.wireParticle: return new Color(200, 120, 50);
                case ID.set2WoodParticle: return new Color(110, 75, 45);
                case ID.airBubbleParticle: return new Color(220, 240, 255);
                default: return Color.White;
            }
        }

        public void start(Color tint, int type, Vector2 velocity, float scale, Vector2 position)
        {
            this.tint = tint;
            this.type = type;
            this.velocity = velocity;
            this.scale = scale;
            this.position = position;

            switch (type)
            {
                case ID.waterParticle: maxLife = waterLife; break;
                case ID.airBubbleParticle: maxLife = bubbleLife; break;
                case ID.magicDustParticle: maxLife = dustLife; break;
                default: maxLife = debrisLife; break;
            }

            life = maxLife;
            active = true;
        }

        public void update(World world)
        {
            position += velocity;

            switch (type)
            {
                case ID.airBubbleParticle:
                    // A bubble pops as soon as it is no longer inside water.
                    if (!inWater(world))
                    {
                        active = false;
                        return;
                    }
                    break;
                case ID.magicDustParticle:
                    velocity *= dustDrag;
                    break;
                default:
                    // Debris and water splashes fall.
                    velocity.Y += gravity;
                    break;
            }

            life--;
            if (life <= 0)
            {
                active = false;
            }
        }

        bool inWater(World world)
        {
            int x = (int)position.X;
            int y = (int)position.Y;
            if (x < 0 || y < 0)
            {
                return false;
            }

            int i = y / Game1.screenHeight;
            int j = x / Game1.screenWidth;
            if (i > Game1.screensHigh - 1 || j > Game1.screensWide - 1)
            {
                return false;
            }

            int k = (y % Game1.screenHeight) / Game1.blockY;
            int l = (x % Game1.screenWidth) / Game1.blockX;

            return world.getFrontBlockCollisionType(i, j, k, l) == 1;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Bubbles stay solid until they pop; everything else fades out over its life.
            float alpha = type == ID.airBubbleParticle ? 1f : life / (float)maxLife;

            spriteBatch.Draw(texture, position, new Rectangle(type * frameSize, 0, frameSize, frameSize), tint * alpha,
                0f, new Vector2(frameSize / 2, frameSize / 2), scale, SpriteEffects.None, 0f);
        }
    }
}
