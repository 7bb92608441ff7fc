using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace New_World_Creation
{
    /// <summary>
    /// The whole game world: a grid of screens, each holding one byte per layer per tile. Screen
    /// (i, j) is row i and column j; tile (k, l) is row k (0-9) and column l (0-19) inside it.
    /// </summary>
    public class World
    {
        public WorldScreen[,] worldScreens;
        public int spawnI, spawnJ, spawnK, spawnL;

        /// <summary>
        /// 'WRLD' read as a little-endian int, the first field of a saved world.
        /// </summary>
        const int saveMagic = 0x444C5257;
        const int saveVersion = 1;

        // Surface heights of a new world, in tile rows from the top of the world.
        const int highestSurface = 14, lowestSurface = 22, seaBed = 26, shoreWidth = 12;

        public World()
        {
            // Allocated once at the largest size, because ScreenManager reads screenRef before any
            // world has been made.
            worldScreens = new WorldScreen[Game1.maxScreensHigh, Game1.maxScreensWide];

            for (int i = 0; i < Game1.maxScreensHigh; i++)
            {
                for (int j = 0; j < Game1.maxScreensWide; j++)
                {
                    worldScreens[i, j] = new WorldScreen();
                }
            }
        }

        #region Coordinates

        /// <summary>
        /// Carries a tile row or column outside its screen into the neighbouring screen, for any
        /// distance. Returns false when the result lies outside the world.
        /// </summary>
        static bool normalise(ref int i, ref int j, ref int k, ref int l)
        {
            int screens = floorDiv(k, Game1.blocksHigh);
            i += screens;
            k -= screens * Game1.blocksHigh;

            screens = floorDiv(l, Game1.blocksWide);
            j += screens;
            l -= screens * Game1.blocksWide;

            return i >= 0 && i < Game1.screensHigh && j >= 0 && j < Game1.screensWide;
        }

        /// <summary>
        /// Division rounding down, so -1 tile is one screen back rather than in this one.
        /// </summary>
        static int floorDiv(int value, int divisor)
        {
            return value >= 0 ? value / divisor : (value + 1) / divisor - 1;
        }

        /// <summary>
        /// The stored byte of a normalised cell.
        /// </summary>
        byte getByte(int i, int j, int k, int l, int layer)
        {
            return worldScreens[i, j].blocks[WorldScreen.index(layer, k, l)];
        }

        #endregion

        #region Block access

        /// <summary>
        /// The full ID in the cell (stored byte + 256 × layer), or 0 when the cell is empty or
        /// outside the world. On layer 0 a liquid cell returns its water level 1-10.
        /// </summary>
        public int getBlockReference(int i, int j, int k, int l, int layer)
        {
            if (!normalise(ref i, ref j, ref k, ref l))
                return 0;

            int value = getByte(i, j, k, l, layer);

            return value == 0 ? 0 : value + 256 * layer;
        }

        /// <summary>
        /// The water level a front cell holds: 0 for air, 1-10 for water, and -1 when it cannot
        /// take water (any other block, or outside the world).
        /// </summary>
        public int getBlockReferenceWater(int i, int j, int k, int l, int layer)
        {
            if (!normalise(ref i, ref j, ref k, ref l))
                return -1;

            int value = getByte(i, j, k, l, layer);

            return value <= ID.water10 ? value : -1;
        }

        /// <summary>
        /// Stores the low byte of value, so both full IDs and the byte-cast IDs Player passes
        /// work. The loaded screens holding the cell are refreshed.
        /// </summary>
        public void changeBlockRef(int i, int j, int k, int l, int layer, int value)
        {
            if (!normalise(ref i, ref j, ref k, ref l))
                return;

            worldScreens[i, j].blocks[WorldScreen.index(layer, k, l)] = (byte)(value & 0xFF);

            if (Game1.screenRects != null)
            {
                Game1.screenRects.updateBlockTexture(i, j, k, l, layer);

                // Terrain edges and wires are drawn from their neighbours, so those change too.
                if (layer == 0 || layer == 3)
                {
                    Game1.screenRects.updateSurroundingBlockTextures(i, j, k, l, layer);
                }
            }
        }

        /// <summary>
        /// Sets the water level (0-10) of a front cell, only when it holds air or water. Water
        /// wakes the water simulation of the screen it lands in, so flow carries across edges.
        /// </summary>
        public void changeBlockRefWater(int i, int j, int k, int l, int layer, int level)
        {
            if (!normalise(ref i, ref j, ref k, ref l))
                return;

            int index = WorldScreen.index(layer, k, l);
            byte old = worldScreens[i, j].blocks[index];

            // The water pass rewrites unchanged neighbours, so only real changes refresh the view.
            if (old > ID.water10 || old == level)
                return;

            worldScreens[i, j].blocks[index] = (byte)level;

            if (Game1.screenRects != null)
            {
                // Air and water both count as open to terrain edges, so the neighbours keep their
                // textures.
                Game1.screenRects.updateBlockTexture(i, j, k, l, layer);

                if (level > 0)
                {
                    Game1.screenRects.activateWaterScreen(i, j);
                }
            }
        }

        /// <summary>
        /// The collision class (FrontBlock.BlockType as int) of the front cell: 0 air, 1 liquid,
        /// 2 solid, 3 pass-through, 5 platform, 6 left slope, 7 right slope. 0 outside the world.
        /// </summary>
        public int getFrontBlockCollisionType(int i, int j, int k, int l)
        {
            if (!normalise(ref i, ref j, ref k, ref l))
                return 0;

            return (int)FrontBlock.getType(getByte(i, j, k, l, 0));
        }

        /// <summary>
        /// Above 0 when a pickaxe can hit the front cell: its collision class, with air and water
        /// both giving 0 (so blocks may be placed into water).
        /// </summary>
        public int getBlockTypePlayerHit(int i, int j, int k, int l, int layer)
        {
            if (!normalise(ref i, ref j, ref k, ref l))
                return 0;

            FrontBlock.BlockType type = FrontBlock.getType(getByte(i, j, k, l, layer));

            return type == FrontBlock.BlockType.liquid ? 0 : (int)type;
        }

        /// <summary>
        /// The environment of screen (i, j) (ID.skyScreen .. ID.nonInteractableScreen). Outside the
        /// world it is nonInteractable, so nothing can be hit or placed there.
        /// </summary>
        public int getScreenRef(int i, int j)
        {
            if (i < 0 || i >= Game1.screensHigh || j < 0 || j >= Game1.screensWide)
                return ID.nonInteractableScreen;

            return worldScreens[i, j].screenRef;
        }

        public void updateSpawnPoint(int i, int j, int k, int l)
        {
            spawnI = i;
            spawnJ = j;
            spawnK = k;
            spawnL = l;
        }

        #endregion

        #region World creation

        /// <summary>
        /// Builds a new world of screensWide × screensWide screens: sky, a hilly forest surface at
        /// groundLevel with a sea at each end, caves below and a solid bottom row. Runs on a
        /// background thread, so it writes the arrays directly and touches no graphics.
        /// </summary>
        public void createNewWorld(int worldType, int screensWide)
        {
            Game1.modifyWorldStats(screensWide);

            Random random = Game1.random;
            int columns = Game1.screensWide * Game1.blocksWide;
            int rows = Game1.screensHigh * Game1.blocksHigh;
            int groundRow = Game1.iUndergroundStart * Game1.blocksHigh;
            int bottomRow = (Game1.screensHigh - 1) * Game1.blocksHigh;
            int seaScreens = Math.Min(2, Game1.screensWide / 4);
            int seaColumns = seaScreens * Game1.blocksWide;

            #region Screen references

            for (int i = 0; i < Game1.maxScreensHigh; i++)
            {
                for (int j = 0; j < Game1.maxScreensWide; j++)
                {
                    Array.Clear(worldScreens[i, j].blocks, 0, WorldScreen.size);

                    if (i >= Game1.screensHigh || j >= Game1.screensWide || i == Game1.screensHigh - 1)
                        worldScreens[i, j].screenRef = ID.nonInteractableScreen;
                    else if (i < Game1.iUndergroundStart - 1)
                        worldScreens[i, j].screenRef = ID.skyScreen;
                    else if (i <= Game1.iUndergroundStart)
                        worldScreens[i, j].screenRef = (j < seaScreens || j >= Game1.screensWide - seaScreens) ? ID.seaScreen : ID.forestScreen;
                    else
                        worldScreens[i, j].screenRef = ID.caveScreen;
                }
            }

            #endregion

            #region Surface

            // A random walk of single steps for the land, held under a line that rises one row per
            // column towards each shore, so the land meets the sea above the water line.
            int[] surface = new int[columns];
            int height = groundRow;

            for (int c = 0; c < columns; c++)
            {
                if (random.Next(3) == 0)
                    height += random.Next(2) == 0 ? -1 : 1;

                height = MathHelper.Clamp(height, highestSurface, lowestSurface);

                int fromSea = Math.Min(c, columns - 1 - c) - seaColumns;

                if (fromSea < -shoreWidth)
                {
                    surface[c] = seaBed + random.Next(2);
                }
                else if (fromSea < 0)
                {
                    // The sea bed climbs to the shore at groundRow - 2.
                    surface[c] = groundRow - 2 - (fromSea * (seaBed - groundRow + 2)) / shoreWidth;
                }
                else
                {
                    height = Math.Min(height, groundRow - 2 + fromSea);
                    surface[c] = height;
                }
            }

            // The spawn stands on two flat cells near the middle.
            int spawnColumn = columns / 2 + random.Next(-10, 11);
            surface[spawnColumn + 1] = surface[spawnColumn];

            for (int c = 0; c < columns; c++)
            {
                int top = surface[c];
                bool sea = Math.Min(c, columns - 1 - c) < seaColumns && top > groundRow;

                if (sea)
                {
                    // Full water up to groundRow; the shore either side stands higher, so it stays
                    // still until disturbed.
                    for (int r = groundRow; r < top; r++)
                    {
                        setCell(r, c, 0, ID.water10);
                    }
                }

                setCell(top, c, 0, sea ? ID.earth : ID.grass);

                for (int r = top + 1; r < rows; r++)
                {
                    setCell(r, c, 0, ID.earth);
                }

                for (int r = top; r < rows; r++)
                {
                    setCell(r, c, 2, ID.earthRear);
                }
            }

            #endregion

            #region Caves

            // Worms wander mostly sideways through the cave screens, clearing the front layer and
            // keeping the rear wall. Cave screens start 3 rows below the lowest sea bed, and the
            // bottom screen row stays solid, as falling out of the world kills the player.
            int caveTop = (Game1.iUndergroundStart + 1) * Game1.blocksHigh;
            int worms = Game1.screensWide * (Game1.screensHigh - Game1.iUndergroundStart - 2) / 10;

            for (int w = 0; w < worms; w++)
            {
                float r = random.Next(caveTop, bottomRow);
                float c = random.Next(columns);
                float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
                int radius = random.Next(1, 3);
                int steps = random.Next(40, 160);

                for (int s = 0; s < steps; s++)
                {
                    for (int dr = -radius; dr <= radius; dr++)
                    {
                        for (int dc = -radius; dc <= radius; dc++)
                        {
                            int cr = (int)r + dr;
                            int cc = (int)c + dc;

                            if (dr * dr + dc * dc <= radius * radius && cr >= caveTop && cr < bottomRow && cc > 0 && cc < columns - 1)
                            {
                                setCell(cr, cc, 0, ID.emptyFrontLayer);
                            }
                        }
                    }

                    angle += (float)(random.NextDouble() - 0.5) * 0.8f;
                    c += (float)Math.Cos(angle);
                    r += (float)Math.Sin(angle) * 0.5f;
                }
            }

            #endregion

            #region Trees and plants

            int lastTree = -10;

            for (int c = seaColumns + 1; c < columns - seaColumns - 1; c++)
            {
                int top = surface[c];

                if (top > groundRow || Math.Abs(c - spawnColumn) < 5)
                    continue;

                if (c - lastTree > 3 && random.Next(4) == 0)
                {
                    lastTree = c;
                    int trunk = random.Next(3, 8);

                    for (int r = top - 1; r >= top - trunk; r--)
                    {
                        setCell(r, c, 1, ID.forestTree);
                    }

                    setCell(top - trunk - 1, c, 1, ID.forestTreeCap);

                    if (random.Next(2) == 0)
                    {
                        // A branch on a trunk row above the lowest, where the side is open.
                        int r = top - random.Next(2, trunk + 1);
                        int side = random.Next(2) == 0 ? c - 1 : c + 1;

                        if (surface[side] > r)
                            setCell(r, side, 1, ID.forestBranch);
                    }
                }
                else if (random.Next(3) == 0 && getCell(top - 1, c, 1) == 0)
                {
                    setCell(top - 1, c, 1, random.Next(ID.wildGrass, ID.pinkFlower + 1));
                }
            }

            #endregion

            int spawnRow = surface[spawnColumn] - 1;
            setCell(spawnRow, spawnColumn, 1, ID.transporter);
            updateSpawnPoint(spawnRow / Game1.blocksHigh, spawnColumn / Game1.blocksWide, spawnRow % Game1.blocksHigh, spawnColumn % Game1.blocksWide);
        }

        /// <summary>
        /// Writes an ID into a cell by world tile row and column, with no refresh.
        /// </summary>
        void setCell(int row, int column, int layer, int id)
        {
            worldScreens[row / Game1.blocksHigh, column / Game1.blocksWide].blocks[WorldScreen.index(layer, row % Game1.blocksHigh, column % Game1.blocksWide)] = (byte)(id & 0xFF);
        }

        byte getCell(int row, int column, int layer)
        {
            return worldScreens[row / Game1.blocksHigh, column / Game1.blocksWide].blocks[WorldScreen.index(layer, row % Game1.blocksHigh, column % Game1.blocksWide)];
        }

        #endregion

        #region Saving and loading

        /// <summary>
        /// Writes the header (magic, version, screensWide, screensHigh, spawn i, j, k, l), then
        /// for each screen row and column its screenRef byte and its 800 cell bytes. Runs on a
        /// background thread while play goes on, without locks.
        /// </summary>
        public void saveWorld(BinaryWriter writer)
        {
            writer.Write(saveMagic);
            writer.Write(saveVersion);
            writer.Write(Game1.screensWide);
            writer.Write(Game1.screensHigh);
            writer.Write(spawnI);
            writer.Write(spawnJ);
            writer.Write(spawnK);
            writer.Write(spawnL);

            for (int i = 0; i < Game1.screensHigh; i++)
            {
                for (int j = 0; j < Game1.screensWide; j++)
                {
                    writer.Write((byte)worldScreens[i, j].screenRef);
                    writer.Write(worldScreens[i, j].blocks);
                }
            }
        }

        /// <summary>
        /// Reads what saveWorld wrote. Everything is read before the world is changed, because
        /// Storage swallows exceptions and the game carries on with the world as it was.
        /// </summary>
        public void loadWorld(BinaryReader reader)
        {
            if (reader.ReadInt32() != saveMagic || reader.ReadInt32() != saveVersion)
                throw new InvalidDataException("Not a saved world");

            int wide = reader.ReadInt32();
            int high = reader.ReadInt32();

            if (wide < 1 || wide > Game1.maxScreensWide || high != wide)
                throw new InvalidDataException("Bad world size");

            int newSpawnI = reader.ReadInt32();
            int newSpawnJ = reader.ReadInt32();
            int newSpawnK = reader.ReadInt32();
            int newSpawnL = reader.ReadInt32();

            byte[,] screenRefs = new byte[high, wide];
            byte[,][] blocks = new byte[high, wide][];

            for (int i = 0; i < high; i++)
            {
                for (int j = 0; j < wide; j++)
                {
                    screenRefs[i, j] = reader.ReadByte();
                    blocks[i, j] = reader.ReadBytes(WorldScreen.size);

                    if (blocks[i, j].Length != WorldScreen.size)
                        throw new EndOfStreamException();
                }
            }

            for (int i = 0; i < high; i++)
            {
                for (int j = 0; j < wide; j++)
                {
                    worldScreens[i, j].screenRef = screenRefs[i, j];
                    worldScreens[i, j].blocks = blocks[i, j];
                }
            }

            updateSpawnPoint(newSpawnI, newSpawnJ, newSpawnK, newSpawnL);
            Game1.modifyWorldStats(wide);
        }

        #endregion
    }

    /// <summary>
    /// One screen of the world: its environment (ID.skyScreen etc.) and one byte per tile per
    /// layer, 0 meaning empty. The byte is the ID less 256 × layer.
    /// </summary>
    public class WorldScreen
    {
        public const int size = Game1.blockLayers * Game1.blocksHigh * Game1.blocksWide;

        public int screenRef;

        /// <summary>
        /// Laid out [layer][k][l]; see index.
        /// </summary>
        public byte[] blocks = new byte[size];

        public static int index(int layer, int k, int l)
        {
            return (layer * Game1.blocksHigh + k) * Game1.blocksWide + l;
        }
    }
}
