using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// One tile of the front layer (IDs 1-214): water, terrain and building blocks the players
    /// collide with.
    /// </summary>
    public class FrontBlock
    {
        public enum BlockType { none = 0, liquid = 1, solid = 2, passThrough = 3, platform = 5, leftSlope = 6, rightSlope = 7 }
        public BlockType type;
        public int reference;

        /// <summary>
        /// One 40 px frame per ID in a 16 x 16 grid, so frame = ID.
        /// </summary>
        static Texture2D texture;
        const int waterFrame = 10;

        int i, j, k, l;
        int health;
        Rectangle rect;

        public static void loadTextures(ContentManager Content)
        {
            texture = Content.Load<Texture2D>("Blocks/frontBlocks");
        }

        public FrontBlock()
        {
        }

        /// <summary>
        /// Turns this block into front ID id (0 = empty) at tile (k, l) of world screen (i, j),
        /// with full health.
        /// </summary>
        public void reallocate(int id, int i, int j, int k, int l)
        {
            reference = id;
            this.i = i;
            this.j = j;
            this.k = k;
            this.l = l;
            type = getType(id);
            rect = new Rectangle(j * Game1.screenWidth + l * Game1.blockWidthHeight, i * Game1.screenHeight + k * Game1.blockWidthHeight, Game1.blockWidthHeight, Game1.blockWidthHeight);
            health = getHealth(id);
        }

        /// <summary>
        /// The collision class of a front-layer ID; World also uses it for screens that are not
        /// loaded. The numbers are the collision codes Player handles.
        /// </summary>
        public static BlockType getType(int id)
        {
            if (id >= ID.water1 && id <= ID.water10)
                return BlockType.liquid;
            if ((id >= ID.earth && id <= ID.set4RoofFront) || (id >= ID.set1WindowFront && id <= ID.turquiseGlassFront))
                return BlockType.solid;
            if (id >= ID.woodBrickPlatform && id <= ID.set4Shelf)
                return BlockType.platform;
            if ((id >= ID.set2StairsLeft && id <= ID.set4StairsLeft) || (id >= ID.set1LeftSlope && id <= ID.turquiseGlassLeftSlope))
                return BlockType.leftSlope;
            if ((id >= ID.set2StairsRight && id <= ID.set4StairsRight) || (id >= ID.set1RightSlope && id <= ID.turquiseGlassRightSlope))
                return BlockType.rightSlope;
            if (id >= ID.set2Banister && id <= ID.set4Banister)
                return BlockType.passThrough;
            return BlockType.none;
        }

        /// <summary>
        /// Hits taken with strength 1 before a block breaks. Glass shatters at once, and water
        /// goes on the first hit, which is how hitBlock expects the action guide to clear it.
        /// </summary>
        static int getHealth(int id)
        {
            int particle = getParticle(id);
            if (particle == ID.waterParticle || (particle >= ID.medievalWindowParticle && particle <= ID.futuristicWindowParticle))
                return 1;
            if (id == ID.earth || id == ID.grass)
                return 2;
            return 3;
        }

        /// <summary>
        /// The particle a front ID breaks into. BackgroundBlock reuses this through the front ID of
        /// the same material.
        /// </summary>
        public static int getParticle(int id)
        {
            if (id >= ID.water1 && id <= ID.water10)
                return ID.waterParticle;
            if (id == ID.earth)
                return ID.earthParticle;
            if (id == ID.grass)
                return ID.wildGrassParticle;
            // Wood, stone, red and future bricks line up with the particles 4 to 7.
            if (id >= ID.woodBrick && id <= ID.futureBrick)
                return ID.set1WoodParticle + (id - ID.woodBrick);
            if (id >= ID.set1RoofFront && id <= ID.set3RoofFront)
                return ID.set1RoofParticle + (id - ID.set1RoofFront);
            if (id == ID.set4RoofFront)
                return ID.futuristicBrickParticle;
            if (id == ID.set1WindowFront || id == ID.set2WindowFront)
                return ID.medievalWindowParticle;
            if (id >= ID.blueWindowFront && id <= ID.turquiseGlassFront)
                return ID.contemporaryWindowParticle;
            if (id >= ID.woodBrickPlatform && id <= ID.futureBrickPlatform)
                return ID.set1WoodParticle + (id - ID.woodBrickPlatform);
            if (id >= ID.set1Shelf && id <= ID.set4Shelf)
                return ID.set2WoodParticle;
            // Stairs and banisters come in sets 2 to 4.
            if (id >= ID.set2StairsLeft && id <= ID.set4StairsRight)
                return ID.medievalBrickParticle + (id - ID.set2StairsLeft) % 3;
            if (id >= ID.set2Banister && id <= ID.set4Banister)
                return ID.medievalBrickParticle + (id - ID.set2Banister);
            if ((id >= ID.set1LeftSlope && id <= ID.turquiseGlassLeftSlope) || (id >= ID.set1RightSlope && id <= ID.turquiseGlassRightSlope))
            {
                // Both slope runs are roofs for sets 1-4, then window and glass slopes.
                int slope = id < ID.set1RightSlope ? id - ID.set1LeftSlope : id - ID.set1RightSlope;
                if (slope < 3)
                    return ID.set1RoofParticle + slope;
                if (slope == 3)
                    return ID.futuristicBrickParticle;
                if (slope == 5)
                    return ID.futuristicWindowParticle;
                return ID.contemporaryWindowParticle;
            }
            return ID.earthParticle;
        }

        /// <summary>
        /// Throws particles of the given type out of rect and plays the impact sound of that
        /// material. Shared by the block classes of every layer.
        /// </summary>
        public static void hitEffects(int particle, Rectangle rect, bool broken)
        {
            int count = broken ? 8 : 3;
            for (int n = 0; n < count; n++)
            {
                Game1.particleList.addParticle(particle, new Vector2(Game1.random.Next(-3, 4), Game1.random.Next(-5, 0)), 0.5f, new Vector2(rect.Center.X, rect.Center.Y));
            }

            SoundEffectInstance sound;
            switch (particle)
            {
                case ID.waterParticle:
                    sound = GameSoundEffects.liquid;
                    break;
                case ID.earthParticle:
                case ID.wildGrassParticle:
                    sound = GameSoundEffects.earth;
                    break;
                case ID.set1WoodParticle:
                case ID.set2WoodParticle:
                    sound = GameSoundEffects.tree;
                    break;
                case ID.futuristicBrickParticle:
                case ID.wireParticle:
                    sound = GameSoundEffects.metal;
                    break;
                case ID.medievalWindowParticle:
                case ID.contemporaryWindowParticle:
                case ID.futuristicWindowParticle:
                    sound = GameSoundEffects.glass;
                    break;
                default:
                    sound = GameSoundEffects.stone;
                    break;
            }
            sound.Play();
        }

        /// <summary>
        /// Takes strength off the block's health and returns true once it is broken. The caller
        /// removes it from the world.
        /// </summary>
        public bool damage(int strength)
        {
            health -= strength;
            bool broken = health <= 0 || type == BlockType.liquid;
            hitEffects(getParticle(reference), rect, broken);
            return broken;
        }

        /// <summary>
        /// Water is drawn 4 px per level from the bottom of the tile, or the full tile when water
        /// sits above it, and lets the scene behind show through.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            if (type == BlockType.liquid)
            {
                int above = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 0);
                int height = (above >= ID.water1 && above <= ID.water10) ? Game1.blockWidthHeight : reference * 4;
                Rectangle source = new Rectangle(waterFrame % 16 * 40, waterFrame / 16 * 40 + 40 - height, 40, height);
                spriteBatch.Draw(texture, new Rectangle(rect.X, rect.Bottom - height, rect.Width, height), source, Color.White * 0.6f);
            }
            else
            {
                spriteBatch.Draw(texture, rect, new Rectangle(reference % 16 * 40, reference / 16 * 40, 40, 40), Color.White);
            }
        }
    }
}
