using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// The right-stick cursor: the world cell the player builds in or aims at, the X/B prompts
    /// over the item in reach, and the auto-aim marker. Everything is drawn in world space inside
    /// the caller's camera batch.
    /// </summary>
    public class ActionGuide
    {
        /// <summary>
        /// active: the right stick is pushed past the dead zone. autoAim is owned by
        /// ScreenManager.updateActiveBlock; the guide only draws with it.
        /// </summary>
        public bool active, autoAim;
        /// <summary>
        /// The right stick, Y up, while active; otherwise exactly zero.
        /// </summary>
        public Vector2 positionVect;

        private int playerIndex;
        private Rectangle guideRect;
        private InventoryItem previewItem = new InventoryItem();
        private const float deadZone = 0.25f;
        private const int reach = 120; // three cells, the item interaction reach
        private static Texture2D guideTexture, autoAimTexture, buttonX, buttonB;

        /*Interaction prompts, requested each frame and cleared once drawn*/
        private bool showX, showB;
        private Rectangle interactionRect;
        private float floatTimer;
        private int floatY;
        private bool floatUp;
        private const int maxFloat = 3, promptGap = 4;

        public ActionGuide(Rectangle boundingRect, int playerIndex)
        {
            this.playerIndex = playerIndex;
            guideRect = cellAt(boundingRect.Center.X, boundingRect.Center.Y);
        }

        public static void loadTexture(ContentManager Content)
        {
            guideTexture = Content.Load<Texture2D>("ActionGuide/guide");
            autoAimTexture = Content.Load<Texture2D>("ActionGuide/autoAim");
            buttonX = Content.Load<Texture2D>("ActionGuide/buttonX");
            buttonB = Content.Load<Texture2D>("ActionGuide/buttonB");
        }

        /// <summary>
        /// The left-hand item, shown faintly in the guide cell.
        /// </summary>
        public int setItemID { set { previewItem.reallocateInventoryItem(value, 1); } }

        /// <summary>
        /// The 40x40 world cell under the cursor. ScreenManager finds the screen and tile from its
        /// centre, so it must stay cell-aligned.
        /// </summary>
        public Rectangle getActionGuideRect { get { return guideRect; } }

        private static Rectangle cellAt(float x, float y)
        {
            return new Rectangle((int)Math.Floor(x / Game1.blockX) * Game1.blockX, (int)Math.Floor(y / Game1.blockY) * Game1.blockY, Game1.blockX, Game1.blockY);
        }

        public void update(Rectangle boundingRect, GameTime gameTime)
        {
            Vector2 stick = Game1.controllingPlayers.current[playerIndex].ThumbSticks.Right;
            active = stick.Length() > deadZone;
            positionVect = active ? stick : Vector2.Zero;
            if (active)
            {
                // The stick is Y up and the world Y down.
                guideRect = cellAt(boundingRect.Center.X + stick.X * reach, boundingRect.Center.Y - stick.Y * reach);
            }
        }

        /// <summary>
        /// Asks for the X prompt above the item this frame and moves the bob on: one pixel every
        /// 32 ms, turning at 3 pixels, like the right-stick help.
        /// </summary>
        public void updateInteractinoButton(GameTime gameTime, Rectangle itemRect)
        {
            showX = true;
            interactionRect = itemRect;
            floatTimer -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (floatTimer <= 0)
            {
                floatTimer += 32;
                floatY += floatUp ? -1 : 1;
                if (Math.Abs(floatY) >= maxFloat)
                    floatUp = !floatUp;
            }
        }

        /// <summary>
        /// Asks for the B prompt beside the X prompt this frame.
        /// </summary>
        public void updateInteractinoButton2(Rectangle itemRect)
        {
            showB = true;
            interactionRect = itemRect;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Tools are aimed rather than placed, so only blocks and items get a preview.
            if (previewItem.getReference > 0 && previewItem.getReference < 1024)
                previewItem.drawUnselectedItem(spriteBatch, new Vector2(guideRect.X, guideRect.Y));
            spriteBatch.Draw(guideTexture, guideRect, Color.White);
        }

        public void drawAutoAim(SpriteBatch spriteBatch, Rectangle activeRect)
        {
            spriteBatch.Draw(autoAimTexture, activeRect, Color.White);
        }

        /// <summary>
        /// Draws the prompts requested since the last draw, centred above the item, then clears
        /// the requests.
        /// </summary>
        public void drawInteractionButton(SpriteBatch spriteBatch)
        {
            if (showX || showB)
            {
                int width = (showX ? buttonX.Width : 0) + (showB ? buttonB.Width : 0) + (showX && showB ? promptGap : 0);
                Vector2 vect = new Vector2(interactionRect.Center.X - width / 2, interactionRect.Y - buttonX.Height - promptGap + floatY);
                if (showX)
                {
                    spriteBatch.Draw(buttonX, vect, Color.White);
                    vect.X += buttonX.Width + promptGap;
                }
                if (showB)
                {
                    spriteBatch.Draw(buttonB, vect, Color.White);
                }
            }
            showX = false;
            showB = false;
        }
    }
}
