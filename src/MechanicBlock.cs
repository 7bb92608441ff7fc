using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// One tile of the mechanic layer: wire 769, its powered twin 770, and the one-way channels
    /// 771-774. Only drawn in mechanics view.
    /// </summary>
    public class MechanicBlock
    {
        public int reference;

        /// <summary>
        /// Wire neighbours as bits: 1 up, 2 right, 4 down, 8 left. Picks the wire frame.
        /// </summary>
        public int connection;

        /// <summary>
        /// Row 0 holds 769 and row 1 holds 770, one frame per connection mask 0-15; row 2 holds
        /// the channels 771-774.
        /// </summary>
        static Texture2D texture;

        int health;
        Rectangle rect;

        public static void loadTextures(ContentManager Content)
        {
            texture = Content.Load<Texture2D>("Blocks/mechanicBlocks");
        }

        public MechanicBlock()
        {
        }

        /// <summary>
        /// Turns this block into mechanic ID id (0 = empty) at tile (k, l) of world screen (i, j),
        /// with full health, and reads its wire connections from the world.
        /// </summary>
        public void reallocate(int id, int i, int j, int k, int l)
        {
            reference = id;
            rect = new Rectangle(j * Game1.screenWidth + l * Game1.blockWidthHeight, i * Game1.screenHeight + k * Game1.blockWidthHeight, Game1.blockWidthHeight, Game1.blockWidthHeight);
            health = 1;

            connection = 0;
            if (id == ID.redWire || id == ID.redWire2)
            {
                // Neighbours are read through the world, which carries them across screen edges.
                if (connects(Game1.gameWorld.getBlockReference(i, j, k - 1, l, 3)))
                    connection |= 1;
                if (connects(Game1.gameWorld.getBlockReference(i, j, k, l + 1, 3)))
                    connection |= 2;
                if (connects(Game1.gameWorld.getBlockReference(i, j, k + 1, l, 3)))
                    connection |= 4;
                if (connects(Game1.gameWorld.getBlockReference(i, j, k, l - 1, 3)))
                    connection |= 8;
            }
        }

        /// <summary>
        /// Wires join both wire IDs and every channel, the same set a current follows.
        /// </summary>
        static bool connects(int id)
        {
            return id >= ID.redWire && id <= ID.rightChannel;
        }

        /// <summary>
        /// Takes strength off the block's health and returns true once it is cut. The caller
        /// removes it from the world.
        /// </summary>
        public bool damage(int strength)
        {
            health -= strength;
            FrontBlock.hitEffects(ID.wireParticle, rect, health <= 0);
            return health <= 0;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            Rectangle source;
            if (reference == ID.redWire || reference == ID.redWire2)
                source = new Rectangle(connection * 40, (reference - ID.redWire) * 40, 40, 40);
            else
                source = new Rectangle((reference - ID.upChannel) * 40, 80, 40, 40);
            spriteBatch.Draw(texture, rect, source, Color.White);
        }
    }
}
