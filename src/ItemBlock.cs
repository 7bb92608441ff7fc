using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// An object in the item layer (IDs 256-511). The reference sits in the anchor cell (k, l) and
    /// the object extends right and up from that cell's bottom-left corner. The same class is used
    /// for the loaded screens' grids and as a scratch probe by Player and ScreenManager, so
    /// reallocate only reads per-ID data and never touches the world.
    /// </summary>
    public class ItemBlock
    {
        public enum BlockType { none, solid, platform }
        public enum ConnectionType { none, floor, leftWall, rightWall, eitherWall, ceiling, all, rear }

        // One sheet per family, one cell per ID in ID order; the names are the asset names.
        // forest has one extra cell after pinkFlower for the stump of a chopped trunk.
        enum Sheet
        {
            none, doors, trapDoors, lights, switches, tables, chairs, beds, drawbridge, transporter, ladder,
            cookers, fridges, sinks, cabinets, drawers, dressers, coffeeTables, sofas, bookcases, baths,
            bathSinks, toilets, curtains, tv, stereo, ornaments, sculptures, flags, wallDecor, largePaintings,
            grandfatherClock, forest
        }

        static Texture2D[] sheets;
        static Texture2D highlight, transporterGlow;

        public BlockType type;
        public ConnectionType connectionType;
        public int reference;
        public bool[] selected = new bool[4];
        public bool interactableItem, secondaryInteraction, illuminated;

        int i, j, k, l;
        int width = Game1.blockWidthHeight, height = Game1.blockWidthHeight;
        Sheet sheet;
        Rectangle source;
        int hitPoints;
        // Offset to the mirrored variant (B); 0 when the item has none.
        int flipOffset;
        // Leaves and flowers sound and break apart as plants, everything else as wood.
        bool plant;
        // draw has no GameTime, so the glow lasts a number of draw calls after the last
        // updateTransporter; it fades out on its own once the transport is over.
        int glowDraws;
        float glowTime;

        public static void loadTextures(ContentManager Content)
        {
            sheets = new Texture2D[Enum.GetValues(typeof(Sheet)).Length];
            for (int n = 1; n < sheets.Length; n++)
            {
                sheets[n] = Content.Load<Texture2D>("ItemBlocks/" + (Sheet)n);
            }
            highlight = Content.Load<Texture2D>("ItemBlocks/highlight");
            transporterGlow = Content.Load<Texture2D>("ItemBlocks/transporterGlow");
        }

        /// <summary>
        /// Loads the data of item reference at anchor cell (k, l) of screen (i, j). 0 (or any ID
        /// without an object) gives an empty 40x40 cell that is passable and not interactable.
        /// k and l may lie outside the screen; the rectangle is worked out from them as given.
        /// </summary>
        public void reallocate(int reference, int i, int j, int k, int l)
        {
            this.reference = reference;
            this.i = i;
            this.j = j;
            this.k = k;
            this.l = l;

            type = BlockType.none;
            connectionType = ConnectionType.none;
            interactableItem = false;
            secondaryInteraction = false;
            illuminated = false;
            flipOffset = 0;
            plant = false;
            hitPoints = 0;
            glowDraws = 0;
            sheet = Sheet.none;
            width = Game1.blockWidthHeight;
            height = Game1.blockWidthHeight;

            int r = reference;
            if (r < ID.set1DoorClosed)
            {
                // 0 (empty cell) and emptyItemLayer hold no object.
            }
            else if (r <= ID.set4DoorOpen)
            {
                setData(Sheet.doors, ID.set1DoorClosed, 40, 120, ConnectionType.floor, true);
                if (r == ID.set1DoorClosed || r == ID.set2DoorClosed || r == ID.set3DoorClosed || r == ID.set4DoorClosed)
                    type = BlockType.solid;
            }
            else if (r <= ID.set4TrapDoorOpenUp)
            {
                setData(Sheet.trapDoors, ID.set1TrapDoorClosed, 80, 10, ConnectionType.eitherWall, true);
                if ((r - ID.set1TrapDoorClosed) % 2 == 0)
                    type = BlockType.solid;
            }
            else if (r <= ID.set4LightOff)
            {
                setData(Sheet.lights, ID.set1LightOn, 40, 40, ConnectionType.all, true);
                illuminated = (r - ID.set1LightOn) % 2 == 0;
            }
            else if (r <= ID.set4SwitchOff)
            {
                setData(Sheet.switches, ID.set1SwitchOn, 40, 40, ConnectionType.all, true);
            }
            else if (r <= ID.set4Table)
            {
                setData(Sheet.tables, ID.set1Table, 80, 40, ConnectionType.floor, false);
                type = BlockType.platform;
            }
            else if (r <= ID.set4ChairR)
            {
                setData(Sheet.chairs, ID.set1ChairL, 40, 80, ConnectionType.floor, true);
                setFlip(ID.set1ChairL, 1);
            }
            else if (r <= ID.set4BedR)
            {
                setData(Sheet.beds, ID.set1BedL, 120, 40, ConnectionType.floor, true);
                setFlip(ID.set1BedL, 4);
            }
            else if (r <= ID.drawBridgeEmpty)
            {
                setData(Sheet.drawbridge, ID.drawBridgeSolid, 120, 10, ConnectionType.eitherWall, true);
                if (r == ID.drawBridgeSolid)
                    type = BlockType.platform;
            }
            else if (r == ID.transporter)
            {
                setData(Sheet.transporter, ID.transporter, 80, 10, ConnectionType.floor, true);
                type = BlockType.platform;
            }
            else if (r <= ID.ladderEmpty)
            {
                setData(Sheet.ladder, ID.ladderSolid, 40, 120, ConnectionType.rear, true);
                if (r == ID.ladderSolid)
                    type = BlockType.platform;
            }
            else if (r < ID.set1CookerL)
            {
                // 317 and 318 have no object.
            }
            else if (r <= ID.set4CookerR)
            {
                setData(Sheet.cookers, ID.set1CookerL, 80, 80, ConnectionType.floor, true);
                setFlip(ID.set1CookerL, 4);
                type = BlockType.platform;
            }
            else if (r <= ID.set4FridgeR)
            {
                setData(Sheet.fridges, ID.set1FridgeL, 40, 120, ConnectionType.floor, true);
                setFlip(ID.set1FridgeL, 4);
            }
            else if (r <= ID.set4SinkR)
            {
                setData(Sheet.sinks, ID.set1SinkL, 40, 80, ConnectionType.floor, true);
                setFlip(ID.set1SinkL, 4);
            }
            else if (r <= ID.set4CabinetR)
            {
                setData(Sheet.cabinets, ID.set1CabinetL, 80, 40, ConnectionType.floor, true);
                setFlip(ID.set1CabinetL, 4);
                type = BlockType.platform;
            }
            else if (r <= ID.set4DrawsR)
            {
                setData(Sheet.drawers, ID.set1DrawsL, 80, 40, ConnectionType.floor, true);
                setFlip(ID.set1DrawsL, 4);
                type = BlockType.platform;
            }
            else if (r <= ID.set4DresserR)
            {
                setData(Sheet.dressers, ID.set1DresserL, 80, 80, ConnectionType.floor, true);
                setFlip(ID.set1DresserL, 4);
                type = BlockType.platform;
            }
            else if (r <= ID.set4CoffeeTable)
            {
                setData(Sheet.coffeeTables, ID.set1CoffeeTable, 80, 40, ConnectionType.floor, false);
                type = BlockType.platform;
            }
            else if (r <= ID.set4SofaR)
            {
                setData(Sheet.sofas, ID.set1SofaL, 120, 80, ConnectionType.floor, true);
                setFlip(ID.set1SofaL, 4);
            }
            else if (r <= ID.set4BookcaseR)
            {
                setData(Sheet.bookcases, ID.set1BookcaseL, 80, 120, ConnectionType.floor, true);
                setFlip(ID.set1BookcaseL, 4);
                type = BlockType.platform;
            }
            else if (r <= ID.set4BathR)
            {
                setData(Sheet.baths, ID.set1BathL, 120, 40, ConnectionType.floor, true);
                setFlip(ID.set1BathL, 4);
            }
            else if (r <= ID.set4BathSinkR)
            {
                setData(Sheet.bathSinks, ID.set1BathSinkL, 40, 80, ConnectionType.floor, true);
                setFlip(ID.set1BathSinkL, 4);
            }
            else if (r <= ID.set4ToiletR)
            {
                setData(Sheet.toilets, ID.set1ToiletL, 40, 80, ConnectionType.floor, true);
                setFlip(ID.set1ToiletL, 4);
            }
            else if (r <= ID.turquioseCurtainsClosed)
            {
                setData(Sheet.curtains, ID.blueCurtainsOpen, 80, 120, ConnectionType.rear, true);
            }
            else if (r <= ID.tvRight)
            {
                setData(Sheet.tv, ID.tvLeft, 80, 80, ConnectionType.floor, true);
                setFlip(ID.tvLeft, 1);
            }
            else if (r <= ID.stereoRight)
            {
                setData(Sheet.stereo, ID.stereoLeft, 80, 40, ConnectionType.floor, true);
                setFlip(ID.stereoLeft, 1);
            }
            else if (r <= ID.figurine4)
            {
                setData(Sheet.ornaments, ID.terracottaPlantPot, 40, 40, ConnectionType.floor, false);
            }
            else if (r <= ID.sculpture4)
            {
                setData(Sheet.sculptures, ID.sculpture1, 40, 80, ConnectionType.floor, false);
            }
            else if (r <= ID.greenFlag)
            {
                setData(Sheet.flags, ID.blueFlag, 40, 80, ConnectionType.eitherWall, false);
            }
            else if (r <= ID.smallRectPainting1)
            {
                setData(Sheet.wallDecor, ID.wallClock, 40, 40, ConnectionType.rear, false);
            }
            else if (r <= ID.largeSquarePainting2)
            {
                setData(Sheet.largePaintings, ID.largeRectPainting1, 80, 80, ConnectionType.rear, false);
            }
            else if (r <= ID.grandfatherClockRight)
            {
                setData(Sheet.grandfatherClock, ID.grandfatherClockLeft, 40, 120, ConnectionType.floor, true);
                setFlip(ID.grandfatherClockLeft, 1);
            }
            else if (r >= ID.forestTree && r <= ID.pinkFlower)
            {
                // Cap and branch hang off the trunk and need no support of their own.
                setData(Sheet.forest, ID.forestTree, 40, 40, r == ID.forestTreeCap || r == ID.forestBranch ? ConnectionType.none : ConnectionType.floor, false);
                plant = r == ID.forestTreeCap || r >= ID.wildGrass;
                if (r == ID.forestTree)
                    hitPoints = 3;
            }
        }

        /// <summary>
        /// Reallocates from the item reference the world holds at (i, j, k, l).
        /// </summary>
        public void reallocate(int i, int j, int k, int l)
        {
            reallocate(Game1.gameWorld.getBlockReference(i, j, k, l, 1), i, j, k, l);
        }

        void setData(Sheet sheet, int first, int width, int height, ConnectionType connection, bool interactable)
        {
            this.sheet = sheet;
            this.width = width;
            this.height = height;
            connectionType = connection;
            interactableItem = interactable;
            source = new Rectangle((reference - first) * width, 0, width, height);
            // One hit for one cell covered, two for two or three cells, three for more, with a tool of strength 1.
            int cells = ((width + Game1.blockWidthHeight - 1) / Game1.blockWidthHeight) * ((height + Game1.blockWidthHeight - 1) / Game1.blockWidthHeight);
            hitPoints = cells <= 1 ? 1 : cells <= 3 ? 2 : 3;
        }

        /// <summary>
        /// Left and right variants come in runs of size half starting at first: the first half
        /// faces left and its mirror is half further on.
        /// </summary>
        void setFlip(int first, int half)
        {
            flipOffset = (reference - first) % (2 * half) < half ? half : -half;
            secondaryInteraction = true;
        }

        /// <summary>
        /// World pixel rectangle: the bottom-left corner is the anchor cell's, and the object
        /// extends right and up from it.
        /// </summary>
        public Rectangle getRect
        {
            get
            {
                return new Rectangle(j * Game1.screenWidth + l * Game1.blockWidthHeight, i * Game1.screenHeight + (k + 1) * Game1.blockWidthHeight - height, width, height);
            }
        }

        /// <summary>
        /// X: open or close, switch, sit, lie down or travel, depending on the item.
        /// </summary>
        public void interact(Player player)
        {
            int r = reference;
            switch (sheet)
            {
                case Sheet.doors:
                    if (r >= ID.set4DoorClosed)
                    {
                        if (r == ID.set4DoorClosed)
                        {
                            GameSoundEffects.set4DoorOpen.Play();
                            change(ID.set4DoorOpen);
                        }
                        else
                        {
                            GameSoundEffects.set4DoorClose.Play();
                            change(ID.set4DoorClosed);
                        }
                    }
                    else
                    {
                        int closed = r - (r - ID.set1DoorClosed) % 3;
                        if (r == closed)
                        {
                            // The door swings away from the player: open right when they stand
                            // to its left.
                            GameSoundEffects.doorOpen.Play();
                            change(player.boundingRect.Center.X < getRect.Center.X ? closed + 2 : closed + 1);
                        }
                        else
                        {
                            GameSoundEffects.doorClose.Play();
                            change(closed);
                        }
                    }
                    break;

                case Sheet.trapDoors:
                    if ((r - ID.set1TrapDoorClosed) % 2 == 0)
                    {
                        GameSoundEffects.doorOpen.Play();
                        change(r + 1);
                    }
                    else
                    {
                        GameSoundEffects.doorClose.Play();
                        change(r - 1);
                    }
                    break;

                case Sheet.lights:
                    GameSoundEffects.set1Light.Play();
                    change(togglePair(ID.set1LightOn));
                    Game1.screenRects.updateStaticLighting();
                    break;

                case Sheet.switches:
                    int switchSet = (r - ID.set1SwitchOn) / 2;
                    SoundEffectInstance sound = switchSet == 0 ? GameSoundEffects.switch1 : switchSet == 3 ? GameSoundEffects.switchSet4 : GameSoundEffects.switchSet2;
                    sound.Play();
                    change(togglePair(ID.set1SwitchOn));
                    // A switch on a wire sends a current along it.
                    int wire = Game1.gameWorld.getBlockReference(i, j, k, l, 3);
                    if (wire == ID.redWire || wire == ID.redWire2)
                    {
                        Game1.screenRects.newCurrent(i, j, k, l, wire);
                    }
                    break;

                case Sheet.chairs:
                case Sheet.sofas:
                case Sheet.toilets:
                    player.sit();
                    break;

                case Sheet.beds:
                    player.layDown();
                    break;

                case Sheet.drawbridge:
                    if (r == ID.drawBridgeSolid)
                    {
                        GameSoundEffects.pumpUp.Play();
                        change(ID.drawBridgeEmpty);
                    }
                    else
                    {
                        GameSoundEffects.pumpDown.Play();
                        change(ID.drawBridgeSolid);
                    }
                    break;

                case Sheet.transporter:
                    player.transport();
                    break;

                case Sheet.ladder:
                    change(r == ID.ladderSolid ? ID.ladderEmpty : ID.ladderSolid);
                    break;

                case Sheet.curtains:
                    GameSoundEffects.moveFuniture.Play();
                    change(r < ID.blueCurtainsClosed ? r + 8 : r - 8);
                    break;

                case Sheet.cookers:
                    GameSoundEffects.oilGloop.Play();
                    break;

                case Sheet.tv:
                    GameSoundEffects.tvStatic.Play();
                    break;
            }
        }

        /// <summary>
        /// B: turns furniture to face the other way.
        /// </summary>
        public void interact2(Player player)
        {
            if (flipOffset != 0)
            {
                GameSoundEffects.moveFuniture.Play();
                change(reference + flipOffset);
            }
        }

        /// <summary>
        /// Toggles between the two IDs of an on/off or closed/open pair; the pairs start at first.
        /// </summary>
        int togglePair(int first)
        {
            return (reference - first) % 2 == 0 ? reference + 1 : reference - 1;
        }

        void change(int newReference)
        {
            Game1.gameWorld.changeBlockRef(i, j, k, l, 1, newReference);
            reallocate(newReference, i, j, k, l);
        }

        /// <summary>
        /// Takes strength hit points off, with a sound and particles. Returns true when broken.
        /// </summary>
        public bool damage(int strength)
        {
            hitPoints -= strength;
            (plant ? GameSoundEffects.plants : GameSoundEffects.tree).Play();
            Rectangle rect = getRect;
            Vector2 centre = new Vector2(rect.Center.X, rect.Center.Y);
            for (int n = 0; n < 3; n++)
            {
                Game1.particleList.addParticle(plant ? ID.wildGrassParticle : ID.set1WoodParticle, new Vector2(Game1.random.Next(-3, 4), Game1.random.Next(-4, 0)), 0.5f, centre);
            }
            return hitPoints <= 0;
        }

        /// <summary>
        /// Marks a trunk whose part above was cut off, so it is drawn as a stump. Only drawn
        /// state changes; the world keeps the trunk reference.
        /// </summary>
        public void choppedTreeTop()
        {
            // The stump is the forest sheet's cell after pinkFlower; reallocate resets source.
            if (reference == ID.forestTree)
            {
                source.X = (ID.pinkFlower + 1 - ID.forestTree) * width;
            }
        }

        /// <summary>
        /// Called every frame a transport uses this pad; keeps its glow on and animates it.
        /// </summary>
        public void updateTransporter(GameTime gameTime)
        {
            glowDraws = 8;
            glowTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
        }

        /// <summary>
        /// Draws into getRect (the caller has begun the batch with the camera transform), with a
        /// highlight when player playerIndex targets it this frame. The flag is cleared here
        /// because Player sets it again every frame it still targets the item.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Rectangle cameraArea, int playerIndex)
        {
            bool isSelected = selected[playerIndex];
            selected[playerIndex] = false;
            bool glow = glowDraws > 0;
            if (glow)
                glowDraws--;

            if (sheet == Sheet.none)
                return;
            Rectangle rect = getRect;
            if (!rect.Intersects(cameraArea))
                return;

            spriteBatch.Draw(sheets[(int)sheet], rect, source, Color.White);
            if (glow)
            {
                float alpha = 0.6f + 0.4f * (float)Math.Sin(glowTime / 100f);
                spriteBatch.Draw(transporterGlow, new Rectangle(rect.X, rect.Bottom - transporterGlow.Height, rect.Width, transporterGlow.Height), Color.White * alpha);
            }
            if (isSelected)
            {
                spriteBatch.Draw(highlight, rect, Color.White * 0.3f);
            }
        }
    }
}
