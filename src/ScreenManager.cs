/*
 * Keeps a pool of loaded world screens that follows each active player's camera, and runs
 * per-frame work over them: lighting, water flow, electric currents, falling trees, tool targeting
 * and block breaking, plus two tiled parallax background layers per camera. update is the frame
 * entry point. locateScreenPlayer rebuilds a player's nine-entry screen log when the camera
 * crosses into a new screen. organiseScreensMultiplayer and reallocateScreensMultiplayer then map
 * those logs onto the 36 ActiveScreen slots, and lighting is recomputed after any remap. Most
 * lookups find a slot by scanning activeScreenArray for a matching i and j, so a screen that isn't
 * loaded is skipped without error. World data is read and written through Game1.gameWorld by layer
 * numbers 0 to 3, which hitBlock ties to a slot's foreground, item, background and mechanic block
 * arrays.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace New_World_Creation
{
    public class ScreenManager
    {
        /// <summary>
        /// Shared by every ScreenManager. Each parallax retexture draws from it, with Next(0, 2)
        /// for a texture pick and Next(0, 3) for a flip pick.
        /// </summary>
        protected static Random random = new Random();

        /// <summary>
        /// Length in milliseconds of the water settle window. updateWaterScreens counts waterTimer
        /// down from this value, and startWaterUpdate resets it to this value whenever it accepts a
        /// cell.
        /// </summary>
        static float waterTimerDuration = 1000;
        /// <summary>
        /// Pool of ten WaterScreen objects, filled by setUpWaterScreens. activateWaterScreen claims
        /// the first inactive one, so a request for an eleventh distinct screen is dropped until
        /// entries are freed.
        /// </summary>
        WaterScreen[] waterScreens;
        /// <summary>
        /// Milliseconds left before updateWaterScreens checks whether any water screen still needs
        /// work. It is only counted down on frames where water ran both in this frame and in the
        /// previous one.
        /// </summary>
        float waterTimer;

        /// <summary>
        /// Turns water processing back on and clears the counter of passes without downward flow
        /// that moveWater uses to stop sideways-only movement.
        /// </summary>
        void startWaterUpdate()
        {
            processWater = true;
            waterNotMoveDownCount = 0;
        }

        /// <summary>
        /// Flipped at the start of every moveWater pass. When a three-way spread leaves a
        /// remainder, true gives it to the left cell and false gives it to the right, so leftover
        /// units alternate sides from pass to pass.
        /// </summary>
        protected bool flowLeft = false;
        /// <summary>
        /// Public on/off switch for water. update only calls updateWaterScreens while it is true,
        /// and updateWaterScreens recomputes it on each call from whether any water screen is still
        /// active.
        /// </summary>
        public bool processWater = false;
        /// <summary>
        /// Number of consecutive moveWater passes in which no water fell into a lower cell. Any
        /// downward move resets it to zero, and once it reaches 300, sideways changes no longer
        /// turn processWater back on.
        /// </summary>
        protected int waterNotMoveDownCount = 0;
        /// <summary>
        /// processWater as it stood at the end of the previous update. updateWaterScreens only
        /// takes time off waterTimer when both are true, so the first frame after water starts
        /// never uses up timer.
        /// </summary>
        bool wasProcessingWater;

        /// <summary>
        /// Number of screen slots. 36 is 4 × 9, enough for four players whose nine-entry logs don't
        /// overlap.
        /// </summary>
        public const int screenPoolSize = 36;

        protected static Texture2D transparent;

        //parallax scrolling
        Texture2D parrallaxReferenceTexture = Background.caveLayer1;
        //parallax slot 1, row 1
        Vector2[] parallax1X1Y = new Vector2[4];
        /// <summary>
        /// Parallax tiles are kept per camera, indexed 0 to 3. The digit before X is the column
        /// slot (1 left, 2 middle, 3 right) and the digit before Y is the row (1 upper, 2 lower).
        /// Each tile has a position, a texture that is null when the row lies above ground level,
        /// and a flip effect.
        /// </summary>
        Texture2D[] parallaxTexture1X1Y = new Texture2D[4];
        SpriteEffects[] parallax1X1YFlip = new SpriteEffects[4];
        //parallax slot 2, row 1
        Vector2[] parallax2X1Y = new Vector2[4];
        Texture2D[] parallaxTexture2X1Y = new Texture2D[4];
        SpriteEffects[] parallax2X1YFlip = new SpriteEffects[4];
        //parallax slot 3, row 1
        Vector2[] parallax3X1Y = new Vector2[4];
        Texture2D[] parallaxTexture3X1Y = new Texture2D[4];
        SpriteEffects[] parallax3X1YFlip = new SpriteEffects[4];
        //parallax slot 1, row 1
        Vector2[] layer2Parallax1X1Y = new Vector2[4];
        /// <summary>
        /// Layer 2 tiles have positions and textures but no flip arrays, and drawCosmeticBackground
        /// always draws them unflipped.
        /// </summary>
        Texture2D[] layer2ParallaxTexture1X1Y = new Texture2D[4];
        //parallax slot 2, row 1
        Vector2[] layer2Parallax2X1Y = new Vector2[4];
        Texture2D[] layer2ParallaxTexture2X1Y = new Texture2D[4];
        //parallax slot 3, row 1
        Vector2[] layer2Parallax3X1Y = new Vector2[4];
        Texture2D[] layer2ParallaxTexture3X1Y = new Texture2D[4];
        //paralax slot 1, row 2
        Vector2[] parallax1X2Y = new Vector2[4];
        Texture2D[] parallaxTexture1X2Y = new Texture2D[4];
        SpriteEffects[] parallax1X2YFlip = new SpriteEffects[4];
        //parallax slot 2, row 2
        Vector2[] parallax2X2Y = new Vector2[4];
        Texture2D[] parallaxTexture2X2Y = new Texture2D[4];
        SpriteEffects[] parallax2X2YFlip = new SpriteEffects[4];
        //parallax slot 3, row 2
        Vector2[] parallax3X2Y = new Vector2[4];
        Texture2D[] parallaxTexture3X2Y = new Texture2D[4];
        SpriteEffects[] parallax3X2YFlip = new SpriteEffects[4];
        //parallax slot 1, row 2
        Vector2[] layer2Parallax1X2Y = new Vector2[4];
        Texture2D[] layer2ParallaxTexture1X2Y = new Texture2D[4];
        //parallax slot 2, row 2
        Vector2[] layer2Parallax2X2Y = new Vector2[4];
        Texture2D[] layer2ParallaxTexture2X2Y = new Texture2D[4];
        //parallax slot 3, row 2
        Vector2[] layer2Parallax3X2Y = new Vector2[4];
        Texture2D[] layer2ParallaxTexture3X2Y = new Texture2D[4];

        /// <summary>
        /// Camera centre at the end of the last parallax update, per camera;
        /// updateParallaxScrolling moves tiles by the difference from it. It starts at (0, 0), so
        /// without an earlier setParallaxScrolling call, the first update shifts tiles by the whole
        /// camera position scaled by the layer speeds.
        /// </summary>
        Vector2[] oldPosition = new Vector2[4];
        /// <summary>
        /// Per-camera vertical offset written by updateParallaxScrolling from the camera bottom's
        /// depth below ground level.
        /// </summary>
        public int[] cloudY = new int[4];

        /// <summary>
        /// Layer 1 tiles move 0.8 pixels for every pixel of vertical camera movement, so one tile
        /// of Height pixels covers Height / 0.8 world pixels. setParallaxScrolling and
        /// layer1ScreensFromGround use that same band size.
        /// </summary>
        float layer1YMovementSpeed = 0.8f;
        /// <summary>
        /// Layer 2 moves more slowly in the vertical direction, at 0.55, so its band is Height /
        /// 0.55 world pixels.
        /// </summary>
        float layer2YMovementSpeed = 0.55f;

        /// <summary>
        /// Slot pool of loaded screens. A slot is reused through reallocate and marked inactive
        /// rather than freed, and lookups in this class find a screen by scanning for a matching i
        /// and j.
        /// </summary>
        public ActiveScreen[] activeScreenArray = new ActiveScreen[screenPoolSize];

        /// <summary>
        /// Set by applyMovingLight and cleared by resetMovingLight. While it is set, drawLighting
        /// draws the moving-light version of every visible slot instead of the plain one.
        /// </summary>
        bool processMovingLight = false;
        public ItemBlock tempItemBlock = new ItemBlock();

        /// <summary>
        /// True while at least one current may be active. It lets updateCurrent skip the pool scan
        /// once a pass has found every current idle and no new current has been started since.
        /// </summary>
        bool current = false;
        /// <summary>
        /// Fixed pool of 20 currents. newCurrent reuses the first idle one, so a request made while
        /// all 20 are running is dropped.
        /// </summary>
        ElectricCurrent[] activeCurrents = new ElectricCurrent[20];

        /// <summary>
        /// Weapon type last read by updateActiveBlock, taken from the left or right weapon
        /// according to usingLeftWeapon.
        /// </summary>
        GenericWeapon.WeaponType type = GenericWeapon.WeaponType.axe;

        /// <summary>
        /// Builds every pooled object (screen slots, currents, falling trees, water screens) and
        /// then lays out both parallax layers for all four cameras. Background textures must be
        /// loaded first, because parrallaxReferenceTexture is read from Background.caveLayer1
        /// during field initialisation and its Width and Height are used below.
        /// </summary>
        public ScreenManager(ContentManager Content)
        {
            // Each slot gets its own ActiveScreen, so reallocation later only needs to reload a
            // slot and never replaces it.
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                activeScreenArray[i] = new ActiveScreen();
            }

            for (int i = 0; i < activeCurrents.Length; i++)
            {
                activeCurrents[i] = new ElectricCurrent();
            }

            // Both pools must exist before the first update, which calls updateFallingTrees every
            // frame and calls updateWaterScreens whenever water is on.
            setupFallingTrees();
            setUpWaterScreens();

            // Starting layout for each camera: three tiles per row placed edge to edge at X =
            // -Width, 0 and +Width, with the lower row directly under the upper one at Y = Height.
            // For a texture 1280 wide, the columns start at -1280, 0 and 1280.
            for (int i = 0; i < 4; i++)
            {
                parallaxTexture2X1Y[i] = Background.smallHills;
                parallaxTexture2X2Y[i] = Background.caveLayer1;

                parallax2X1Y[i].X = 0;
                parallax2X1Y[i].Y = 0;

                parallax2X2Y[i].X = parallax2X1Y[i].X;
                parallax2X2Y[i].Y = parallax2X1Y[i].Y + parrallaxReferenceTexture.Height;

                parallaxTexture1X1Y[i] = Background.smallHills;
                parallaxTexture1X2Y[i] = Background.caveLayer1;

                // Column 1 sits one texture width left of column 2, and column 3 one width right
                // of it. updateParallaxScrolling keeps this spacing by moving a column that leaves
                // the view to the far side of the others.
                parallax1X1Y[i].X = parallax2X1Y[i].X - parrallaxReferenceTexture.Width;
                parallax1X1Y[i].Y = 0;

                parallax1X2Y[i].X = parallax1X1Y[i].X;
                parallax1X2Y[i].Y = parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;

                parallaxTexture3X1Y[i] = Background.smallHills;
                parallaxTexture3X2Y[i] = Background.caveLayer1;

                parallax3X1Y[i].X = parallax2X1Y[i].X + parrallaxReferenceTexture.Width;
                parallax3X1Y[i].Y = 0;

                parallax3X2Y[i].X = parallax3X1Y[i].X;
                parallax3X2Y[i].Y = parallax3X1Y[i].Y + parrallaxReferenceTexture.Height;

                // Layer 2 uses the same geometry with its own textures. Its upper row starts on
                // largeHills and its lower row on caveLayer2, until setParallaxScrolling picks
                // textures by depth.
                layer2ParallaxTexture2X1Y[i] = Background.largeHills;
                layer2ParallaxTexture2X2Y[i] = Background.caveLayer2;

                layer2Parallax2X1Y[i].X = 0;
                layer2Parallax2X1Y[i].Y = 0;

                layer2Parallax2X2Y[i].X = layer2Parallax2X1Y[i].X;
                layer2Parallax2X2Y[i].Y = layer2Parallax2X1Y[i].Y + parrallaxReferenceTexture.Height;

                layer2ParallaxTexture1X1Y[i] = Background.largeHills;
                layer2ParallaxTexture1X2Y[i] = Background.caveLayer2;

                layer2Parallax1X1Y[i].X = layer2Parallax2X1Y[i].X - parrallaxReferenceTexture.Width;
                layer2Parallax1X1Y[i].Y = 0;

                layer2Parallax1X2Y[i].X = layer2Parallax1X1Y[i].X;
                layer2Parallax1X2Y[i].Y = layer2Parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;

                layer2ParallaxTexture3X1Y[i] = Background.largeHills;
                layer2ParallaxTexture3X2Y[i] = Background.caveLayer2;

                layer2Parallax3X1Y[i].X = layer2Parallax2X1Y[i].X + parrallaxReferenceTexture.Width;
                layer2Parallax3X1Y[i].Y = 0;

                layer2Parallax3X2Y[i].X = layer2Parallax3X1Y[i].X;
                layer2Parallax3X2Y[i].Y = layer2Parallax3X1Y[i].Y + parrallaxReferenceTexture.Height;

            }

        }

        /// <summary>
        /// Private, so code outside the class has to use the ContentManager constructor. This one
        /// runs only the field initialisers, which leaves every pool entry null and skips the
        /// parallax layout.
        /// </summary>
        private ScreenManager()
        {
        }


        /// <summary>
        /// Per-frame step. Screens are remapped first, so slot updates, targeting and water all see
        /// this frame's set of screens. wasProcessingWater is written last, so the next call to
        /// updateWaterScreens can tell whether water also ran in this frame.
        /// </summary>
        public void update(GameTime gameTime)
        {
            locateScreenPlayer(Game1.players, Game1.gameWorld);
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                // Slots are updated in array order, and the loop stops at the first whose update
                // returns true; any slots after it are not updated this frame.
                if (activeScreenArray[i].update())
                {
                    break;
                }
            }

            // Parallax and block targeting run only for active players, and the player index i
            // also serves as the camera index and the controller index.
            for (int i = 0; i < Game1.players.Length; i++)
            {
                if (Game1.players[i].active)
                {
                    updateParallaxScrolling(i);
                    // controllingPlayers.current[i] supplies the gamepad state whose left stick
                    // chooses the targeting direction.
                    updateActiveBlock(Game1.players[i], Game1.controllingPlayers.current[i]);
                }
            }


            // Water stays off until activateWaterScreen or startWaterUpdate sets processWater.
            if (processWater)
            {
                updateWaterScreens(gameTime);
            }

            updateFallingTrees(gameTime);
            // updateCurrent does nothing when no current has been flagged.
            updateCurrent();
            wasProcessingWater = processWater;
        }


        /// <summary>
        /// Relights slot i, which callers pass as the slot holding the player's target block, and
        /// also relights a neighbouring loaded screen when the target sits near a screen edge.
        /// Block rows 0 and 1 also relight the slot whose i is one less, rows 8 and above the slot
        /// whose i is one more. Columns 0 and 1 relight the slot whose j is one less, columns 18
        /// and above the slot whose j is one more.
        /// </summary>
        public void updateAmbientLightingSingleBlock(Player player, int i)
        {
            activeScreenArray[i].updateAmbientLighting();
            if (player.activeBlockRef[2] <= 1)
            {
                for (int j = 0; j < activeScreenArray.Length; j++)
                {
                    // Only the first matching slot is relit, because of the break.
                    if ((activeScreenArray[j].i == player.activeBlockRef[0] - 1) && (activeScreenArray[j].j == player.activeBlockRef[1]))
                    {
                        activeScreenArray[j].updateAmbientLighting();
                        break;
                    }
                }
            }
            else if (player.activeBlockRef[2] >= 8)
            {
                for (int j = 0; j < activeScreenArray.Length; j++)
                {
                    if ((activeScreenArray[j].i == player.activeBlockRef[0] + 1) && (activeScreenArray[j].j == player.activeBlockRef[1]))
                    {
                        activeScreenArray[j].updateAmbientLighting();
                        break;
                    }
                }
            }
            // The column checks run independently of the row checks, so a corner block relights up
            // to three slots and never the diagonal one.
            if (player.activeBlockRef[3] <= 1)
            {
                for (int j = 0; j < activeScreenArray.Length; j++)
                {
                    if ((activeScreenArray[j].i == player.activeBlockRef[0]) && (activeScreenArray[j].j == player.activeBlockRef[1] - 1))
                    {
                        activeScreenArray[j].updateAmbientLighting();
                        break;
                    }
                }
            }
            else if (player.activeBlockRef[3] >= 18)
            {
                for (int j = 0; j < activeScreenArray.Length; j++)
                {
                    if ((activeScreenArray[j].i == player.activeBlockRef[0]) && (activeScreenArray[j].j == player.activeBlockRef[1] + 1))
                    {
                        activeScreenArray[j].updateAmbientLighting();
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Recomputes ambient light for every active slot. locateScreenPlayer calls it after a
        /// remap, so newly loaded screens are lit.
        /// </summary>
        public void updateAmbientLighting()
        {
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    activeScreenArray[i].updateAmbientLighting();
                }
            }
        }

        /// <summary>
        /// Runs two full passes: every active slot's static lighting is reset before any slot
        /// recomputes. This way, no recompute in this call is followed by a reset of another slot.
        /// </summary>
        public void updateStaticLighting()
        {
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    activeScreenArray[i].resetStaticLighting();
                }
            }
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    activeScreenArray[i].updateStaticLighting();
                }
            }
        }

        /// <summary>
        /// Adds a moving light circle of the given radius at cell (k, l) in the slot whose i and j
        /// match. Only the first match is used. If no slot matches, nothing happens and
        /// processMovingLight keeps its previous value.
        /// </summary>
        public void applyMovingLight(int i, int j, int k, int l, int radius)
        {
            for (int m = 0; m < activeScreenArray.Length; m++)
            {
                if (activeScreenArray[m].i == i && activeScreenArray[m].j == j)
                {
                    processMovingLight = true;
                    activeScreenArray[m].createMovingLightingCircle(k, l, radius);
                    return;
                }
            }
        }

        /// <summary>
        /// Same search as the overload above, but passes a tint colour to the circle.
        /// </summary>
        public void applyMovingLight(int i, int j, int k, int l, int radius, Color color)
        {
            for (int m = 0; m < activeScreenArray.Length; m++)
            {
                if (activeScreenArray[m].i == i && activeScreenArray[m].j == j)
                {
                    processMovingLight = true;
                    activeScreenArray[m].createMovingLightingCircle(k, l, radius, color);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs only if a moving light was applied since the last reset. It clears the moving light
        /// from all active slots and drops the flag, so drawLighting goes back to plain lighting
        /// until applyMovingLight runs again.
        /// </summary>
        public void resetMovingLight()
        {
            if (processMovingLight)
            {
                processMovingLight = false;
                for (int i = 0; i < activeScreenArray.Length; i++)
                {
                    if (activeScreenArray[i].active)
                    {
                        activeScreenArray[i].resetMovingLighting();
                    }
                }
            }
        }

        /// <summary>
        /// One pass of cell-based water flow over every active slot, where each liquid cell holds a
        /// level and 10 means full. Water first falls into the cell below, and whatever stays then
        /// evens out with lower side neighbours. processWater ends the pass true only if some cell
        /// changed and water has fallen at least once within the last 300 passes. The method
        /// finishes by clearing Game1.backgroundThreadOccupiedProcessor3.
        /// </summary>
        void moveWater()
        {
            // Pins the running thread to hardware thread 3 through the XNA Xbox 360
            // SetProcessorAffinity call.
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });

            // Cleared first and set again only when a cell changes, so a pass that moves nothing
            // leaves water processing off.
            processWater = false;

            // Counted before the scan; any downward move during the scan sets it back to zero.
            waterNotMoveDownCount++;
            flowLeft = !flowLeft;
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    // Rows run from bottom to top. A cell that just received water from above has
                    // therefore already been visited in this pass, so each unit falls at most one
                    // row per pass.
                    for (int k = Game1.blocksHigh - 1; k >= 0; k--)
                    {
                        for (int j = 0; j < Game1.blocksWide; j++)
                        {
                            bool change = false;
                            if (activeScreenArray[i].foregroundBlocks[k, j].type == FrontBlock.BlockType.liquid)
                            {
                                // middle is this cell's level. below is read through the
                                // water-aware getter at row k + 1, which can equal blocksHigh;
                                // that case is left to getBlockReferenceWater. A negative reading
                                // is treated as a cell water cannot enter.
                                int middle = Game1.gameWorld.getBlockReference(activeScreenArray[i].i, activeScreenArray[i].j, k, j, 0);
                                int below = Game1.gameWorld.getBlockReferenceWater(activeScreenArray[i].i, activeScreenArray[i].j, k + 1, j, 0);
                                int temp;

                                // Fills the cell below up to 10. Example: middle 7 and below 6
                                // give temp 4, so below becomes 10 and middle 3. With middle 2 and
                                // below 5, temp is 5, more than middle holds, so below becomes 7
                                // and middle 0.
                                if (below > -1 && below < 10)
                                {
                                    waterNotMoveDownCount = 0;
                                    change = true;
                                    temp = 10 - below;

                                    if (middle >= temp)
                                    {
                                        below += temp;
                                        middle -= temp;
                                    }
                                    else
                                    {
                                        below += middle;
                                        middle = 0;
                                    }

                                    Game1.gameWorld.changeBlockRefWater(activeScreenArray[i].i, activeScreenArray[i].j, k + 1, j, 0, below);
                                }
                                // Whatever stays in this cell spreads sideways, but only into a
                                // neighbour that can take water (level 0 to 9) and sits lower than
                                // this cell.
                                if (middle > 0)
                                {

                                    int left = Game1.gameWorld.getBlockReferenceWater(activeScreenArray[i].i, activeScreenArray[i].j, k, j - 1, 0);
                                    int right = Game1.gameWorld.getBlockReferenceWater(activeScreenArray[i].i, activeScreenArray[i].j, k, j + 1, 0);
                                    if (left > -1 && left < 10 && left < middle)
                                    {
                                        change = true;
                                        if (right > -1 && right < 10 && right < middle)
                                        {
                                            // Three-way levelling: all three cells get the integer
                                            // mean, and the remainder goes to the side that
                                            // flowLeft picks. Example: left 1, middle 6 and right
                                            // 0 sum to 7, giving mean 2 and remainder 1. With
                                            // flowLeft set, the result is left 3, middle 2, right
                                            // 2.
                                            temp = (left + middle + right) / 3;
                                            int remainder = (left + middle + right) % 3;

                                            middle = temp;

                                            if (flowLeft)
                                            {
                                                left = temp + remainder;

                                                // A cell can't go above 10. With left 9, middle 10
                                                // and right 9, the sum is 28, the mean 9 and the
                                                // remainder 1, so the receiving side ends at exactly
                                                // 10.
                                                if (left > 10)
                                                    left = 10;

                                                right = temp;

                                            }
                                            else
                                            {
                                                right = temp + remainder;

                                                if (right > 10)
                                                    right = 10;

                                                left = temp;
                                            }

                                            Game1.gameWorld.changeBlockRefWater(activeScreenArray[i].i, activeScreenArray[i].j, k, j - 1, 0, left);
                                            Game1.gameWorld.changeBlockRefWater(activeScreenArray[i].i, activeScreenArray[i].j, k, j + 1, 0, right);

                                        }
                                        else
                                        {
                                            // Only the left neighbour qualifies, so the pair is
                                            // split evenly and the odd unit goes left. Example:
                                            // left 1 and middle 6 give 3 each plus 1, so left
                                            // becomes 4 and middle 3.
                                            temp = (left + middle) / 2;
                                            int remainder = (left + middle) % 2;

                                            middle = temp;
                                            left = temp + remainder;

                                            Game1.gameWorld.changeBlockRefWater(activeScreenArray[i].i, activeScreenArray[i].j, k, j - 1, 0, left);
                                        }
                                    }
                                    else if (right > -1 && right < 10 && right < middle)
                                    {
                                        change = true;
                                        // Mirror of the left-only case. Example: right 0 and
                                        // middle 5 give 2 each plus 1, so right becomes 3 and
                                        // middle 2.
                                        temp = (right + middle) / 2;
                                        int remainder = (right + middle) % 2;

                                        middle = temp;
                                        right = temp + remainder;

                                        Game1.gameWorld.changeBlockRefWater(activeScreenArray[i].i, activeScreenArray[i].j, k, j + 1, 0, right);
                                    }
                                }
                                // The current cell is written only when something moved, after any
                                // neighbour writes above.
                                if (change)
                                {
                                    // After 300 consecutive passes with no downward move, sideways
                                    // changes stop turning processWater back on, so water that
                                    // only keeps trading units sideways stops being processed.
                                    if (waterNotMoveDownCount < 300)
                                        processWater = true;

                                    Game1.gameWorld.changeBlockRefWater(activeScreenArray[i].i, activeScreenArray[i].j, k, j, 0, middle);
                                }
                            }
                        }
                    }
                }
            }

            // Reached on every call, since nothing in the scan returns early.
            Game1.backgroundThreadOccupiedProcessor3 = false;
        }

        /// <summary>
        /// Fills the ten-entry pool. The constructor calls it, so activateWaterScreen never meets a
        /// null entry.
        /// </summary>
        void setUpWaterScreens()
        {
            waterScreens = new WaterScreen[10];
            for (int i = 0; i < waterScreens.Length; i++)
            {
                waterScreens[i] = new WaterScreen();
            }
        }

        /// <summary>
        /// Moves a cell reference at most one screen in each direction, then starts or refreshes
        /// water work for the screen it lands in. Example: k = -1 on screen row i = 2 becomes k =
        /// blocksHigh - 1 on row 1. If the cell still lies outside a screen, as at the world edge,
        /// nothing happens; otherwise waterTimer restarts at 1000 ms before activation.
        /// </summary>
        void startWaterUpdate(int i, int j, int k, int l)
        {
            if (k < 0 && i > 0)
            {
                k += Game1.blocksHigh;
                i--;
            }
            else if (k >= Game1.blocksHigh && i < Game1.screensHigh - 1)
            {
                k -= Game1.blocksHigh;
                i++;
            }
            if (l < 0 && j > 0)
            {
                l += Game1.blocksWide;
                j--;
            }
            else if (l >= Game1.blocksWide && j < Game1.screensWide - 1)
            {
                l -= Game1.blocksWide;
                j++;
            }
            if (l >= Game1.blocksWide || k >= Game1.blocksHigh || l < 0 || k < 0)
            {
                return;
            }
            waterTimer = waterTimerDuration;
            activateWaterScreen(i, j);
        }

        /// <summary>
        /// Marks screen (i, j) for water work. Coordinates outside the world are ignored. A screen
        /// already held by an active entry returns with no change; otherwise processWater is set
        /// and the first free pool entry is claimed.
        /// </summary>
        public void activateWaterScreen(int i, int j)
        {
            if (i >= 0 && i < Game1.screensHigh && j >= 0 && j < Game1.screensWide)
            {
                for (int k = 0; k < waterScreens.Length; k++)
                {
                    if (waterScreens[k].active)
                    {
                        if (waterScreens[k].i == i && waterScreens[k].j == j)
                        {
                            return;
                        }
                    }
                }
                // Set before the search for a free entry, so it is on even when all ten entries
                // are busy and the request itself is dropped.
                processWater = true;
                for (int k = 0; k < waterScreens.Length; k++)
                {
                    if (!waterScreens[k].active)
                    {
                        waterScreens[k].activate(i, j);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame water step, called from update while processWater is true. Each active water
        /// screen updates once, and processWater ends true only if at least one entry is active.
        /// After water has run on two consecutive frames, elapsed time comes off waterTimer. When
        /// it runs out, the timer restarts, and unless some active entry reports elapsedCycles
        /// above 1, every entry is deactivated and processing stops.
        /// </summary>
        void updateWaterScreens(GameTime gameTime)
        {
            processWater = false;
            // WaterScreen.flowLeft is a static field shared by all water screens, flipped once per
            // call so they all alternate direction together. It is separate from this class's own
            // flowLeft.
            WaterScreen.flowLeft = !WaterScreen.flowLeft;

            for (int i = 0; i < waterScreens.Length; i++)
            {
                if (waterScreens[i].active)
                {
                    waterScreens[i].update();
                    processWater = true;
                }
            }

            if (processWater && wasProcessingWater)
            {
                // ElapsedGameTime.Milliseconds is the millisecond component of the frame time,
                // which equals the whole frame time for frames under a second. At 60 frames per
                // second about 16 ms come off each frame, so the 1000 ms window lasts about 63
                // frames.
                waterTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (waterTimer <= 0)
                {
                    waterTimer = waterTimerDuration;
                    processWater = false;
                    for (int i = 0; i < waterScreens.Length; i++)
                    {
                        if (waterScreens[i].active)
                        {
                            // A single active entry with more than one elapsed cycle keeps every
                            // entry running for another window.
                            if (waterScreens[i].elapsedCycles > 1)
                            {
                                processWater = true;
                                break;
                            }
                            
                        }
                    }
                    // Deactivates every pool entry, not only the active ones, so the next
                    // activateWaterScreen call starts from an empty pool.
                    if (!processWater)
                    {
                        for (int i = 0; i < waterScreens.Length; i++)
                        {
                            waterScreens[i].active = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a current at cell (k, l) of screen (i, j) along wire wireRef, using the first
        /// idle pool entry. current is set even when all 20 entries are busy and the request is
        /// dropped; updateCurrent then clears it on its next pass if nothing is active.
        /// </summary>
        public void newCurrent(int i, int j, int k, int l, int wireRef)
        {
            current = true;

            for (int i1 = 0; i1 < activeCurrents.Length; i1++)
            {
                if (!activeCurrents[i1].active)
                {
                    activeCurrents[i1].reallocateCurrent(i, j, k, l, wireRef);
                    break;
                }
            }
        }

        /// <summary>
        /// Updates every active current. The flag is cleared first and set again by any active
        /// entry, so once the last current ends, the scan stops until newCurrent runs again.
        /// </summary>
        void updateCurrent()
        {
            if (current)
            {
                current = false;
                for (int i = 0; i < activeCurrents.Length; i++)
                {
                    if (activeCurrents[i].active)
                    {
                        current = true;
                        activeCurrents[i].update();
                    }
                }
            }
        }

        /// <summary>
        /// Places camera i's tiles vertically from scratch, based on how far the view lies below
        /// ground level, and picks fresh textures for both rows of both layers. It also records the
        /// camera centre, so the next updateParallaxScrolling starts from here. It suits a camera
        /// jump, since updateParallaxScrolling only applies step-by-step movement.
        /// </summary>
        public void setParallaxScrolling( int i)
        {
            //set up layer 1 parallax textures
            float tempYReference;
            // Distance in world pixels from ground level to the bottom of a standard-size view
            // whose top is the camera area's top.
            tempYReference = Game1.cameraArray[i].getCameraArea.Top + Game1.standardSizeViewport.Height - Game1.groundLevel;
            // Converts that distance into layer 1 bands of Height / 0.8 world pixels each. Example
            // with a texture 720 high: one band is 900 world pixels, so a distance of 1350 gives
            // 1.5 bands.
            tempYReference /= parrallaxReferenceTexture.Height / layer1YMovementSpeed;
            int screenPosReference = (int)tempYReference;
            // The integer part, truncated toward zero, counts bands below ground. The fraction
            // says how far into the current band the view is, and it keeps the sign of the
            // distance.
            tempYReference %= 1;

            parallax1X1Y[i].Y = -(tempYReference * parrallaxReferenceTexture.Height);

            // For a negative fraction, meaning a view above ground, the tile would start below the
            // top edge, so one band is taken off and the tile is moved up a full height. Example:
            // -0.25 truncates to 0 and gives Y = +0.25 × Height; after this step the band is -1
            // and Y = -0.75 × Height. The result is a floor, which keeps the upper row's top at or
            // above 0.
            if (parallax1X1Y[i].Y > 0)
            {
                screenPosReference--;
                parallax1X1Y[i].Y -= parrallaxReferenceTexture.Height;
            }

            // All three columns of a row share one Y, and the lower row sits exactly one texture
            // height below the upper row.
            parallax2X1Y[i].Y = parallax1X1Y[i].Y;
            parallax3X1Y[i].Y = parallax1X1Y[i].Y;

            parallax1X2Y[i].Y = parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;
            parallax2X2Y[i].Y = parallax1X2Y[i].Y;
            parallax3X2Y[i].Y = parallax1X2Y[i].Y;

            // A band below 0 lies above ground level, so that row gets null textures and is not
            // drawn. Band 0 gets an unflipped small-hills or forest texture, and deeper bands get
            // one of two cave textures. Each column is chosen on its own with even odds.
            if (screenPosReference < 0)
            {
                parallaxTexture1X1Y[i] = null;
                parallaxTexture2X1Y[i] = null;
                parallaxTexture3X1Y[i] = null;
            }
            else if (screenPosReference == 0)
            {
                parallax1X1YFlip[i] = SpriteEffects.None;
                parallax2X1YFlip[i] = SpriteEffects.None;
                parallax3X1YFlip[i] = SpriteEffects.None;

                parallaxTexture1X1Y[i] = random.Next(0, 2) == 0? Background.smallHills : Background.forestLayer1Second;
                parallaxTexture2X1Y[i] = random.Next(0, 2) == 0? Background.smallHills : Background.forestLayer1Second;
                parallaxTexture3X1Y[i] = random.Next(0, 2) == 0? Background.smallHills : Background.forestLayer1Second;

            }
            else
            {
                parallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                parallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                parallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
            }

            // The lower row is one band deeper, so it tests screenPosReference + 1 against the
            // same three cases.
            if (screenPosReference + 1 < 0)
            {
                parallaxTexture1X2Y[i] = null;
                parallaxTexture2X2Y[i] = null;
                parallaxTexture3X2Y[i] = null;
            }
            else if (screenPosReference + 1 == 0)
            {
                parallax1X2YFlip[i] = SpriteEffects.None;
                parallax2X2YFlip[i] = SpriteEffects.None;
                parallax3X2YFlip[i] = SpriteEffects.None;

                parallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                parallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                parallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
            }
            else
            {
                parallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                parallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                parallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
            }

            //set up layer 2 parallax textures
            tempYReference = Game1.cameraArray[i].getCameraArea.Top + Game1.standardSizeViewport.Height + 160 - Game1.groundLevel;
            // Layer 2 repeats these steps with 160 world pixels added to the distance and a band
            // of Height / 0.55. With a 720-high texture, a band is about 1309 world pixels.
            tempYReference /= parrallaxReferenceTexture.Height / layer2YMovementSpeed;
            screenPosReference = (int)(tempYReference / 1);
            tempYReference %= 1;

            layer2Parallax1X1Y[i].Y = -tempYReference * parrallaxReferenceTexture.Height;

            if (layer2Parallax1X1Y[i].Y > 0)
            {
                screenPosReference--;
                layer2Parallax1X1Y[i].Y -= parrallaxReferenceTexture.Height;
            }

            layer2Parallax2X1Y[i].Y = layer2Parallax1X1Y[i].Y;
            layer2Parallax3X1Y[i].Y = layer2Parallax1X1Y[i].Y;

            layer2Parallax1X2Y[i].Y = layer2Parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;
            layer2Parallax2X2Y[i].Y = layer2Parallax1X2Y[i].Y;
            layer2Parallax3X2Y[i].Y = layer2Parallax1X2Y[i].Y;

            if (screenPosReference < 0)
            {
                layer2ParallaxTexture1X1Y[i] = null;
                layer2ParallaxTexture2X1Y[i] = null;
                layer2ParallaxTexture3X1Y[i] = null;
            }
            else if (screenPosReference == 0)
            {
                layer2ParallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                layer2ParallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                layer2ParallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
            }
            else
            {
                layer2ParallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                layer2ParallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                layer2ParallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
            }

            if (screenPosReference + 1 < 0)
            {
                layer2ParallaxTexture1X2Y[i] = null;
                layer2ParallaxTexture2X2Y[i] = null;
                layer2ParallaxTexture3X2Y[i] = null;
            }
            else if (screenPosReference + 1 == 0)
            {
                layer2ParallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                layer2ParallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                layer2ParallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
            }
            else
            {
                layer2ParallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                layer2ParallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                layer2ParallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
            }

            // Stores the camera centre, so the next updateParallaxScrolling only applies movement
            // made after this call.
            oldPosition[i] = Game1.cameraArray[i].getCentre;
        }

        /// <summary>
        /// Per-frame parallax for camera i. It shifts both layers by the camera's movement since
        /// oldPosition, scaled per layer, and moves any tile that has left the viewport bounds to
        /// the opposite side of its row or column. When a tile wraps vertically, textures are
        /// picked for the band it now shows.
        /// </summary>
        public void updateParallaxScrolling(int i)
        {
            // Half the camera bottom's distance below ground level, negated, minus the standard
            // viewport height scaled by the camera's parallaxYMod. Example: a bottom 400 below
            // ground, height 720 and parallaxYMod 0.5 give -200 - 360 = -560.
            cloudY[i] = (int)(-((Game1.cameraArray[i].getCameraArea.Bottom - Game1.groundLevel) * 0.5f) - (Game1.standardSizeViewport.Height * Game1.cameraArray[i].parallaxYMod));
            // Positive when the camera moved up. It is cast to int, so each frame's vertical shift
            // is a whole number of world pixels before the layer speed is applied.
            int yReference = (int)(oldPosition[i].Y - Game1.cameraArray[i].getCentre.Y);

            parallax1X1Y[i].Y += yReference * layer1YMovementSpeed;
            parallax2X1Y[i].Y = parallax1X1Y[i].Y;
            parallax3X1Y[i].Y = parallax1X1Y[i].Y;

            parallax1X2Y[i].Y += yReference * layer1YMovementSpeed;
            parallax2X2Y[i].Y = parallax1X2Y[i].Y;
            parallax3X2Y[i].Y = parallax1X2Y[i].Y;

            layer2Parallax1X1Y[i].Y += yReference * layer2YMovementSpeed;
            layer2Parallax2X1Y[i].Y = layer2Parallax1X1Y[i].Y;
            layer2Parallax3X1Y[i].Y = layer2Parallax1X1Y[i].Y;

            layer2Parallax1X2Y[i].Y += yReference * layer2YMovementSpeed;
            layer2Parallax2X2Y[i].Y = layer2Parallax1X2Y[i].Y;
            layer2Parallax3X2Y[i].Y = layer2Parallax1X2Y[i].Y;

            // Horizontal movement stays a float and is applied at 0.5 for layer 1 and 0.25 for
            // layer 2; each column's upper X is then copied to its lower tile.
            float xReference = (oldPosition[i].X - Game1.cameraArray[i].getCentre.X);

            parallax1X1Y[i].X += xReference * 0.5f;
            parallax1X2Y[i].X = parallax1X1Y[i].X;

            parallax2X1Y[i].X += xReference * 0.5f;
            parallax2X2Y[i].X = parallax2X1Y[i].X;

            parallax3X1Y[i].X += xReference * 0.5f;
            parallax3X2Y[i].X = parallax3X1Y[i].X;

            layer2Parallax1X1Y[i].X += xReference * 0.25f;
            layer2Parallax1X2Y[i].X = layer2Parallax1X1Y[i].X;

            layer2Parallax2X1Y[i].X += xReference * 0.25f;
            layer2Parallax2X2Y[i].X = layer2Parallax2X1Y[i].X;

            layer2Parallax3X1Y[i].X += xReference * 0.25f;
            layer2Parallax3X2Y[i].X = layer2Parallax3X1Y[i].X;

            // The columns form a ring 1, 2, 3. A column that is wholly past the left edge is
            // placed one width right of the column before it in the ring (1 after 3, 2 after 1, 3
            // after 2). The checks read neighbours' current X values, so a column moved earlier in
            // this frame is already in its new place.
            if (parallax1X1Y[i].X + parrallaxReferenceTexture.Width < 0)
            {
                parallax1X1Y[i].X = parallax3X1Y[i].X + parrallaxReferenceTexture.Width;
                parallax1X2Y[i].X = parallax1X1Y[i].X;
            }
            if (parallax2X1Y[i].X + parrallaxReferenceTexture.Width < 0)
            {
                parallax2X1Y[i].X = parallax1X1Y[i].X + parrallaxReferenceTexture.Width;
                parallax2X2Y[i].X = parallax2X1Y[i].X;
            }
            if (parallax3X1Y[i].X + parrallaxReferenceTexture.Width < 0)
            {
                parallax3X1Y[i].X = parallax2X1Y[i].X + parrallaxReferenceTexture.Width;
                parallax3X2Y[i].X = parallax3X1Y[i].X;
            }

            // Reverse case: a column starting past the right edge is placed one width left of the
            // column after it in the ring (1 before 2, 2 before 3, 3 before 1). This edge comes
            // from the graphics device viewport, while the vertical checks below use the camera's
            // viewport height.
            if (parallax1X1Y[i].X > Game1.graphics.GraphicsDevice.Viewport.Bounds.Right)
            {
                parallax1X1Y[i].X = parallax2X1Y[i].X - parrallaxReferenceTexture.Width;
                parallax1X2Y[i].X = parallax1X1Y[i].X;
            }
            if (parallax2X1Y[i].X > Game1.graphics.GraphicsDevice.Viewport.Bounds.Right)
            {
                parallax2X1Y[i].X = parallax3X1Y[i].X - parrallaxReferenceTexture.Width;
                parallax2X2Y[i].X = parallax2X1Y[i].X;
            }
            if (parallax3X1Y[i].X > Game1.graphics.GraphicsDevice.Viewport.Bounds.Right)
            {
                parallax3X1Y[i].X = parallax1X1Y[i].X - parrallaxReferenceTexture.Width;
                parallax3X2Y[i].X = parallax3X1Y[i].X;
            }

            // Vertical recycling for layer 1's upper row. When it is wholly above the top edge, it
            // moves one height below the lower row and takes textures for the band at the bottom
            // of the view. When its top is below the camera viewport's height, it moves one height
            // above the lower row and takes textures for the band at the top.
            if (parallax1X1Y[i].Y + parrallaxReferenceTexture.Height < 0)
            {
                parallax1X1Y[i].Y = parallax1X2Y[i].Y + parrallaxReferenceTexture.Height;
                parallax2X1Y[i].Y = parallax1X1Y[i].Y;
                parallax3X1Y[i].Y = parallax1X1Y[i].Y;

                // false asks layer1ScreensFromGround for the band one band-height past the bottom
                // of the standard view, matching the move below the other row.
                int screenNo = layer1ScreensFromGround(i, false);

                if (screenNo < 0)
                {
                    parallaxTexture1X1Y[i] = null;
                    parallaxTexture2X1Y[i] = null;
                    parallaxTexture3X1Y[i] = null;
                }
                else if (screenNo == 0)
                {
                    parallax1X1YFlip[i] = SpriteEffects.None;
                    parallax2X1YFlip[i] = SpriteEffects.None;
                    parallax3X1YFlip[i] = SpriteEffects.None;

                    parallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                    parallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                    parallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                }
                else
                {
                    // Cave bands also get a random flip per column: 0 gives none, 1 horizontal and
                    // 2 vertical, each with one chance in three.
                    int flip = random.Next(0, 3);
                    parallax1X1YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    flip = random.Next(0, 3);
                    parallax2X1YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    flip = random.Next(0, 3);
                    parallax3X1YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    parallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                    parallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                    parallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                }
            }
            else if (parallax1X1Y[i].Y > Game1.cameraArray[i].viewport.Height)
            {
                parallax1X1Y[i].Y = parallax1X2Y[i].Y - parrallaxReferenceTexture.Height;
                parallax2X1Y[i].Y = parallax1X1Y[i].Y;
                parallax3X1Y[i].Y = parallax1X1Y[i].Y;

                // true asks for the band at the top edge of the standard view, matching the move
                // above the other row.
                int screenNo = layer1ScreensFromGround(i, true);

                if (screenNo < 0)
                {
                    parallaxTexture1X1Y[i] = null;
                    parallaxTexture2X1Y[i] = null;
                    parallaxTexture3X1Y[i] = null;
                }
                else if (screenNo == 0)
                {
                    parallax1X1YFlip[i] = SpriteEffects.None;
                    parallax2X1YFlip[i] = SpriteEffects.None;
                    parallax3X1YFlip[i] = SpriteEffects.None;

                    parallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                    parallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                    parallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                }
                else
                {
                    int flip = random.Next(0, 3);
                    parallax1X1YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    flip = random.Next(0, 3);
                    parallax2X1YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    flip = random.Next(0, 3);
                    parallax3X1YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    parallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                    parallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                    parallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                }
            }

            // The lower row wraps the same way, with the upper row as its partner, so after any
            // wrap the two rows sit one height apart.
            if (parallax1X2Y[i].Y + parrallaxReferenceTexture.Height < 0)
            {
                parallax1X2Y[i].Y = parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;
                parallax2X2Y[i].Y = parallax1X2Y[i].Y;
                parallax3X2Y[i].Y = parallax1X2Y[i].Y;

                int screenNo = layer1ScreensFromGround(i, false);


                if (screenNo < 0)
                {
                    parallaxTexture1X2Y[i] = null;
                    parallaxTexture2X2Y[i] = null;
                    parallaxTexture3X2Y[i] = null;
                }
                else if (screenNo == 0)
                {
                    parallax1X2YFlip[i] = SpriteEffects.None;
                    parallax2X2YFlip[i] = SpriteEffects.None;
                    parallax3X2YFlip[i] = SpriteEffects.None;

                    parallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                    parallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                    parallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                }
                else
                {
                    int flip = random.Next(0, 3);
                    parallax1X2YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    flip = random.Next(0, 3);
                    parallax2X2YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    flip = random.Next(0, 3);
                    parallax3X2YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    parallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                    parallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                    parallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                }
            }
            else if (parallax1X2Y[i].Y > Game1.cameraArray[i].viewport.Height)
            {
                parallax1X2Y[i].Y = parallax1X1Y[i].Y - parrallaxReferenceTexture.Height;
                parallax2X2Y[i].Y = parallax1X2Y[i].Y;
                parallax3X2Y[i].Y = parallax1X2Y[i].Y;

                int screenNo = layer1ScreensFromGround(i, true);


                if (screenNo < 0)
                {
                    parallaxTexture1X2Y[i] = null;
                    parallaxTexture2X2Y[i] = null;
                    parallaxTexture3X2Y[i] = null;
                }
                else if (screenNo == 0)
                {
                    parallax1X2YFlip[i] = SpriteEffects.None;
                    parallax2X2YFlip[i] = SpriteEffects.None;
                    parallax3X2YFlip[i] = SpriteEffects.None;

                    parallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                    parallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                    parallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.smallHills : Background.forestLayer1Second;
                }
                else
                {
                    int flip = random.Next(0, 3);
                    parallax1X2YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    flip = random.Next(0, 3);
                    parallax2X2YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    flip = random.Next(0, 3);
                    parallax3X2YFlip[i] = flip == 0 ? SpriteEffects.None : (flip == 1 ? SpriteEffects.FlipHorizontally : SpriteEffects.FlipVertically);

                    parallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                    parallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                    parallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer1 : Background.caveLayer1alt;
                }
            }

            // Layer 2 horizontal recycling uses the same ring as layer 1, tested against the
            // graphics device viewport's right edge.
            if (layer2Parallax1X1Y[i].X + parrallaxReferenceTexture.Width < 0)
            {
                layer2Parallax1X1Y[i].X = layer2Parallax3X1Y[i].X + parrallaxReferenceTexture.Width;
                layer2Parallax1X2Y[i].X = layer2Parallax1X1Y[i].X;
            }
            if (layer2Parallax2X1Y[i].X + parrallaxReferenceTexture.Width < 0)
            {
                layer2Parallax2X1Y[i].X = layer2Parallax1X1Y[i].X + parrallaxReferenceTexture.Width;
                layer2Parallax2X2Y[i].X = layer2Parallax2X1Y[i].X;
            }
            if (layer2Parallax3X1Y[i].X + parrallaxReferenceTexture.Width < 0)
            {
                layer2Parallax3X1Y[i].X = layer2Parallax2X1Y[i].X + parrallaxReferenceTexture.Width;
                layer2Parallax3X2Y[i].X = layer2Parallax3X1Y[i].X;
            }

            if (layer2Parallax1X1Y[i].X > Game1.graphics.GraphicsDevice.Viewport.Bounds.Right)
            {
                layer2Parallax1X1Y[i].X = layer2Parallax2X1Y[i].X - parrallaxReferenceTexture.Width;
                layer2Parallax1X2Y[i].X = layer2Parallax1X1Y[i].X;
            }
            if (layer2Parallax2X1Y[i].X > Game1.graphics.GraphicsDevice.Viewport.Bounds.Right)
            {
                layer2Parallax2X1Y[i].X = layer2Parallax3X1Y[i].X - parrallaxReferenceTexture.Width;
                layer2Parallax2X2Y[i].X = layer2Parallax2X1Y[i].X;
            }
            if (layer2Parallax3X1Y[i].X > Game1.graphics.GraphicsDevice.Viewport.Bounds.Right)
            {
                layer2Parallax3X1Y[i].X = layer2Parallax1X1Y[i].X - parrallaxReferenceTexture.Width;
                layer2Parallax3X2Y[i].X = layer2Parallax3X1Y[i].X;
            }

            // Layer 2 vertical wrap mirrors layer 1's, with layer2ScreensFromGround choosing the
            // band, largeHills or forest textures at band 0 and no flips at any depth.
            if (layer2Parallax1X1Y[i].Y + parrallaxReferenceTexture.Height < 0)
            {
                layer2Parallax1X1Y[i].Y = layer2Parallax1X2Y[i].Y + parrallaxReferenceTexture.Height;
                layer2Parallax2X1Y[i].Y = layer2Parallax1X1Y[i].Y;
                layer2Parallax3X1Y[i].Y = layer2Parallax1X1Y[i].Y;

                int screenNo = layer2ScreensFromGround(i, false);

                if (screenNo < 0)
                {
                    layer2ParallaxTexture1X1Y[i] = null;
                    layer2ParallaxTexture2X1Y[i] = null;
                    layer2ParallaxTexture3X1Y[i] = null;
                }
                else if (screenNo == 0)
                {
                    layer2ParallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                    layer2ParallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                    layer2ParallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                }
                else
                {
                    layer2ParallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                    layer2ParallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                    layer2ParallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                }
            }
            else if (layer2Parallax1X1Y[i].Y > Game1.cameraArray[i].viewport.Height)
            {
                layer2Parallax1X1Y[i].Y = layer2Parallax1X2Y[i].Y - parrallaxReferenceTexture.Height;
                layer2Parallax2X1Y[i].Y = layer2Parallax1X1Y[i].Y;
                layer2Parallax3X1Y[i].Y = layer2Parallax1X1Y[i].Y;

                int screenNo = layer2ScreensFromGround(i, true);


                if (screenNo < 0)
                {
                    layer2ParallaxTexture1X1Y[i] = null;
                    layer2ParallaxTexture2X1Y[i] = null;
                    layer2ParallaxTexture3X1Y[i] = null;
                }
                else if (screenNo == 0)
                {
                    layer2ParallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                    layer2ParallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                    layer2ParallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                }
                else
                {
                    layer2ParallaxTexture1X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                    layer2ParallaxTexture2X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                    layer2ParallaxTexture3X1Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                }
            }

            if (layer2Parallax1X2Y[i].Y + parrallaxReferenceTexture.Height < 0)
            {
                layer2Parallax1X2Y[i].Y = layer2Parallax1X1Y[i].Y + parrallaxReferenceTexture.Height;
                layer2Parallax2X2Y[i].Y = layer2Parallax1X2Y[i].Y;
                layer2Parallax3X2Y[i].Y = layer2Parallax1X2Y[i].Y;

                int screenNo = layer2ScreensFromGround(i, false);


                if (screenNo < 0)
                {
                    layer2ParallaxTexture1X2Y[i] = null;
                    layer2ParallaxTexture2X2Y[i] = null;
                    layer2ParallaxTexture3X2Y[i] = null;
                }
                else if (screenNo == 0)
                {
                    layer2ParallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                    layer2ParallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                    layer2ParallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                }
                else
                {
                    layer2ParallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                    layer2ParallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                    layer2ParallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                }
            }
            else if (layer2Parallax1X2Y[i].Y > Game1.cameraArray[i].viewport.Height)
            {
                layer2Parallax1X2Y[i].Y = layer2Parallax1X1Y[i].Y - parrallaxReferenceTexture.Height;
                layer2Parallax2X2Y[i].Y = layer2Parallax1X2Y[i].Y;
                layer2Parallax3X2Y[i].Y = layer2Parallax1X2Y[i].Y;

                int screenNo = layer2ScreensFromGround(i, true);


                if (screenNo < 0)
                {
                    layer2ParallaxTexture1X2Y[i] = null;
                    layer2ParallaxTexture2X2Y[i] = null;
                    layer2ParallaxTexture3X2Y[i] = null;
                }
                else if (screenNo == 0)
                {
                    layer2ParallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                    layer2ParallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                    layer2ParallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.largeHills : Background.forestLayer2Second;
                }
                else
                {
                    layer2ParallaxTexture1X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                    layer2ParallaxTexture2X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                    layer2ParallaxTexture3X2Y[i] = random.Next(0, 2) == 0 ? Background.caveLayer2 : Background.caveLayer2alt;
                }
            }

            // Must stay last, because every shift above is measured against the centre stored here
            // on the previous call.
            oldPosition[i] = Game1.cameraArray[i].getCentre;
        }

        /// <summary>
        /// Band index at one edge of camera i's standard-size view for layer 1. true measures at
        /// the top edge, and false measures one band-height past the bottom edge. Negative results
        /// lie above ground level, and 0 is the band that starts at ground level.
        /// </summary>
        int layer1ScreensFromGround(int i, bool top)
        {
            float tempYReference;
            if (top)
            {
                // Top edge: the camera area's centre minus half the standard view height, measured
                // from ground level. The halving is integer division.
                tempYReference = Game1.cameraArray[i].getCameraArea.Center.Y - Game1.standardSizeViewport.Height/2 - Game1.groundLevel;
            }
            else
            {
                // Bottom: the centre plus half the standard view plus one band of Height / 0.8, so
                // the result names the band just past the bottom edge.
                tempYReference = Game1.cameraArray[i].getCameraArea.Center.Y + Game1.standardSizeViewport.Height/2 + parrallaxReferenceTexture.Height / layer1YMovementSpeed - Game1.groundLevel;
            }

            tempYReference /= parrallaxReferenceTexture.Height / layer1YMovementSpeed;

            // t / 1 is t itself and t % 1 is its signed fraction, so the cast sees t plus its
            // fraction. That rounds to the nearest band, with halves going away from zero.
            // Examples: 2.3 gives 2.6 and then 2; 2.5 gives 3.0 and 3; -0.6 gives -1.2 and -1;
            // -0.3 gives -0.6 and 0.
            return (int)(tempYReference / 1 + tempYReference % 1);

        }

        /// <summary>
        /// Same as layer1ScreensFromGround, but with layer 2's band of Height / 0.55 world pixels.
        /// </summary>
        int layer2ScreensFromGround(int i, bool top)
        {
            float tempYReference;
            if (top)
            {
                tempYReference = Game1.cameraArray[i].getCameraArea.Center.Y - Game1.standardSizeViewport.Height/2  - Game1.groundLevel;
            }
            else
            {
                tempYReference = Game1.cameraArray[i].getCameraArea.Center.Y + Game1.standardSizeViewport.Height/2 + parrallaxReferenceTexture.Height / layer2YMovementSpeed - Game1.groundLevel;
            }
            tempYReference /= parrallaxReferenceTexture.Height / layer2YMovementSpeed;

            return (int)(tempYReference / 1 + tempYReference % 1);

        }

        /// <summary>
        /// Finds the screen that holds each active player's camera centre. If any player has
        /// crossed into a new screen, it rewrites that player's nine log entries, remaps the slot
        /// pool and relights every active slot.
        /// </summary>
        void locateScreenPlayer(Player[] player, World world)
        {
            bool updateScreens = false;
            for (int j = 0; j < player.Length; j++)
            {
                if (player[j].active)
                {
                    // Integer division of the camera area's centre by the screen size. Example:
                    // centre Y 1500 with screenHeight 720 gives 2.
                    int currentI = (Game1.cameraArray[j].getCameraArea.Center.Y) / Game1.screenHeight;
                    // A camera outside the world returns from the whole method, so later players
                    // are not checked and no remap happens this frame, even if an earlier player
                    // changed screen.
                    if (currentI < 0 || currentI >= Game1.screensHigh)
                    {
                        return;
                    }
                    int currentJ = (Game1.cameraArray[j].getCameraArea.Center.X) / Game1.screenWidth;
                    if (currentJ < 0 || currentJ >= Game1.screensWide)
                    {
                        return;
                    }
                    // Only a change of the centre screen rewrites the log, so a camera that stays
                    // inside one screen costs no remap.
                    if (player[j].activeScreenLog[0].i != currentI || player[j].activeScreenLog[0].j != currentJ)
                    {
                        updateScreens = true;
                        player[j].activeScreenLog[0].i = currentI;
                        player[j].activeScreenLog[0].j = currentJ;
                        player[j].activeScreenLog[0].active = false;
                        // Entry 0 holds the centre, and entries 1 to 8 hold the eight surrounding
                        // offsets row by row, from (-1, -1) to (+1, +1), skipping the centre. All
                        // start inactive for organiseScreensMultiplayer to fill in. Entries can
                        // lie outside the world, and reallocation skips them.
                        player[j].activeScreenLog[1].i = currentI - 1;
                        player[j].activeScreenLog[1].j = currentJ - 1;
                        player[j].activeScreenLog[1].active = false;
                        player[j].activeScreenLog[2].i = currentI - 1;
                        player[j].activeScreenLog[2].j = currentJ;
                        player[j].activeScreenLog[2].active = false;
                        player[j].activeScreenLog[3].i = currentI - 1;
                        player[j].activeScreenLog[3].j = currentJ + 1;
                        player[j].activeScreenLog[3].active = false;
                        player[j].activeScreenLog[4].i = currentI;
                        player[j].activeScreenLog[4].j = currentJ - 1;
                        player[j].activeScreenLog[4].active = false;
                        player[j].activeScreenLog[5].i = currentI;
                        player[j].activeScreenLog[5].j = currentJ + 1;
                        player[j].activeScreenLog[5].active = false;
                        player[j].activeScreenLog[6].i = currentI + 1;
                        player[j].activeScreenLog[6].j = currentJ - 1;
                        player[j].activeScreenLog[6].active = false;
                        player[j].activeScreenLog[7].i = currentI + 1;
                        player[j].activeScreenLog[7].j = currentJ;
                        player[j].activeScreenLog[7].active = false;
                        player[j].activeScreenLog[8].i = currentI + 1;
                        player[j].activeScreenLog[8].j = currentJ + 1;
                        player[j].activeScreenLog[8].active = false;
                    }

                }
            }
            // Remap order: decide which slots stay loaded, load missing screens into freed slots,
            // then recompute ambient and static lighting for the new set.
            if (updateScreens)
            {
                organiseScreensMultiplayer();
                reallocateScreensMultiplayer();
                updateAmbientLighting();
                updateStaticLighting();
            }
        }

        /// <summary>
        /// Keeps a slot active only if its i and j equal some entry in some active player's log,
        /// and marks each matched entry active so that screen is not loaded again. A slot shared by
        /// two players marks one entry in each player's log.
        /// </summary>
        void organiseScreensMultiplayer()
        {
            //organise screens
            for (int j = 0; j < activeScreenArray.Length; j++)
            {
                bool tempBool = false;
                for (int i = 0; i < Game1.players.Length; i++)
                {
                    if (Game1.players[i].active)
                    {
                        for (int k = 0; k < Game1.players[i].activeScreenLog.Length; k++)
                        {
                            if (activeScreenArray[j].i == Game1.players[i].activeScreenLog[k].i && activeScreenArray[j].j == Game1.players[i].activeScreenLog[k].j)
                            {
                                tempBool = true;
                                Game1.players[i].activeScreenLog[k].active = true;
                                break;
                            }
                        }

                    }
                }
                // Slots that no active player needs become inactive here and are then free for
                // reallocateScreensMultiplayer.
                activeScreenArray[j].active = tempBool;
            }
        }

        /// <summary>
        /// Loads each log entry that is still missing into the first inactive slot, one player
        /// after another. If no inactive slot is left, the entry stays inactive and that screen
        /// isn't loaded.
        /// </summary>
        void reallocateScreensMultiplayer()
        {
            for (int i = 0; i < Game1.players.Length; i++)
            {
                if (Game1.players[i].active)
                {
                    for (int k = 0; k < Game1.players[i].activeScreenLog.Length; k++)
                    {
                        // For the second and later players, an entry may match a slot that an
                        // earlier player loaded during this same call, which
                        // organiseScreensMultiplayer could not see. This check keeps that screen
                        // from being loaded twice. Index 0 skips it because no earlier player has
                        // loaded anything yet in this call.
                        if (i > 0)
                        {
                            if (!Game1.players[i].activeScreenLog[k].active)
                            {
                                for (int j = 0; j < activeScreenArray.Length; j++)
                                {
                                    if (activeScreenArray[j].active)
                                    {
                                        if (Game1.players[i].activeScreenLog[k].i == activeScreenArray[j].i && Game1.players[i].activeScreenLog[k].j == activeScreenArray[j].j)
                                        {
                                            Game1.players[i].activeScreenLog[k].active = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // An entry still uncovered takes the first inactive slot found.
                        if (!Game1.players[i].activeScreenLog[k].active)
                        {
                            for (int j = 0; j < activeScreenArray.Length; j++)
                            {
                                if (!activeScreenArray[j].active)
                                {
                                    // Entries outside the world, with a row or column below 0 or
                                    // past the last screen, are never loaded and stay inactive.
                                    if (Game1.players[i].activeScreenLog[k].i >= 0 && Game1.players[i].activeScreenLog[k].i < Game1.screensHigh)
                                    {
                                        if (Game1.players[i].activeScreenLog[k].j >= 0 && Game1.players[i].activeScreenLog[k].j < Game1.screensWide)
                                        {
                                            activeScreenArray[j].reallocate(Game1.players[i].activeScreenLog[k].i, Game1.players[i].activeScreenLog[k].j);
                                            Game1.players[i].activeScreenLog[k].active = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Full initial load for all active players. It rebuilds every log around the camera
        /// centre, empties all 36 slots, loads each needed screen, then runs a parallax update for
        /// each player. Unlike locateScreenPlayer it does not relight. If a camera is outside the
        /// world, it returns before clearing any slot.
        /// </summary>
        public void setUpScreensMultiplayer()
        {
            for (int i = 0; i < Game1.players.Length; i++)
            {
                if (Game1.players[i].active)
                {
                    // Uses the float camera centre, truncated toward zero, rather than the integer
                    // centre of the camera area that locateScreenPlayer uses.
                    int currentI = (int)(Game1.cameraArray[i].getCentre.Y / Game1.screenHeight);
                    if (currentI < 0 || currentI >= Game1.screensHigh)
                    {
                        return;
                    }
                    int currentJ = (int)(Game1.cameraArray[i].getCentre.X / Game1.screenWidth);
                    if (currentJ < 0 || currentJ >= Game1.screensWide)
                    {
                        return;
                    }

                    Game1.players[i].activeScreenLog[0].i = currentI;
                    Game1.players[i].activeScreenLog[0].j = currentJ;
                    Game1.players[i].activeScreenLog[0].active = false;
                    Game1.players[i].activeScreenLog[1].i = currentI - 1;
                    Game1.players[i].activeScreenLog[1].j = currentJ - 1;
                    Game1.players[i].activeScreenLog[1].active = false;
                    Game1.players[i].activeScreenLog[2].i = currentI - 1;
                    Game1.players[i].activeScreenLog[2].j = currentJ;
                    Game1.players[i].activeScreenLog[2].active = false;
                    Game1.players[i].activeScreenLog[3].i = currentI - 1;
                    Game1.players[i].activeScreenLog[3].j = currentJ + 1;
                    Game1.players[i].activeScreenLog[3].active = false;
                    Game1.players[i].activeScreenLog[4].i = currentI;
                    Game1.players[i].activeScreenLog[4].j = currentJ - 1;
                    Game1.players[i].activeScreenLog[4].active = false;
                    Game1.players[i].activeScreenLog[5].i = currentI;
                    Game1.players[i].activeScreenLog[5].j = currentJ + 1;
                    Game1.players[i].activeScreenLog[5].active = false;
                    Game1.players[i].activeScreenLog[6].i = currentI + 1;
                    Game1.players[i].activeScreenLog[6].j = currentJ - 1;
                    Game1.players[i].activeScreenLog[6].active = false;
                    Game1.players[i].activeScreenLog[7].i = currentI + 1;
                    Game1.players[i].activeScreenLog[7].j = currentJ;
                    Game1.players[i].activeScreenLog[7].active = false;
                    Game1.players[i].activeScreenLog[8].i = currentI + 1;
                    Game1.players[i].activeScreenLog[8].j = currentJ + 1;
                    Game1.players[i].activeScreenLog[8].active = false;
                }
            }

            // Setting i and j to -1, along with clearing active, keeps lookups that ignore the
            // active flag, such as updateBlockTexture and applyMovingLight, from matching a real
            // screen.
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                activeScreenArray[i].i = -1;
                activeScreenArray[i].j = -1;
                activeScreenArray[i].active = false;
            }

            for (int i = 0; i < Game1.players.Length; i++)
            {
                if (Game1.players[i].active)
                {
                    for (int k = 0; k < Game1.players[i].activeScreenLog.Length; k++)
                    {
                        // Same duplicate check as in reallocateScreensMultiplayer: later players
                        // first look for their screen among slots already loaded in this pass.
                        if (i > 0)
                        {
                            if (!Game1.players[i].activeScreenLog[k].active)
                            {
                                for (int j = 0; j < activeScreenArray.Length; j++)
                                {
                                    if (activeScreenArray[j].active)
                                    {
                                        if (Game1.players[i].activeScreenLog[k].i == activeScreenArray[j].i && Game1.players[i].activeScreenLog[k].j == activeScreenArray[j].j)
                                        {
                                            Game1.players[i].activeScreenLog[k].active = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (!Game1.players[i].activeScreenLog[k].active)
                        {
                            for (int j = 0; j < activeScreenArray.Length; j++)
                            {
                                if (!activeScreenArray[j].active)
                                {
                                    if (Game1.players[i].activeScreenLog[k].i >= 0 && Game1.players[i].activeScreenLog[k].i < Game1.screensHigh)
                                    {
                                        if (Game1.players[i].activeScreenLog[k].j >= 0 && Game1.players[i].activeScreenLog[k].j < Game1.screensWide)
                                        {
                                            activeScreenArray[j].reallocate(Game1.players[i].activeScreenLog[k].i, Game1.players[i].activeScreenLog[k].j);
                                            Game1.players[i].activeScreenLog[k].active = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Runs the step-by-step parallax update with whatever oldPosition holds;
                    // setParallaxScrolling is not called here.
                    updateParallaxScrolling(i);
                }
            }
        }

        /// <summary>
        /// Chooses the block the player is aiming at and writes player.activeBlockRef as screen
        /// row, screen column, block row and block column, along with player.activeRect. With the
        /// action guide active, the block under the guide's centre is used. Otherwise, with a
        /// weapon equipped, a short search runs on that weapon's layer, in the direction given by
        /// the left stick or by the way the head faces.
        /// </summary>
        public void updateActiveBlock(Player player, GamePadState pad)
        {
            // Cleared every frame. Only a search that finds a block on an interactable screen sets
            // it again.
            player.getActionGuide.autoAim = false;

            if (player.getActionGuide.active)
            {
                // Screen indices come from the guide's centre by division by whole screens, the
                // same scheme locateScreenPlayer uses.
                player.activeBlockRef[0] = player.getActionGuide.getActionGuideRect.Center.Y / Game1.screenHeight;
                player.activeBlockRef[1] = player.getActionGuide.getActionGuideRect.Center.X / Game1.screenWidth;

                // Count() from System.Linq gives the array length here.
                for (int i = 0; i < activeScreenArray.Count(); i++)
                {
                    if (player.activeBlockRef[0] == activeScreenArray[i].i)
                    {
                        if (player.activeBlockRef[1] == activeScreenArray[i].j)
                        {
                            // Block row and column inside that screen: the offset from the slot's
                            // screenRect corner, divided by the block size. Example: a centre 100
                            // pixels below the screen top with blockY 40 gives row 2.
                            player.activeBlockRef[2] = Math.Abs(activeScreenArray[i].screenRect.Y - player.getActionGuide.getActionGuideRect.Center.Y) / Game1.blockY;
                            player.activeBlockRef[3] = Math.Abs(activeScreenArray[i].screenRect.X - player.getActionGuide.getActionGuideRect.Center.X) / Game1.blockX;

                            // activeRect is only updated when all four indices are inside the
                            // world and the screen. If no loaded slot matches, only the two screen
                            // indices change.
                            if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                            {
                                player.activeRect = activeScreenArray[i].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                            }

                            return;
                        }
                    }
                }
            }
            else if (player.weaponEquipped)
            {
                // The weapon type decides which layer is searched: pickaxe uses layer 0 through
                // getBlockTypePlayerHit, then axe uses layer 1, mallet layer 2 and mechanic layer
                // 3. Other types search nothing.
                type = player.usingLeftWeapon ? player.getLeftWeapon.weaponType : player.getRightWeapon.weaponType;

                // Left stick below -0.5 searches under the feet and above 0.5 searches over the
                // head, since XNA reports stick Y as positive for up.
                if (pad.ThumbSticks.Left.Y < -0.5)
                {
                    if (type == GenericWeapon.WeaponType.axe)
                    {
                        selectBottomBlockAxe(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mallet)
                    {
                        selectBottomBlockMallet(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.pickaxe)
                    {
                        selectBottomBlockPick(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mechanic)
                    {
                        selectBottomBlockMechanic(player, Game1.gameWorld, Game1.particleList);
                    }
                }
                else if (pad.ThumbSticks.Left.Y > 0.5)
                {
                    if (type == GenericWeapon.WeaponType.axe)
                    {
                        selectTopBlockAxe(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mallet)
                    {
                        selectTopBlockMallet(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.pickaxe)
                    {
                        selectTopBlockPick(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mechanic)
                    {
                        selectTopBlockMechanic(player, Game1.gameWorld, Game1.particleList);
                    }
                }
                else if (player.headFlip == SpriteEffects.None)
                {
                    // With the stick near the centre, SpriteEffects.None on the head counts as
                    // facing right and any flip counts as facing left.
                    if (type == GenericWeapon.WeaponType.axe)
                    {
                        selectRightBlockAxe(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mallet)
                    {
                        selectRightBlockMallet(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.pickaxe)
                    {
                        selectRightBlockPick(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mechanic)
                    {
                        selectRightBlockMechanic(player, Game1.gameWorld, Game1.particleList);
                    }
                }
                else
                {
                    if (type == GenericWeapon.WeaponType.axe)
                    {
                        selectLeftBlockAxe(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mallet)
                    {
                        selectLeftBlockMallet(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.pickaxe)
                    {
                        selectLeftBlockPick(player, Game1.gameWorld, Game1.particleList);
                    }
                    else if (type == GenericWeapon.WeaponType.mechanic)
                    {
                        selectLeftBlockMechanic(player, Game1.gameWorld, Game1.particleList);
                    }
                }
            }

        }

        /// <summary>
        /// Searches a window 2 rows by 3 columns, starting one block left of the floor rectangle's
        /// corner and going down row by row, left to right, for the first non-empty layer 0 hit.
        /// Crossing a screen edge moves to the next screen and restarts the block index at 0. A hit
        /// sets activeBlockRef and activeRect. If the hit's screen is interactable, autoAim is set
        /// and the search ends; otherwise the search continues, and a later hit overwrites the
        /// reference.
        /// </summary>
        void selectBottomBlockPick(Player player, World world, ParticleList particleList)
        {
            int i = player.floorRect.Y / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            // The starting column is one block left of the floor rectangle's X, so the three
            // columns are the block to its left and the two from its X onward.
            int j = (player.floorRect.X - Game1.blockX) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            // Position inside the screen, in blocks. For non-negative positions, i × screenHeight
            // never exceeds Y, so Abs just gives the offset. Example: Y 1000, screenHeight 720 and
            // blockY 40 give i = 1 and k = (1000 − 720) / 40 = 7.
            int k = (Math.Abs((Game1.screenHeight * i) - player.floorRect.Y)) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.floorRect.X - Game1.blockX)) / Game1.blockX;

            // m is the window width in columns and n its height in rows.
            int m = 3;
            int n = 2;

            for (int o = n, tileI = k, screenI = i; o > 0; o--, tileI++)
            {
                int p = m;
                int q = l;
                int r = j;

                // Only a crossing into the screen below is handled, at most once per row step.
                if (tileI > Game1.blocksHigh - 1)
                {
                    screenI++;
                    tileI = 0;
                }

                for (; p > 0; p--, q++)
                {
                    // r starts over at j for each row, so every row begins in the starting screen
                    // column.
                    if (q > Game1.blocksWide - 1)
                    {
                        r++;
                        q = 0;
                    }

                    // getBlockTypePlayerHit decides what a pickaxe can target; any positive value
                    // counts as a hit.
                    if (world.getBlockTypePlayerHit(screenI, r, tileI, q, 0) > 0)
                    {
                        // The screen indices are written before a loaded slot is found. If none
                        // matches, they stay changed while the block indices keep their old
                        // values.
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = r;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = tileI;
                                    player.activeBlockRef[3] = q;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    // A hit on a non-interactable screen leaves autoAim off and
                                    // lets the loop go on looking.
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same window and rules as selectBottomBlockPick, but tests the item layer (1) with
        /// getBlockReference, so an axe finds items and trees under the feet.
        /// </summary>
        void selectBottomBlockAxe(Player player, World world, ParticleList particleList)
        {
            int i = player.floorRect.Y / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.floorRect.X - Game1.blockX) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - player.floorRect.Y)) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.floorRect.X - Game1.blockX)) / Game1.blockX;

            int m = 3;
            int n = 2;

            for (int o = n, tileI = k, screenI = i; o > 0; o--, tileI++)
            {
                int p = m;
                int q = l;
                int r = j;

                if (tileI > Game1.blocksHigh - 1)
                {
                    screenI++;
                    tileI = 0;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksWide - 1)
                    {
                        r++;
                        q = 0;
                    }

                    // Any positive item-layer value counts as a target.
                    if (world.getBlockReference(screenI, r, tileI, q, 1) > 0)
                    {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = r;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = tileI;
                                    player.activeBlockRef[3] = q;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same downward window as the other bottom searches, testing the background layer (2).
        /// </summary>
        void selectBottomBlockMallet(Player player, World world, ParticleList particleList)
        {
            int i = player.floorRect.Y / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.floorRect.X - Game1.blockX) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - player.floorRect.Y)) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.floorRect.X - Game1.blockX)) / Game1.blockX;

            int m = 3;
            int n = 2;

            for (int o = n, tileI = k, screenI = i; o > 0; o--, tileI++)
            {
                int p = m;
                int q = l;
                int r = j;

                if (tileI > Game1.blocksHigh - 1)
                {
                    screenI++;
                    tileI = 0;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksWide - 1)
                    {
                        r++;
                        q = 0;
                    }

                    // Any positive background value counts as a target.
                    if (world.getBlockReference(screenI, r, tileI, q, 2) > 0)
                    {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = r;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = tileI;
                                    player.activeBlockRef[3] = q;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same downward window as the other bottom searches, testing the mechanic layer (3).
        /// </summary>
        void selectBottomBlockMechanic(Player player, World world, ParticleList particleList)
        {
            int i = player.floorRect.Y / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.floorRect.X - Game1.blockX) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - player.floorRect.Y)) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.floorRect.X - Game1.blockX)) / Game1.blockX;

            int m = 3;
            int n = 2;

            for (int o = n, tileI = k, screenI = i; o > 0; o--, tileI++)
            {
                int p = m;
                int q = l;
                int r = j;

                if (tileI > Game1.blocksHigh - 1)
                {
                    screenI++;
                    tileI = 0;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksWide - 1)
                    {
                        r++;
                        q = 0;
                    }

                    // Any positive mechanic value counts as a target.
                    if (world.getBlockReference(screenI, r, tileI, q, 3) > 0)
                    {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = r;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = tileI;
                                    player.activeBlockRef[3] = q;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches upward from one block above the bounding rectangle's top and one block left of
        /// its left edge: 2 rows going up, with 3 columns going right in each, on layer 0 through
        /// getBlockTypePlayerHit.
        /// </summary>
        void selectTopBlockPick(Player player, World world, ParticleList particleList)
        {
            // Starting one block above the top means the first row checked is the one directly
            // over the head.
            int i = (player.boundingRect.Y - Game1.blockY) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.X - Game1.blockX) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            // Same offset arithmetic as the bottom search, applied to the point one block up and
            // one block left.
            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y - Game1.blockY))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.X - Game1.blockX)) / Game1.blockX;

            int m = 3;
            int n = 2;

            // tileI goes down by one each row, while the screen column r still starts over at j
            // for each row.
            for (int o = n, tileI = k, screenI = i; o > 0; o--, tileI--)
            {
                int p = m;
                int q = l;
                int r = j;

                // Going above row 0 moves up one screen and adds blocksHigh. Example: tileI -1
                // becomes blocksHigh - 1 on screen row screenI - 1.
                if (tileI < 0)
                {
                    screenI--;
                    tileI += Game1.blocksHigh;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksWide - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockTypePlayerHit(screenI, r, tileI, q, 0) > 0)
                    {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = r;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = tileI;
                                    player.activeBlockRef[3] = q;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upward window as in selectTopBlockPick, testing the item layer (1).
        /// </summary>
        void selectTopBlockAxe(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y - Game1.blockY) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.X - Game1.blockX) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y - Game1.blockY))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.X - Game1.blockX)) / Game1.blockX;

            int m = 3;
            int n = 2;

            for (int o = n, tileI = k, screenI = i; o > 0; o--, tileI--)
            {
                int p = m;
                int q = l;
                int r = j;

                if (tileI < 0)
                {
                    screenI--;
                    tileI += Game1.blocksHigh;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksWide - 1)
                    {
                        r++;
                        q = 0;
                    }

                    // Any positive item-layer value above the head counts as a target.
                    if (world.getBlockReference(screenI, r, tileI, q, 1) > 0)
                    {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = r;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = tileI;
                                    player.activeBlockRef[3] = q;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upward window as in selectTopBlockPick, testing the background layer (2).
        /// </summary>
        void selectTopBlockMallet(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y - Game1.blockY) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.X - Game1.blockX) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y - Game1.blockY))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.X - Game1.blockX)) / Game1.blockX;

            int m = 3;
            int n = 2;

            for (int o = n, tileI = k, screenI = i; o > 0; o--, tileI--)
            {
                int p = m;
                int q = l;
                int r = j;

                if (tileI < 0)
                {
                    screenI--;
                    tileI += Game1.blocksHigh;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksWide - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockReference(screenI, r, tileI, q, 2) > 0)
                    {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = r;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = tileI;
                                    player.activeBlockRef[3] = q;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upward window as in selectTopBlockPick, testing the mechanic layer (3).
        /// </summary>
        void selectTopBlockMechanic(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y - Game1.blockY) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.X - Game1.blockX) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y - Game1.blockY))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.X - Game1.blockX)) / Game1.blockX;

            int m = 3;
            int n = 2;

            for (int o = n, tileI = k, screenI = i; o > 0; o--, tileI--)
            {
                int p = m;
                int q = l;
                int r = j;

                if (tileI < 0)
                {
                    screenI--;
                    tileI += Game1.blocksHigh;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksWide - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockReference(screenI, r, tileI, q, 3) > 0)
                    {
                        player.activeBlockRef[0] = screenI;
                        player.activeBlockRef[1] = r;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = tileI;
                                    player.activeBlockRef[3] = q;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches left from the block that holds the bounding rectangle's top-left corner: 3
        /// columns going left, each checked over 3 rows going down, for the first non-empty layer 0
        /// hit. Columns are the outer loop, so the nearest column wins over a hit in a farther
        /// column, even a higher one.
        /// </summary>
        void selectLeftBlockPick(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.X) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.X)) / Game1.blockX;

            int m = 3;
            int n = 3;

            // tileJ goes left one column at a time, and q and r start over at the top row for each
            // column.
            for (int o = m, tileJ = l, screenJ = j; o > 0; o--, tileJ--)
            {
                int p = n;
                int q = k;
                int r = i;

                // Stepping past column 0 moves one screen left and adds blocksWide.
                if (tileJ < 0)
                {
                    screenJ--;
                    tileJ += Game1.blocksWide;
                }

                // Rows run downward and carry over into the screen below at the bottom edge.
                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksHigh - 1)
                    {
                        r++;
                        q = 0;
                    }

                    // The arguments are screen row, screen column, block row, block column and
                    // layer, so here the row pair is r and q and the column pair is screenJ and
                    // tileJ.
                    if (world.getBlockTypePlayerHit(r, screenJ, q, tileJ, 0) > 0)
                    {
                        player.activeBlockRef[0] = r;
                        player.activeBlockRef[1] = screenJ;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = q;
                                    player.activeBlockRef[3] = tileJ;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of selectLeftBlockPick: starts at the block holding the bounding rectangle's
        /// right edge and steps right for 3 columns, checking 3 rows down in each.
        /// </summary>
        void selectRightBlockPick(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            // Right is used instead of X, so the first column checked is the one the right edge
            // touches.
            int j = (player.boundingRect.Right) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.Right)) / Game1.blockX;

            int m = 3;
            int n = 3;

            for (int o = m, tileJ = l, screenJ = j; o > 0; o--, tileJ++)
            {
                int p = n;
                int q = k;
                int r = i;

                // Past the last column it moves one screen right and subtracts blocksWide.
                if (tileJ >= Game1.blocksWide)
                {
                    screenJ++;
                    tileJ -= Game1.blocksWide;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksHigh - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockTypePlayerHit(r, screenJ, q, tileJ, 0) > 0)
                    {
                        player.activeBlockRef[0] = r;
                        player.activeBlockRef[1] = screenJ;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = q;
                                    player.activeBlockRef[3] = tileJ;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Leftward window as in selectLeftBlockPick, testing the item layer (1) with
        /// getBlockReference.
        /// </summary>
        void selectLeftBlockAxe(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.X) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.X)) / Game1.blockX;

            int m = 3;
            int n = 3;
            for (int o = m, tileJ = l, screenJ = j; o > 0; o--, tileJ--)
            {
                int p = n;
                int q = k;
                int r = i;

                if (tileJ < 0)
                {
                    screenJ--;
                    tileJ += Game1.blocksWide;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksHigh - 1)
                    {
                        r++;
                        q = 0;
                    }

                    // Any positive item value to the left counts as a target.
                    if (world.getBlockReference(r, screenJ, q, tileJ, 1) > 0)
                    {
                        player.activeBlockRef[0] = r;
                        player.activeBlockRef[1] = screenJ;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = q;
                                    player.activeBlockRef[3] = tileJ;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rightward window as in selectRightBlockPick, testing the item layer (1).
        /// </summary>
        void selectRightBlockAxe(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.Right) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.Right)) / Game1.blockX;

            int m = 3;
            int n = 3;

            for (int o = m, tileJ = l, screenJ = j; o > 0; o--, tileJ++)
            {
                int p = n;
                int q = k;
                int r = i;

                if (tileJ >= Game1.blocksWide)
                {
                    screenJ++;
                    tileJ -= Game1.blocksWide;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksHigh - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockReference(r, screenJ, q, tileJ, 1) > 0)
                    {
                        player.activeBlockRef[0] = r;
                        player.activeBlockRef[1] = screenJ;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = q;
                                    player.activeBlockRef[3] = tileJ;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leftward window as in selectLeftBlockPick, testing the background layer (2).
        /// </summary>
        void selectLeftBlockMallet(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.X) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.X)) / Game1.blockX;

            int m = 3;
            int n = 3;
            for (int o = m, tileJ = l, screenJ = j; o > 0; o--, tileJ--)
            {
                int p = n;
                int q = k;
                int r = i;

                if (tileJ < 0)
                {
                    screenJ--;
                    tileJ += Game1.blocksWide;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksHigh - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockReference(r, screenJ, q, tileJ, 2) > 0)
                    {
                        player.activeBlockRef[0] = r;
                        player.activeBlockRef[1] = screenJ;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = q;
                                    player.activeBlockRef[3] = tileJ;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rightward window as in selectRightBlockPick, testing the background layer (2).
        /// </summary>
        void selectRightBlockMallet(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.Right) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.Right)) / Game1.blockX;

            int m = 3;
            int n = 3;
            for (int o = m, tileJ = l, screenJ = j; o > 0; o--, tileJ++)
            {
                int p = n;
                int q = k;
                int r = i;

                if (tileJ >= Game1.blocksWide)
                {
                    screenJ++;
                    tileJ -= Game1.blocksWide;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksHigh - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockReference(r, screenJ, q, tileJ, 2) > 0)
                    {
                        player.activeBlockRef[0] = r;
                        player.activeBlockRef[1] = screenJ;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = q;
                                    player.activeBlockRef[3] = tileJ;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leftward window as in selectLeftBlockPick, testing the mechanic layer (3).
        /// </summary>
        void selectLeftBlockMechanic(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.X) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.X)) / Game1.blockX;

            int m = 3;
            int n = 3;
            for (int o = m, tileJ = l, screenJ = j; o > 0; o--, tileJ--)
            {
                int p = n;
                int q = k;
                int r = i;

                if (tileJ < 0)
                {
                    screenJ--;
                    tileJ += Game1.blocksWide;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksHigh - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockReference(r, screenJ, q, tileJ, 3) > 0)
                    {
                        player.activeBlockRef[0] = r;
                        player.activeBlockRef[1] = screenJ;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = q;
                                    player.activeBlockRef[3] = tileJ;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rightward window as in selectRightBlockPick, testing the mechanic layer (3).
        /// </summary>
        void selectRightBlockMechanic(Player player, World world, ParticleList particleList)
        {
            int i = (player.boundingRect.Y) / Game1.screenHeight;
            if (i < 0 || i > Game1.screensHigh - 1)
            {
                return;
            }

            int j = (player.boundingRect.Right) / Game1.screenWidth;
            if (j < 0 || j > Game1.screensWide - 1)
            {
                return;
            }

            int k = (Math.Abs((Game1.screenHeight * i) - (player.boundingRect.Y))) / Game1.blockY;
            int l = Math.Abs((Game1.screenWidth * j) - (player.boundingRect.Right)) / Game1.blockX;

            int m = 3;
            int n = 3;
            for (int o = m, tileJ = l, screenJ = j; o > 0; o--, tileJ++)
            {
                int p = n;
                int q = k;
                int r = i;

                if (tileJ >= Game1.blocksWide)
                {
                    screenJ++;
                    tileJ -= Game1.blocksWide;
                }

                for (; p > 0; p--, q++)
                {
                    if (q > Game1.blocksHigh - 1)
                    {
                        r++;
                        q = 0;
                    }

                    if (world.getBlockReference(r, screenJ, q, tileJ, 3) > 0)
                    {
                        player.activeBlockRef[0] = r;
                        player.activeBlockRef[1] = screenJ;
                        for (int s = 0; s < activeScreenArray.Count(); s++)
                        {
                            if (player.activeBlockRef[0] == activeScreenArray[s].i)
                            {
                                if (player.activeBlockRef[1] == activeScreenArray[s].j)
                                {
                                    player.activeBlockRef[2] = q;
                                    player.activeBlockRef[3] = tileJ;
                                    if (player.activeBlockRef[0] >= 0 && player.activeBlockRef[0] < Game1.screensHigh && player.activeBlockRef[1] >= 0 && player.activeBlockRef[1] < Game1.screensWide && player.activeBlockRef[2] >= 0 && player.activeBlockRef[2] < Game1.blocksHigh && player.activeBlockRef[3] >= 0 && player.activeBlockRef[3] < Game1.blocksWide)
                                    {
                                        player.activeRect = activeScreenArray[s].screenBlockRects[player.activeBlockRef[2], player.activeBlockRef[3]];
                                    }
                                    if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
                                    {
                                        player.getActionGuide.autoAim = true;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one hit from weapon to the block at player.activeBlockRef, on that weapon's
        /// layer, and clears the cell when the slot's damage call returns true. Nothing happens on
        /// a non-interactable screen or when the target screen isn't loaded. Breaking a foreground
        /// block also breaks attached items, relights nearby screens and calls startWaterUpdate for
        /// neighbours. Chopping a tree cell that has more trunk above starts a falling tree.
        /// </summary>
        public void hitBlock(Player player, GenericWeapon weapon)
        {
            if (Game1.gameWorld.getScreenRef(player.activeBlockRef[0], player.activeBlockRef[1]) != ID.nonInteractableScreen)
            {
                int j;
                int k;
                int l;

                if (weapon.weaponType == GenericWeapon.WeaponType.pickaxe)
                {
                    // The pickaxe works on layer 0, and an empty cell (value 0) ends the hit.
                    j = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 0);
                    if (j == 0)
                    {
                        return;
                    }
                    // A forestTree in the item layer directly above keeps this block from being
                    // dug, and the hit does nothing.
                    if (Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] - 1, player.activeBlockRef[3], 1) == ID.forestTree)
                    {
                        return;
                    }
                    // k is the damage dealt; the loop then finds the loaded slot for the target
                    // screen.
                    k = weapon.getWeaponStrength;

                    for (int i = 0; i < activeScreenArray.Length; i++)
                    {
                        if (activeScreenArray[i].i == player.activeBlockRef[0] && activeScreenArray[i].j == player.activeBlockRef[1])
                        {
                            if (activeScreenArray[i].foregroundBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].damage(k))
                            {
                                // Each neighbour check reloads player.itemCollisionBlock for one
                                // neighbouring cell. When that item is attached on the side being
                                // removed, it is damaged by 1 and cleared from layer 1. The cell
                                // above drops items connected to a floor or to all sides.
                                player.itemCollisionBlock.reallocate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] - 1, player.activeBlockRef[3]);
                                if (player.itemCollisionBlock.reference > 0)
                                {
                                    if (player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.floor ||
                                        player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.all)
                                    {
                                        player.itemCollisionBlock.damage(1);
                                        Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] - 1, player.activeBlockRef[3], 1, 0);
                                    }
                                }
                                // The cell below drops items connected to a ceiling or to all
                                // sides.
                                player.itemCollisionBlock.reallocate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] + 1, player.activeBlockRef[3]);
                                if (player.itemCollisionBlock.reference > 0)
                                {
                                    if (player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.ceiling ||
                                        player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.all)
                                    {
                                        player.itemCollisionBlock.damage(1);
                                        Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] + 1, player.activeBlockRef[3], 1, 0);
                                    }
                                }
                                // The left neighbour drops items on a right wall, on either wall,
                                // or on all sides.
                                player.itemCollisionBlock.reallocate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] - 1);
                                if (player.itemCollisionBlock.reference > 0)
                                {
                                    if (player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.rightWall ||
                                        player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.eitherWall ||
                                        player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.all)
                                    {
                                        player.itemCollisionBlock.damage(1);
                                        Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] - 1, 1, 0);
                                    }
                                }
                                // The right neighbour drops items on a left wall, on either wall,
                                // or on all sides.
                                player.itemCollisionBlock.reallocate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] + 1);
                                if (player.itemCollisionBlock.reference > 0)
                                {
                                    if (player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.leftWall ||
                                        player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.eitherWall ||
                                        player.itemCollisionBlock.connectionType == ItemBlock.ConnectionType.all)
                                    {
                                        player.itemCollisionBlock.damage(1);
                                        Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] + 1, 1, 0);
                                    }
                                }

                                // Values above ID.water10 are cleared with changeBlockRef, and
                                // values up to ID.water10 with changeBlockRefWater.
                                if (j > ID.water10)
                                    Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 0, 0);
                                else
                                    Game1.gameWorld.changeBlockRefWater(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 0, 0);
                                // i here is the slot index found above, so that slot and any edge
                                // neighbour are relit.
                                updateAmbientLightingSingleBlock(player, i);

                                // Neighbours above, right and left that report front collision
                                // type 1 get startWaterUpdate for their cell; the cell below is
                                // not checked.
                                if (Game1.gameWorld.getFrontBlockCollisionType(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] - 1, player.activeBlockRef[3]) == 1)
                                {
                                    startWaterUpdate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] - 1, player.activeBlockRef[3]);
                                }
                                if (Game1.gameWorld.getFrontBlockCollisionType(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] + 1) == 1)
                                {
                                    startWaterUpdate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] + 1);
                                }
                                if (Game1.gameWorld.getFrontBlockCollisionType(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] - 1) == 1)
                                {
                                    startWaterUpdate(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3] - 1);
                                }
                                return;
                            }
                        }
                    }
                }
                else if (weapon.weaponType == GenericWeapon.WeaponType.axe)
                {
                    // The axe works on layer 1. k is read before the empty check because both
                    // branches use it.
                    j = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 1);
                    k = weapon.getWeaponStrength;
                    if (j > 0)
                    {
                        for (int i = 0; i < activeScreenArray.Length; i++)
                        {
                            if (activeScreenArray[i].i == player.activeBlockRef[0] && activeScreenArray[i].j == player.activeBlockRef[1])
                            {
                                // A non-empty item cell is damaged in the target slot. On true,
                                // the cell either falls as a tree or is cleared.
                                if (activeScreenArray[i].itemLayerBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].damage(k))
                                {
                                    l = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2] - 1, player.activeBlockRef[3], 1);
                                    // l is the item one row up. A forestTree with more forestTree
                                    // or a forestTreeCap above becomes a falling tree from this
                                    // cell, credited to the player's multiplayerindex, and this
                                    // method leaves the world cell as it is.
                                    if (j == ID.forestTree && (l == ID.forestTree || l == ID.forestTreeCap))
                                    {
                                        addFallingTree(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], j, player.multiplayerindex);
                                        try
                                        {
                                            // The item one row down is marked with choppedTreeTop.
                                            // On the bottom row the index runs past the array and
                                            // throws; the catch then finds the screen below and
                                            // marks its row 0 in the same column. If that screen
                                            // isn't loaded, nothing is marked.
                                            activeScreenArray[i].itemLayerBlocks[player.activeBlockRef[2] + 1, player.activeBlockRef[3]].choppedTreeTop();
                                        }
                                        catch (Exception e)
                                        {
                                            for (int m = 0; m < activeScreenArray.Length; m++)
                                            {
                                                if (activeScreenArray[m].i == player.activeBlockRef[0] + 1 && activeScreenArray[m].j == player.activeBlockRef[1])
                                                {
                                                    activeScreenArray[m].itemLayerBlocks[0, player.activeBlockRef[3]].choppedTreeTop();
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For any other item, static lighting is recomputed for
                                        // all active slots when this one was illuminated, and then
                                        // the cell is cleared.
                                        if (activeScreenArray[i].itemLayerBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].illuminated)
                                        {
                                            updateStaticLighting();
                                        }
                                        Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 1, 0);
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No item at the target cell (value 0 or below), so the aimed block may be
                        // covered by an item anchored elsewhere. aimedTileRect is the aimed block
                        // in world pixels: the screen origin plus the block offset.
                        Rectangle aimedTileRect = new Rectangle(player.activeBlockRef[1] * Game1.screenWidth + (player.activeBlockRef[3] * Game1.blockX), player.activeBlockRef[0] * Game1.screenHeight + (player.activeBlockRef[2] * Game1.blockY), Game1.blockX, Game1.blockY);
                        // Candidate anchors run from the aimed row to two rows below it and from
                        // two columns left to two columns right, a 3 × 5 window. The first
                        // candidate whose rectangle overlaps the aimed block is hit.
                        for (int g = player.activeBlockRef[2]; g < player.activeBlockRef[2] + 3; g++)
                        {
                            for (int m = player.activeBlockRef[3] - 2; m < player.activeBlockRef[3] + 3; m++)
                            {
                                j = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], g, m, 1);
                                if (j > 0)
                                {
                                    // This overload takes the item reference first and loads the
                                    // item at (g, m) so its getRect can be tested.
                                    player.itemCollisionBlock.reallocate(j, player.activeBlockRef[0], player.activeBlockRef[1], g, m);
                                    if (player.itemCollisionBlock.getRect.Intersects(aimedTileRect))
                                    {
                                        int i = player.activeBlockRef[0];
                                        int n = player.activeBlockRef[1];
                                        int o = g;
                                        int p = m;

                                        // g and m can fall outside the screen. Each axis moves at
                                        // most one screen, and only when that screen exists.
                                        if (o < 0 && i > 0)
                                        {
                                            o += Game1.blocksHigh;
                                            i--;
                                        }
                                        if (o >= Game1.blocksHigh && i < Game1.screensHigh - 1)
                                        {
                                            o -= Game1.blocksHigh;
                                            i++;
                                        }
                                        if (p < 0 && n > 0)
                                        {
                                            p += Game1.blocksWide;
                                            n--;
                                        }
                                        if (p >= Game1.blocksWide && n < Game1.screensWide - 1)
                                        {
                                            p -= Game1.blocksWide;
                                            n++;
                                        }
                                        // Finds the loaded slot for the adjusted screen and
                                        // damages the anchor cell there. The tree and lighting
                                        // rules match the direct hit above.
                                        for (int q = 0; q < activeScreenArray.Length; q++)
                                        {
                                            if (activeScreenArray[q].i == i && activeScreenArray[q].j == n)
                                            {
                                                if (activeScreenArray[q].itemLayerBlocks[o, p].damage(k))
                                                {
                                                    l = Game1.gameWorld.getBlockReference(i, n, o - 1, p, 1);
                                                    if (j == ID.forestTree && (l == ID.forestTree || l == ID.forestTreeCap))
                                                    {
                                                        addFallingTree(i, n, o, p, j, player.multiplayerindex);
                                                        try
                                                        {
                                                            activeScreenArray[q].itemLayerBlocks[o + 1, p].choppedTreeTop();
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            for (int r = 0; r < activeScreenArray.Length; r++)
                                                            {
                                                                if (activeScreenArray[r].i == i + 1 && activeScreenArray[r].j == n)
                                                                {
                                                                    activeScreenArray[r].itemLayerBlocks[0, p].choppedTreeTop();
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (activeScreenArray[q].itemLayerBlocks[o, p].illuminated)
                                                        {
                                                            updateStaticLighting();
                                                        }
                                                        Game1.gameWorld.changeBlockRef(i, n, o, p, 1, 0);
                                                        return;
                                                    }
                                                }
                                            }
                                        }

                                        // Returns after the first overlapping item whether or not
                                        // it broke, so one swing hits at most one item.
                                        return;
                                    }
                                }
                                
                            }
                        }
                    }
                }
                else if (weapon.weaponType == GenericWeapon.WeaponType.mallet)
                {
                    // The mallet works on layer 2, damaging the slot's background block. On true
                    // the cell is cleared, with no lighting or water follow-up.
                    j = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 2);
                    if (j != 0)
                    {
                        k = weapon.getWeaponStrength;
                        for (int i = 0; i < activeScreenArray.Length; i++)
                        {
                            if ((activeScreenArray[i].i == player.activeBlockRef[0]) && (activeScreenArray[i].j == player.activeBlockRef[1]))
                            {
                                if (activeScreenArray[i].backgroundBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].damage(k))
                                {
                                    Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 2, 0);
                                    return;
                                }
                            }
                        }
                    }
                }
                else if (weapon.weaponType == GenericWeapon.WeaponType.mechanic)
                {
                    // The mechanic tool works on layer 3, the slot's mechanic blocks, with the
                    // same damage-then-clear rule as the mallet.
                    j = Game1.gameWorld.getBlockReference(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 3);
                    if (j != 0)
                    {
                        k = weapon.getWeaponStrength;
                        for (int i = 0; i < activeScreenArray.Length; i++)
                        {
                            if ((activeScreenArray[i].i == player.activeBlockRef[0]) && (activeScreenArray[i].j == player.activeBlockRef[1]))
                            {
                                if (activeScreenArray[i].mechanicBlocks[player.activeBlockRef[2], player.activeBlockRef[3]].damage(k))
                                {
                                    Game1.gameWorld.changeBlockRef(player.activeBlockRef[0], player.activeBlockRef[1], player.activeBlockRef[2], player.activeBlockRef[3], 3, 0);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

       //drawing and updating falling trees
        FallingTree[] fallingTrees = new FallingTree[4];
        /// <summary>
        /// Fills the four-entry falling-tree pool. The constructor calls it before anything can add
        /// a tree.
        /// </summary>
        void setupFallingTrees()
        {
            for (int i = 0; i < fallingTrees.Length; i++)
            {
                fallingTrees[i] = new FallingTree();
            }
        }

        /// <summary>
        /// Uses the first idle entry. With all four trees falling, the new request is dropped.
        /// </summary>
        void addFallingTree(int i, int j, int k, int l, int treeRef, int playerIndex)
        {
            for (int xx = 0; xx < fallingTrees.Length; xx++)
            {
                if (!fallingTrees[xx].active)
                {
                    fallingTrees[xx].createFallingTree(i, j, k, l, treeRef, playerIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// Advances only the falling trees that are active.
        /// </summary>
        void updateFallingTrees(GameTime gameTime)
        {
            for (int i = 0; i < fallingTrees.Length; i++)
            {
                if (fallingTrees[i].active)
                {
                    fallingTrees[i].update(gameTime);
                }
            }
        }

        /// <summary>
        /// Draws active falling trees for one camera. drawBackgroundAndItemLayer calls it after all
        /// item layers.
        /// </summary>
        void drawFallingTrees(SpriteBatch spriteBatch, int cameraIndex)
        {
            for (int i = 0; i < fallingTrees.Length; i++)
            {
                if (fallingTrees[i].active)
                {
                    fallingTrees[i].draw(spriteBatch, cameraIndex);
                }
            }
        }

        //block texture updating
        public void updateSurroundingBlockTextures(int i, int j, int k, int l, int m)            //for wires
        {
            // Refreshes the four edge neighbours of cell (k, l) on layer m. updateBlockTexture
            // handles neighbours that lie in another screen.
            updateBlockTexture(i, j, k - 1, l, m);
            updateBlockTexture(i, j, k + 1, l, m);
            updateBlockTexture(i, j, k, l - 1, m);
            updateBlockTexture(i, j, k, l + 1, m);
        }

        public void updateSurroundingBlockTextures8(int i, int j, int k, int l, int m)            //for wires
        {
            // Eight-neighbour version that includes diagonals. A diagonal across a screen corner
            // moves both the row and column screen indices.
            updateBlockTexture(i, j, k - 1, l - 1, m);
            updateBlockTexture(i, j, k - 1, l, m);
            updateBlockTexture(i, j, k - 1, l + 1, m);
            updateBlockTexture(i, j, k, l - 1, m);
            updateBlockTexture(i, j, k, l + 1, m);
            updateBlockTexture(i, j, k + 1, l - 1, m);
            updateBlockTexture(i, j, k + 1, l, m);
            updateBlockTexture(i, j, k + 1, l + 1, m);
        }

        /// <summary>
        /// Moves the cell into the neighbouring screen on each axis at most once, and only when
        /// that screen exists; anything still out of range is ignored. Every slot with a matching i
        /// and j gets addNewBlock, with no early break.
        /// </summary>
        public void updateBlockTexture(int i, int j, int k, int l, int m)
        {
            if (k < 0 && i > 0)
            {
                k += Game1.blocksHigh;
                i--;
            }
            if (k > Game1.blocksHigh - 1 && i < Game1.screensHigh - 1)
            {
                k -= Game1.blocksHigh;
                i++;
            }
            if (l < 0 && j > 0)
            {
                l += Game1.blocksWide;
                j--;
            }
            if (l > Game1.blocksWide - 1 && j < Game1.screensWide - 1)
            {
                l -= Game1.blocksWide;
                j++;
            }
            // The empty branch is the ignore case for cells beyond the world edge.
            if (l > Game1.blocksWide - 1 || k > Game1.blocksHigh - 1 || l < 0 || k < 0 || i < 0 || i > Game1.screensHigh -1 || j > Game1.screensWide-1 || j < 0)
            {
            }
            else
            {
                for (int n = 0; n < activeScreenArray.Length; n++)
                {
                    if (activeScreenArray[n].i == i && activeScreenArray[n].j == j)
                    {
                        activeScreenArray[n].addNewBlock(k, l, m);
                    }
                }
            }
        }

        /// <summary>
        /// Draws camera i's parallax tiles, the slower layer 2 first and then layer 1 with its
        /// flips. A tile is drawn only if its texture isn't null and it overlaps the camera
        /// viewport.
        /// </summary>
        public void drawCosmeticBackground(SpriteBatch spriteBatch, YearCycle yearCycle, int i)
        {

            // The overlap test shifts the tile by the viewport origin, so it is in the same space
            // as viewport.Bounds. Draw takes the stored position without that shift.
            Rectangle tempRect = new Rectangle(((int)layer2Parallax1X1Y[i].X + Game1.cameraArray[i].viewport.Bounds.X), ((int)layer2Parallax1X1Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y), parrallaxReferenceTexture.Width, parrallaxReferenceTexture.Height);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && layer2ParallaxTexture1X1Y[i] != null)
                spriteBatch.Draw(layer2ParallaxTexture1X1Y[i], layer2Parallax1X1Y[i], Color.White);
            tempRect.X = ((int)layer2Parallax2X1Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)layer2Parallax2X1Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && layer2ParallaxTexture2X1Y[i] != null)
                spriteBatch.Draw(layer2ParallaxTexture2X1Y[i], layer2Parallax2X1Y[i], Color.White);
            tempRect.X = ((int)layer2Parallax3X1Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)layer2Parallax3X1Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && layer2ParallaxTexture3X1Y[i] != null)
                spriteBatch.Draw(layer2ParallaxTexture3X1Y[i], layer2Parallax3X1Y[i], Color.White);
            tempRect.X = ((int)layer2Parallax1X2Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)layer2Parallax1X2Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && layer2ParallaxTexture1X2Y[i] != null)
                spriteBatch.Draw(layer2ParallaxTexture1X2Y[i], layer2Parallax1X2Y[i], Color.White);
            tempRect.X = ((int)layer2Parallax2X2Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)layer2Parallax2X2Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && layer2ParallaxTexture2X2Y[i] != null)
                spriteBatch.Draw(layer2ParallaxTexture2X2Y[i], layer2Parallax2X2Y[i], Color.White);
            tempRect.X = ((int)layer2Parallax3X2Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)layer2Parallax3X2Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && layer2ParallaxTexture3X2Y[i] != null)
                spriteBatch.Draw(layer2ParallaxTexture3X2Y[i], layer2Parallax3X2Y[i], Color.White);

            // Layer 1 draws with rotation 0, origin zero, scale 1 and the tile's own
            // SpriteEffects.
            tempRect.X = (int)parallax1X1Y[i].X + Game1.cameraArray[i].viewport.Bounds.X;
            tempRect.Y = (int)parallax1X1Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y;
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && parallaxTexture1X1Y[i] != null)
                spriteBatch.Draw(parallaxTexture1X1Y[i], parallax1X1Y[i], null, Color.White, 0, Vector2.Zero, 1, parallax1X1YFlip[i], 0);
            tempRect.X = ((int)parallax2X1Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)parallax2X1Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && parallaxTexture2X1Y[i] != null)
                spriteBatch.Draw(parallaxTexture2X1Y[i], parallax2X1Y[i], null, Color.White, 0, Vector2.Zero, 1, parallax2X1YFlip[i], 0);
            tempRect.X = ((int)parallax3X1Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)parallax3X1Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && parallaxTexture3X1Y[i] != null)
                spriteBatch.Draw(parallaxTexture3X1Y[i], parallax3X1Y[i], null, Color.White, 0, Vector2.Zero, 1, parallax3X1YFlip[i], 0);

            tempRect.X = (int)parallax1X2Y[i].X + Game1.cameraArray[i].viewport.Bounds.X;
            tempRect.Y = (int)parallax1X2Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y;
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && parallaxTexture1X2Y[i] != null)
                spriteBatch.Draw(parallaxTexture1X2Y[i], parallax1X2Y[i], null, Color.White, 0, Vector2.Zero, 1, parallax1X2YFlip[i], 0);
            tempRect.X = ((int)parallax2X2Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)parallax2X2Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && parallaxTexture2X2Y[i] != null)
                spriteBatch.Draw(parallaxTexture2X2Y[i], parallax2X2Y[i], null, Color.White, 0, Vector2.Zero, 1, parallax2X2YFlip[i], 0);
            tempRect.X = ((int)parallax3X2Y[i].X + Game1.cameraArray[i].viewport.Bounds.X);
            tempRect.Y = ((int)parallax3X2Y[i].Y + Game1.cameraArray[i].viewport.Bounds.Y);
            if (tempRect.Intersects(Game1.cameraArray[i].viewport.Bounds) && parallaxTexture3X2Y[i] != null)
                spriteBatch.Draw(parallaxTexture3X2Y[i], parallax3X2Y[i], null, Color.White, 0, Vector2.Zero, 1, parallax3X2YFlip[i], 0);
        }

        /// <summary>
        /// Draws, for one camera, every active slot that overlaps its camera area, in two passes:
        /// all background layers first, then all item layers, then falling trees. Splitting the
        /// passes means no slot's background is submitted after another slot's item layer.
        /// </summary>
        public void drawBackgroundAndItemLayer(SpriteBatch spriteBatch, World world, int cameraIndex)
        {
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    if (activeScreenArray[i].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        activeScreenArray[i].drawBackgroundLayer(spriteBatch, this, world, cameraIndex);
                    }
                }
            }
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    if (activeScreenArray[i].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        // A player with mechanics set sees item layers drawn with their sockets.
                        if (Game1.players[cameraIndex].mechanics)
                        {
                            activeScreenArray[i].drawItemLayerWithSockets(spriteBatch, this, world, cameraIndex);
                        }
                        else
                        {
                            activeScreenArray[i].drawItemLayer(spriteBatch, this, world, cameraIndex);
                        }
                    }
                }
            }
            drawFallingTrees(spriteBatch, cameraIndex);
        }

        /// <summary>
        /// Rear foreground layer for every active slot that overlaps the camera area.
        /// </summary>
        public void drawRearForeground(SpriteBatch spriteBatch, World world, int cameraIndex)
        {
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    if (activeScreenArray[i].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        activeScreenArray[i].drawRearForegroundLayer(spriteBatch, this, world, cameraIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Foreground layer for every active slot that overlaps the camera area.
        /// </summary>
        public void drawForeground(SpriteBatch spriteBatch, World world, int cameraIndex)
        {
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    if (activeScreenArray[i].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        activeScreenArray[i].drawForegroundLayer(spriteBatch, this, world, cameraIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Mechanic layer for every active slot that overlaps the camera area.
        /// </summary>
        public void drawMechanic(SpriteBatch spriteBatch, World world, int cameraIndex)
        {
            for (int i = 0; i < activeScreenArray.Length; i++)
            {
                if (activeScreenArray[i].active)
                {
                    if (activeScreenArray[i].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                    {
                        activeScreenArray[i].drawMechanicLayer(spriteBatch, this, world, cameraIndex);
                    }
                }
            }
        }


        /// <summary>
        /// Draws lighting for visible active slots. The moving-light version is used while any
        /// moving light has been applied since the last reset, and the plain version otherwise.
        /// </summary>
        public void drawLighting(int cameraIndex)
        {
            if (processMovingLight)
            {
                for (int i = 0; i < activeScreenArray.Length; i++)
                {
                    if (activeScreenArray[i].active)
                    {
                        if (activeScreenArray[i].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                        {
                            activeScreenArray[i].drawMovingLighting(cameraIndex);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < activeScreenArray.Length; i++)
                {
                    if (activeScreenArray[i].active)
                    {
                        if (activeScreenArray[i].screenRect.Intersects(Game1.cameraArray[cameraIndex].getCameraArea))
                        {
                            activeScreenArray[i].drawLighting(cameraIndex);
                        }
                    }
                }
            }
        }
    }
}
