using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// One tile of the rear wall layer (IDs 513-553). Players walk in front of it and it does not
    /// block the sun.
    /// </summary>
    public class BackgroundBlock
    {
        public int reference;

        /// <summary>
        /// One 40 px frame per ID in a 16 x 16 grid, so frame = ID - 512.
        /// </summary>
        static Texture2D texture;

        int health;
        Rectangle rect;

        public static void loadTextures(ContentManager Content)
        {
            texture = Content.Load<Texture2D>("Blocks/backgroundBlocks");
        }

        public BackgroundBlock()
        {
        }

        /// <summary>
        /// Turns this block into background ID id (0 = empty) at tile (k, l) of world screen
        /// (i, j), with full health.
        /// </summary>
        public void reallocate(int id, int i, int j, int k, int l)
        {
            reference = id;
            rect = new Rectangle(j * Game1.screenWidth + l * Game1.blockWidthHeight, i * Game1.screenHeight + k * Game1.blockWidthHeight, Game1.blockWidthHeight, Game1.blockWidthHeight);
            health = 2;
        }

        /// <summary>
        /// The front ID of the same material, so breaking a rear wall looks and sounds like
        /// breaking its front counterpart. Wallpapers and skirting boards count as wood.
        /// </summary>
        static int frontEquivalent(int id)
        {
            if (id == ID.earthRear)
                return ID.earth;
            if (id >= ID.woodBrickRear && id <= ID.futureBrickRear)
                return ID.woodBrick + (id - ID.woodBrickRear);
            if (id >= ID.set1GlassRear && id <= ID.turquioseGlassRear)
                return ID.set1WindowFront + (id - ID.set1GlassRear);
            if (id >= ID.set1RoofRear && id <= ID.set4RoofRear)
                return ID.set1RoofFront + (id - ID.set1RoofRear);
            return ID.woodBrick;
        }

        /// <summary>
        /// Takes strength off the block's health and returns true once it is broken. The caller
        /// removes it from the world.
        /// </summary>
        public bool damage(int strength)
        {
            health -= strength;
            FrontBlock.hitEffects(FrontBlock.getParticle(frontEquivalent(reference)), rect, health <= 0);
            return health <= 0;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            int frame = reference - ID.emptyBackgroundLayer;
            spriteBatch.Draw(texture, rect, new Rectangle(frame % 16 * 40, frame / 16 * 40, 40, 40), Color.White);
        }
    }
}
