using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// A pooled, loaded view of one world screen (i, j): its 10 x 20 tiles in all four layers and
    /// their light. ScreenManager keeps 36 of these and finds them by i and j.
    /// </summary>
    public class ActiveScreen
    {
        public int i = -1, j = -1;
        public bool active;
        public Rectangle screenRect;
        // hitBlock relies on these being exactly 10 x 20: row 10 must throw.
        public Rectangle[,] screenBlockRects = new Rectangle[Game1.blocksHigh, Game1.blocksWide];
        public FrontBlock[,] foregroundBlocks = new FrontBlock[Game1.blocksHigh, Game1.blocksWide];
        public ItemBlock[,] itemLayerBlocks = new ItemBlock[Game1.blocksHigh, Game1.blocksWide];
        public BackgroundBlock[,] backgroundBlocks = new BackgroundBlock[Game1.blocksHigh, Game1.blocksWide];
        public MechanicBlock[,] mechanicBlocks = new MechanicBlock[Game1.blocksHigh, Game1.blocksWide];

        /// <summary>
        /// Light per tile, 0 (dark) to 1 (fully lit). Ambient is sunlight, static comes from lit
        /// items and moving from lamps players carry.
        /// </summary>
        float[,] ambientLight = new float[Game1.blocksHigh, Game1.blocksWide];
        float[,] staticLight = new float[Game1.blocksHigh, Game1.blocksWide];
        float[,] movingLight = new float[Game1.blocksHigh, Game1.blocksWide];

        /// <summary>
        /// Reach in tiles of a lit item's glow.
        /// </summary>
        const int staticLightRadius = 6;

        static Texture2D lightTile, socket;

        public static void loadContent(ContentManager Content)
        {
            lightTile = Content.Load<Texture2D>("Lighting/lightTile");
            socket = Content.Load<Texture2D>("Mechanics/socket");
            // Game1 has no loader for falling trees, so their textures are loaded here.
            FallingTree.trunkTexture = Content.Load<Texture2D>("Items/fallingTreeTrunk");
            FallingTree.capTexture = Content.Load<Texture2D>("Items/fallingTreeCap");
        }

        /// <summary>
        /// Every cell holds an empty block from the start, because the pool can be searched and
        /// drawn before any screen was loaded into this slot.
        /// </summary>
        public ActiveScreen()
        {
            active = false;
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    foregroundBlocks[k, l] = new FrontBlock();
                    itemLayerBlocks[k, l] = new ItemBlock();
                    backgroundBlocks[k, l] = new BackgroundBlock();
                    mechanicBlocks[k, l] = new MechanicBlock();
                }
            }
        }

        /// <summary>
        /// Per-screen housekeeping. Nothing needs time-slicing, so it never asks ScreenManager to
        /// stop updating the remaining screens.
        /// </summary>
        public bool update()
        {
            return false;
        }

        /// <summary>
        /// Loads world screen (i, j) into this slot and marks it active. All light maps are reset
        /// and sunlight is worked out here, because the first pool set-up does not re-light.
        /// </summary>
        public void reallocate(int i, int j)
        {
            this.i = i;
            this.j = j;
            active = true;
            screenRect = new Rectangle(j * Game1.screenWidth, i * Game1.screenHeight, Game1.screenWidth, Game1.screenHeight);

            World world = Game1.gameWorld;
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    screenBlockRects[k, l] = new Rectangle(screenRect.X + l * Game1.blockWidthHeight, screenRect.Y + k * Game1.blockWidthHeight, Game1.blockWidthHeight, Game1.blockWidthHeight);
                    foregroundBlocks[k, l].reallocate(world.getBlockReference(i, j, k, l, 0), i, j, k, l);
                    itemLayerBlocks[k, l].reallocate(world.getBlockReference(i, j, k, l, 1), i, j, k, l);
                    backgroundBlocks[k, l].reallocate(world.getBlockReference(i, j, k, l, 2), i, j, k, l);
                    mechanicBlocks[k, l].reallocate(world.getBlockReference(i, j, k, l, 3), i, j, k, l);

                    staticLight[k, l] = 0;
                    movingLight[k, l] = 0;
                }
            }

            updateAmbientLighting();
        }

        /// <summary>
        /// Re-reads tile (k, l) of one layer from the world after it changed. This also runs on
        /// inactive slots, which organise may re-activate without reloading.
        /// </summary>
        public void addNewBlock(int k, int l, int layer)
        {
            int reference = Game1.gameWorld.getBlockReference(i, j, k, l, layer);
            switch (layer)
            {
                case 0:
                    bool wasOpaque = isOpaque(foregroundBlocks[k, l].reference);
                    foregroundBlocks[k, l].reallocate(reference, i, j, k, l);
                    // Water flow rewrites cells all the time without changing the sunlight.
                    if (wasOpaque != isOpaque(reference))
                    {
                        updateAmbientLighting();
                    }
                    break;
                case 1:
                    bool wasIlluminated = itemLayerBlocks[k, l].illuminated;
                    itemLayerBlocks[k, l].reallocate(reference, i, j, k, l);
                    // Relighting after the change is what removes a broken lamp's glow.
                    if (wasIlluminated || itemLayerBlocks[k, l].illuminated)
                    {
                        Game1.screenRects.updateStaticLighting();
                    }
                    break;
                case 2:
                    backgroundBlocks[k, l].reallocate(reference, i, j, k, l);
                    break;
                case 3:
                    mechanicBlocks[k, l].reallocate(reference, i, j, k, l);
                    break;
            }
        }

        /// <summary>
        /// Front blocks that stop sunlight: earth, grass, bricks and roofs. Windows, platforms and
        /// water let it through, and background blocks never block it.
        /// </summary>
        static bool isOpaque(int id)
        {
            return id >= ID.earth && id <= ID.set4RoofFront;
        }

        /// <summary>
        /// Sunlight: a tile is fully lit by an open cell of a sky, sea or forest screen and fades
        /// over the next two tiles, so cave screens stay dark. Only cells within two tiles count,
        /// which ScreenManager relies on when it refreshes neighbours of a changed block.
        /// Neighbours are read through the world, so light crosses screen edges.
        /// </summary>
        public void updateAmbientLighting()
        {
            World world = Game1.gameWorld;
            // Sources for this screen plus a two-tile border, indexed from row and column -2.
            bool[,] source = new bool[14, 24];
            for (int k = -2; k < 12; k++)
            {
                for (int l = -2; l < 22; l++)
                {
                    int screenI = i + (k < 0 ? -1 : (k > Game1.blocksHigh - 1 ? 1 : 0));
                    int screenJ = j + (l < 0 ? -1 : (l > Game1.blocksWide - 1 ? 1 : 0));
                    int screenRef = world.getScreenRef(screenI, screenJ);
                    source[k + 2, l + 2] = (screenRef == ID.skyScreen || screenRef == ID.seaScreen || screenRef == ID.forestScreen) && !isOpaque(world.getBlockReference(i, j, k, l, 0));
                }
            }

            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    float light = 0;
                    for (int dk = -2; dk <= 2; dk++)
                    {
                        for (int dl = -2; dl <= 2; dl++)
                        {
                            if (source[k + dk + 2, l + dl + 2])
                            {
                                light = Math.Max(light, 1 - Math.Max(Math.Abs(dk), Math.Abs(dl)) / 3f);
                            }
                        }
                    }
                    ambientLight[k, l] = light;
                }
            }
        }

        public void resetStaticLighting()
        {
            Array.Clear(staticLight, 0, staticLight.Length);
        }

        /// <summary>
        /// Casts the glow of every lit item on this screen. The glow spills into neighbouring
        /// screens, so ScreenManager resets all screens before any of them casts.
        /// </summary>
        public void updateStaticLighting()
        {
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (itemLayerBlocks[k, l].illuminated)
                    {
                        castLight(k, l, staticLightRadius, false);
                    }
                }
            }
        }

        public void createMovingLightingCircle(int k, int l, int radius)
        {
            castLight(k, l, radius, true);
        }

        /// <summary>
        /// The tint is not shown: lighting is drawn as darkness only.
        /// </summary>
        public void createMovingLightingCircle(int k, int l, int radius, Color color)
        {
            castLight(k, l, radius, true);
        }

        public void resetMovingLighting()
        {
            Array.Clear(movingLight, 0, movingLight.Length);
        }

        /// <summary>
        /// Adds a circle of light around tile (k, l) of this screen to this screen and to every
        /// active pool screen it reaches, combining by the brighter value.
        /// </summary>
        void castLight(int k, int l, int radius, bool moving)
        {
            ActiveScreen[] pool = Game1.screenRects.activeScreenArray;
            for (int n = 0; n < pool.Length; n++)
            {
                if (pool[n] == this || pool[n].active)
                {
                    // The centre in the other screen's tile coordinates.
                    int centreK = k + (i - pool[n].i) * Game1.blocksHigh;
                    int centreL = l + (j - pool[n].j) * Game1.blocksWide;
                    addLightCircle(moving ? pool[n].movingLight : pool[n].staticLight, centreK, centreL, radius);
                }
            }
        }

        /// <summary>
        /// Light falls off linearly from 1 at the centre to 0 at radius tiles. The centre may lie
        /// outside the map; only the part inside is written.
        /// </summary>
        static void addLightCircle(float[,] map, int centreK, int centreL, int radius)
        {
            int kStart = Math.Max(0, centreK - radius), kEnd = Math.Min(Game1.blocksHigh - 1, centreK + radius);
            int lStart = Math.Max(0, centreL - radius), lEnd = Math.Min(Game1.blocksWide - 1, centreL + radius);
            for (int k = kStart; k <= kEnd; k++)
            {
                for (int l = lStart; l <= lEnd; l++)
                {
                    float distance = (float)Math.Sqrt((k - centreK) * (k - centreK) + (l - centreL) * (l - centreL));
                    float light = 1 - distance / radius;
                    if (light > map[k, l])
                    {
                        map[k, l] = light;
                    }
                }
            }
        }

        public void drawBackgroundLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex)
        {
            Rectangle cameraArea = Game1.cameraArray[cameraIndex].getCameraArea;
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (backgroundBlocks[k, l].reference > 0 && screenBlockRects[k, l].Intersects(cameraArea))
                    {
                        backgroundBlocks[k, l].draw(spriteBatch);
                    }
                }
            }
        }

        /// <summary>
        /// Items can be larger than their anchor tile, so each one culls itself against the
        /// camera.
        /// </summary>
        public void drawItemLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex)
        {
            Rectangle cameraArea = Game1.cameraArray[cameraIndex].getCameraArea;
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (itemLayerBlocks[k, l].reference > 0)
                    {
                        itemLayerBlocks[k, l].draw(spriteBatch, cameraArea, cameraIndex);
                    }
                }
            }
        }

        /// <summary>
        /// The mechanics view: items as usual, plus a socket on the anchor tile of every item a
        /// wire can drive (transporter, lights and switches).
        /// </summary>
        public void drawItemLayerWithSockets(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex)
        {
            drawItemLayer(spriteBatch, screenManager, world, cameraIndex);

            Rectangle cameraArea = Game1.cameraArray[cameraIndex].getCameraArea;
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    int reference = itemLayerBlocks[k, l].reference;
                    if ((reference == ID.transporter || (reference >= ID.set1LightOn && reference <= ID.set4SwitchOff)) && screenBlockRects[k, l].Intersects(cameraArea))
                    {
                        Point centre = screenBlockRects[k, l].Center;
                        spriteBatch.Draw(socket, new Vector2(centre.X - socket.Width / 2, centre.Y - socket.Height / 2), Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Every solid, platform and slope front block, drawn behind the players. Water waits for
        /// drawForegroundLayer, so each front block is drawn exactly once.
        /// </summary>
        public void drawRearForegroundLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex)
        {
            drawFront(spriteBatch, cameraIndex, false);
        }

        /// <summary>
        /// Water, drawn over the players so they look submerged.
        /// </summary>
        public void drawForegroundLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex)
        {
            drawFront(spriteBatch, cameraIndex, true);
        }

        void drawFront(SpriteBatch spriteBatch, int cameraIndex, bool liquid)
        {
            Rectangle cameraArea = Game1.cameraArray[cameraIndex].getCameraArea;
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (foregroundBlocks[k, l].reference > 0 && (foregroundBlocks[k, l].type == FrontBlock.BlockType.liquid) == liquid && screenBlockRects[k, l].Intersects(cameraArea))
                    {
                        foregroundBlocks[k, l].draw(spriteBatch);
                    }
                }
            }
        }

        public void drawMechanicLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex)
        {
            Rectangle cameraArea = Game1.cameraArray[cameraIndex].getCameraArea;
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (mechanicBlocks[k, l].reference > 0 && screenBlockRects[k, l].Intersects(cameraArea))
                    {
                        mechanicBlocks[k, l].draw(spriteBatch);
                    }
                }
            }
        }

        /// <summary>
        /// Darkens each visible tile by what sunlight and lit items leave unlit. Drawn into the
        /// camera's lighting target, which the caller has begun.
        /// </summary>
        public void drawLighting(int cameraIndex)
        {
            drawDarkness(cameraIndex, false);
        }

        /// <summary>
        /// As drawLighting, with carried lamps counted too.
        /// </summary>
        public void drawMovingLighting(int cameraIndex)
        {
            drawDarkness(cameraIndex, true);
        }

        void drawDarkness(int cameraIndex, bool moving)
        {
            Rectangle cameraArea = Game1.cameraArray[cameraIndex].getCameraArea;
            for (int k = 0; k < Game1.blocksHigh; k++)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    if (screenBlockRects[k, l].Intersects(cameraArea))
                    {
                        float light = Math.Max(ambientLight[k, l], staticLight[k, l]);
                        if (moving)
                        {
                            light = Math.Max(light, movingLight[k, l]);
                        }
                        if (light < 1)
                        {
                            Game1.spriteBatch.Draw(lightTile, screenBlockRects[k, l], Color.Black * (1 - light));
                        }
                    }
                }
            }
        }
    }
}
