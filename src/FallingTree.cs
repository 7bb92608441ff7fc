using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// A chopped tree toppling over. It takes the tree out of the world when created, swings it
    /// about the foot of the cut until it lies flat, then breaks it into wood and leaf particles.
    /// </summary>
    public class FallingTree
    {
        /// <summary>
        /// Loaded by ActiveScreen.loadContent: a 40×40 trunk segment, and the cap drawn with its
        /// origin at the bottom centre.
        /// </summary>
        public static Texture2D trunkTexture, capTexture;

        public bool active;

        /// <summary>
        /// Hands out the four tree-fall sound instances in turn, one per slot.
        /// </summary>
        static int treeCount = 0;
        int soundSlot;

        /// <summary>
        /// One removed cell: its ID and the bottom centre of its cell relative to the pivot.
        /// </summary>
        struct Segment
        {
            public int reference;
            public Vector2 offset;
        }

        List<Segment> segments = new List<Segment>();
        Vector2 pivot;
        float angle, angularSpeed, direction;
        int playerIndex;
        float height;

        // Radians per second squared; a tree lies flat in a little over a second.
        const float angularAcceleration = 2f;

        public FallingTree()
        {
            soundSlot = treeCount++ % 4;
        }

        /// <summary>
        /// Removes the trunk from (k, l) upward, its cap and any branches beside it from the
        /// world, and starts it falling away from the player who cut it.
        /// </summary>
        public void createFallingTree(int i, int j, int k, int l, int treeRef, int playerIndex)
        {
            this.playerIndex = playerIndex;
            segments.Clear();
            pivot = new Vector2(Game1.screenWidth * j + Game1.blockX * l + 20, Game1.screenHeight * i + Game1.blockY * k + Game1.blockY);

            // World carries a row above 0 into the screen above.
            for (int row = k; ; row--)
            {
                int reference = Game1.gameWorld.getBlockReference(i, j, row, l, 1);

                if (reference != ID.forestTree && reference != ID.forestTreeCap)
                    break;

                addSegment(reference, 0, k - row);
                Game1.gameWorld.changeBlockRef(i, j, row, l, 1, 0);

                for (int side = -1; side <= 1; side += 2)
                {
                    if (Game1.gameWorld.getBlockReference(i, j, row, l + side, 1) == ID.forestBranch)
                    {
                        addSegment(ID.forestBranch, side, k - row);
                        Game1.gameWorld.changeBlockRef(i, j, row, l + side, 1, 0);
                    }
                }

                if (reference == ID.forestTreeCap)
                    break;
            }

            height = (segments.Count + 1) * Game1.blockY + (capTexture != null ? capTexture.Height : 0);
            angle = 0;
            angularSpeed = 0;
            direction = Game1.players[playerIndex].boundingRect.Center.X < pivot.X ? 1 : -1;
            active = segments.Count > 0;
        }

        void addSegment(int reference, int column, int rowsUp)
        {
            Segment segment;
            segment.reference = reference;
            segment.offset = new Vector2(Game1.blockX * column, -Game1.blockY * rowsUp);
            segments.Add(segment);
        }

        public void update(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

            angularSpeed += angularAcceleration * seconds;
            angle += direction * angularSpeed * seconds;

            if (Math.Abs(angle) >= MathHelper.PiOver2)
            {
                angle = direction * MathHelper.PiOver2;
                land();
            }
        }

        /// <summary>
        /// The tree hits the ground: sound, a burst of wood and leaves where each segment lies, a
        /// shake of the cutter's camera, and the slot is free again.
        /// </summary>
        void land()
        {
            switch (soundSlot)
            {
                case 0: GameSoundEffects.treeFall1.Play(); break;
                case 1: GameSoundEffects.treeFall2.Play(); break;
                case 2: GameSoundEffects.treeFall3.Play(); break;
                default: GameSoundEffects.treeFall4.Play(); break;
            }

            for (int n = 0; n < segments.Count; n++)
            {
                Vector2 position = pivot + rotate(segments[n].offset + new Vector2(0, -20));
                bool leaves = segments[n].reference == ID.forestTreeCap;
                int count = leaves ? 8 : 3;

                for (int p = 0; p < count; p++)
                {
                    Vector2 velocity = new Vector2(Game1.random.Next(-5, 6), Game1.random.Next(-3, 0));
                    Vector2 spread = new Vector2(Game1.random.Next(-20, 21), Game1.random.Next(-20, 21));

                    Game1.particleList.addParticle(leaves ? ID.wildGrassParticle : ID.set1WoodParticle, velocity, 0.5f, position + spread);
                }
            }

            Game1.cameraArray[playerIndex].addRumble();
            active = false;
        }

        Vector2 rotate(Vector2 offset)
        {
            return Vector2.Transform(offset, Matrix.CreateRotationZ(angle));
        }

        /// <summary>
        /// Draws each segment turned about the pivot; the caller has begun the batch with the
        /// camera transform.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, int cameraIndex)
        {
            Rectangle bounds = new Rectangle((int)(pivot.X - height), (int)(pivot.Y - height), (int)(2 * height), (int)(2 * height));

            if (!bounds.Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                return;

            for (int n = 0; n < segments.Count; n++)
            {
                Vector2 position = pivot + rotate(segments[n].offset);

                if (segments[n].reference == ID.forestTreeCap)
                {
                    spriteBatch.Draw(capTexture, position, null, Color.White, angle, new Vector2(capTexture.Width / 2f, capTexture.Height), 1f, SpriteEffects.None, 0f);
                }
                else
                {
                    // Branches are half-size trunk pieces.
                    float size = segments[n].reference == ID.forestBranch ? 20f : 40f;
                    Vector2 scale = new Vector2(size / trunkTexture.Width, size / trunkTexture.Height);

                    spriteBatch.Draw(trunkTexture, position, null, Color.White, angle, new Vector2(trunkTexture.Width / 2f, trunkTexture.Height), scale, SpriteEffects.None, 0f);
                }
            }
        }
    }
}
