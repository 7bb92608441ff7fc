/*
 * Plays the world jobs on the shared game: the storage world slots with their wrap, trial and
 * delete paths, the lobby countdown, the generated world's layout and spawn, then walking, water,
 * the camera and cell storage. J303 carries on from the state J302 leaves when the game has
 * already left the title, and each play job calls ReachPlay before building the terrain it needs.
 * The helpers address cells by whole-world row and column through screen (0, 0), with 10 rows and
 * 20 columns per screen and 40 pixels per cell, which matches the 400 by 800 pixel screens the
 * camera centre is divided by. Arena and Flat rebuild ground beside the spawn, so each movement
 * job starts from known terrain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using New_World_Creation;
using Xunit;

namespace New_World_Creation.Tests
{
    /// <summary>
    /// Issue 3: the world slots, the lobby, a new world, and play in it.
    /// </summary>
    public partial class Jobs
    {
        [Fact]
        public void J301_world_slots_list_storage_wrap_delete_refuse_in_trial_and_open_the_lobby()
        {
            fx.ReachTitleMenu();
            // Two copies of the current world go straight into the storage container's folder
            // under the first two slot file names, so the list must name those slots World 1 and
            // World 2.
            string folder = Path.Combine(fx.storageRoot, (string)GameFixture.Field(typeof(Storage), "containerName"));
            Directory.CreateDirectory(folder);
            string first = Path.Combine(folder, Storage.accessWorlds[0]);
            string saved = Path.Combine(folder, Storage.accessWorlds[1]);
            foreach (string file in new[] { first, saved })
                using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
                    Game1.gameWorld.saveWorld(writer);

            fx.Press(Buttons.A);
            fx.FramesUntil(() => fx.TitleState == "worldSelection");
            Assert.Equal(new[] { "World 1", "World 2", "EMPTY", "EMPTY" }, Game1.titleScreen.worldNames);
            Assert.False(Game1.titleScreen.newWorld);

            // With no storage device every slot shows empty, and so starts a new world.
            fx.Press(Buttons.B);
            // The device is kept so it can be put back before the list is opened again with
            // storage.
            var device = Game1.storage.deviceForAll;
            Game1.storage.deviceForAll = null;
            fx.Press(Buttons.A);
            Assert.Equal(new[] { "EMPTY", "EMPTY", "EMPTY", "EMPTY" }, Game1.titleScreen.worldNames);
            Assert.True(Game1.titleScreen.newWorld);
            fx.Press(Buttons.B);
            Game1.storage.deviceForAll = device;
            fx.Press(Buttons.A);
            fx.FramesUntil(() => fx.TitleState == "worldSelection");
            // Up lands on 3 and two Downs go 3 to 0 to 1, so the selection wraps both ways and
            // ends on the saved world in slot 1.
            fx.Press(Buttons.DPadUp);
            Assert.Equal(3, Game1.titleScreen.worldSlotSelection);
            fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.DPadDown);
            Assert.Equal(1, Game1.titleScreen.worldSlotSelection);
            Assert.False(Game1.titleScreen.newWorld);

            // In trial mode A on a saved world only asks to buy; the stand-in dismisses the box.
            Guide.SetTrialModeForTest(true);
            // A is held for one frame and released on the next, so the purchase prompt is seen
            // open (waitingResult true) and then closed, with the title and the world list left as
            // they were.
            fx.Hold(0, GameFixture.Pad(Buttons.A));
            fx.Frame();
            Assert.True((bool)GameFixture.Field(typeof(Game1), "waitingResult"));
            fx.Hold(0, GameFixture.Pad());
            fx.Frame();
            Assert.False((bool)GameFixture.Field(typeof(Game1), "waitingResult"));
            Assert.Equal("worldSelection", fx.TitleState);
            Assert.Equal(Game1.GameState.title, Game1.gameState);

            // X on a saved slot asks for confirmation; B cancels it, and the file must still
            // exist.
            fx.Press(Buttons.X);
            Assert.Equal("deleteWorldConfirmation", fx.TitleState);
            fx.Press(Buttons.B);
            Assert.Equal("worldSelection", fx.TitleState);
            Assert.True(File.Exists(saved));

            // X then A confirms the delete; the list is rebuilt after storage work, so the job
            // waits for worldSelection before checking the file and the slot name.
            fx.Press(Buttons.X);
            fx.Press(Buttons.A);
            fx.FramesUntil(() => fx.TitleState == "worldSelection");
            Assert.False(File.Exists(saved));
            Assert.Equal("EMPTY", Game1.titleScreen.worldNames[1]);
            // The deleted slot is still selected and now empty, though slot 0 holds a world.
            Assert.True(Game1.titleScreen.newWorld);
            // The file in slot 0 is removed by hand, so no world written by this job stays in
            // storage.
            File.Delete(first);

            fx.Press(Buttons.A);
            Assert.Equal("gameLobby", fx.TitleState);
        }

        [Fact]
        public void J302_lobby_joins_player_1_changes_outfit_goes_back_and_counts_down_when_ready()
        {
            EnterLobby();
            GameLobby lobby = (GameLobby)GameFixture.Field(Game1.titleScreen, "gameLobby");
            // The cast keeps a reference to the lobby's array, so the check of ready[0] after X
            // sees the value the lobby wrote into that same array.
            int[] ready = (int[])GameFixture.Field(lobby, "playerReady");
            Assert.Equal(new[] { 1, 0, 0, 0 }, ready);
            Assert.True(Game1.players[0].active);
            Assert.DoesNotContain(Game1.players, p => p != Game1.players[0] && p.active);

            int outfit = Game1.players[0].outfit;
            fx.Press(Buttons.Y);
            // Y steps the outfit and wraps after four: an outfit of 3 becomes (3 + 1) % 4 = 0.
            Assert.Equal((outfit + 1) % 4, Game1.players[0].outfit);

            fx.Press(Buttons.B);
            Assert.Equal("worldSelection", fx.TitleState);
            fx.Press(Buttons.A);
            Assert.Equal("gameLobby", fx.TitleState);

            fx.Press(Buttons.X);
            Assert.Equal(2, ready[0]);
            // A notification is added only when it differs from the last one kept, so a countdown
            // value that shows for many frames is recorded once; the list must read 3, 2, 1, 0 in
            // that order before the state leaves title.
            List<string> shown = new List<string>();
            fx.FramesUntil(() =>
            {
                string notification = (string)GameFixture.Field(lobby, "notification");
                if (shown.Count == 0 || shown[shown.Count - 1] != notification)
                    shown.Add(notification);
                return Game1.gameState != Game1.GameState.title;
            });
            Assert.Equal(new[] { "STARTING IN 3", "STARTING IN 2", "STARTING IN 1", "STARTING IN 0" }, shown);
            Assert.Equal(Game1.GameState.createGame, Game1.gameState);
        }

        [Fact]
        public void J303_new_world_has_terrain_a_spawn_and_three_help_pages_before_play()
        {
            // Enters the lobby and readies with X only when the game is still on the title;
            // otherwise the countdown from J302 is already running.
            if (Game1.gameState == Game1.GameState.title)
            {
                EnterLobby();
                fx.Press(Buttons.X);
            }
            fx.FramesUntil(() => Game1.gameState == Game1.GameState.playingMainGame, 60);
            World world = Game1.gameWorld;
            // Screen refs take (screen row, screen column): row 0 is sky, row 2 is sea at column 0
            // but forest at column 50, row 5 is cave, and row 99 takes no interaction.
            Assert.Equal(800, Game1.groundLevel);
            Assert.Equal(ID.skyScreen, world.getScreenRef(0, 50));
            Assert.Equal(ID.seaScreen, world.getScreenRef(2, 0));
            Assert.Equal(ID.forestScreen, world.getScreenRef(2, 50));
            Assert.Equal(ID.caveScreen, world.getScreenRef(5, 50));
            Assert.Equal(ID.nonInteractableScreen, world.getScreenRef(99, 50));

            int seaColumns = 0, trees = 0, caveCells = 0;
            // 2000 columns are 100 screens of 20, and the rows walked below reach 999, which is
            // 100 screens of 10.
            for (int column = 0; column < 2000; column++)
            {
                int top = 0;
                // top is the first cell from row 0 down that is neither air nor water10, so over
                // the sea it passes the water and stops on the sea bed.
                while (Cell(top, column, 0) == 0 || Cell(top, column, 0) == ID.water10)
                    top++;
                // Row 9, the last row of the first screen row, must be air in every column.
                Assert.Equal(0, Cell(9, column, 0));
                // A column counts as sea when row 20 holds water10, and then its surface is bare
                // earth; land columns have grass on top between rows 14 and 22 with earth just
                // below.
                if (Cell(20, column, 0) == ID.water10)
                {
                    seaColumns++;
                    Assert.Equal(ID.earth, Cell(top, column, 0));
                }
                else
                {
                    Assert.InRange(top, 14, 22);
                    Assert.Equal(ID.grass, Cell(top, column, 0));
                    Assert.Equal(ID.earth, Cell(top + 1, column, 0));
                }
                // Trunks stand on layer 1 in the cell above the surface, and climbing upwards
                // while trunk cells continue must end on a cap.
                if (Cell(top - 1, column, 1) == ID.forestTree)
                {
                    trees++;
                    int crown = top - 1;
                    while (Cell(crown, column, 1) == ID.forestTree)
                        crown--;
                    Assert.Equal(ID.forestTreeCap, Cell(crown, column, 1));
                }
                // Cave cells have air in front and earthRear on layer 2, counted from row 40 down
                // to just above the last ten rows, which must all have the collision type 2 that
                // earth has.
                for (int row = 40; row < 990; row++)
                    if (Cell(row, column, 0) == 0 && Cell(row, column, 2) == ID.earthRear)
                        caveCells++;
                for (int row = 990; row < 1000; row++)
                    Assert.Equal(2, world.getFrontBlockCollisionType(0, 0, row, column));
            }
            Assert.InRange(seaColumns, 40, 200);
            Assert.True(trees > 50 && caveCells > 1000, trees + " trees, " + caveCells + " cave cells");

            // Cell coordinates are the screen index times the screen size plus the offset inside
            // the screen: spawnI 1 and spawnK 5 give row 15.
            int spawnRow = world.spawnI * 10 + world.spawnK, spawnColumn = world.spawnJ * 20 + world.spawnL;
            Assert.Equal(ID.transporter, Cell(spawnRow, spawnColumn, 1));
            Assert.Equal(2, world.getFrontBlockCollisionType(0, 0, spawnRow + 1, spawnColumn));
            Assert.Equal(2, world.getFrontBlockCollisionType(0, 0, spawnRow + 1, spawnColumn + 1));
            Player player = Game1.players[0];
            fx.Frame();
            // After one frame player 1 stands at the transporter's column in pixels and one cell
            // lower: spawn row 15 gives Y = 15 * 40 + 40 = 640.
            Assert.Equal(new Vector2(spawnColumn * 40, spawnRow * 40 + 40), player.position);

            PauseMenu help = player.inventory.pauseMenu;
            Assert.Equal(Player.State.paused, player.state);
            // The pause menu opens on state 4; A moves it to 5, B to 6, and A on 6 sets the
            // player's state to 1.
            Assert.Equal(4, (int)GameFixture.Field(help, "state"));
            fx.Press(Buttons.A);
            Assert.Equal(5, (int)GameFixture.Field(help, "state"));
            fx.Press(Buttons.B);
            Assert.Equal(6, (int)GameFixture.Field(help, "state"));
            fx.Press(Buttons.A);
            Assert.Equal(1, player.state);
        }

        [Fact]
        public void J304_left_stick_walks_and_climbs_a_slope_and_A_jumps()
        {
            fx.ReachPlay();
            Player player = Game1.players[0];
            // The arena starts twelve columns right of the spawn, and row is the floor row that
            // Arena laid at SpawnRow().
            int column = SpawnColumn() + 12, row = Arena(column, 8);
            fx.Run(() =>
            {
                // A right slope at column + 3 leads onto earth one row higher over columns + 4 to
                // + 8, so walking right must climb one cell.
                Set(row - 1, column + 3, 0, ID.set1RightSlope);
                for (int c = column + 4; c <= column + 8; c++)
                    Set(row - 1, c, 0, ID.earth);
            });
            float x = player.position.X;
            fx.Hold(0, GameFixture.Pad(leftStick: new Vector2(1, 0)));
            fx.Frames(4);
            // Walking speed is 20 pixels over 4 frames, 5 a frame.
            Assert.Equal(x + 20, player.position.X);
            fx.FramesUntil(() => player.position.X > (column + 5) * 40, 60);
            fx.Hold(0, GameFixture.Pad());
            fx.Frame();
            StandsOn(player, row - 1);

            // The jump must rise more than 60 pixels, a cell and a half, above the floor Y before
            // it lands back on row - 1.
            float floor = player.position.Y, highest = floor;
            fx.Press(Buttons.A);
            fx.FramesUntil(() =>
            {
                highest = Math.Min(highest, player.position.Y);
                return player.isOnFloor;
            }, 60);
            Assert.True(highest < floor - 60, "jumped to " + highest);
            StandsOn(player, row - 1);
        }

        [Fact]
        public void J305_down_on_the_stick_drops_through_a_platform()
        {
            fx.ReachPlay();
            Player player = Game1.players[0];
            int column = SpawnColumn() + 12, row = Arena(column, 3);
            fx.Run(() =>
            {
                // Five platform cells replace the top of the ground and the two rows under them
                // are cleared, so a fall through the platform lands on the earth Flat left at row
                // + 3.
                for (int c = column - 2; c <= column + 2; c++)
                {
                    Set(row, c, 0, ID.woodBrickPlatform);
                    Set(row + 1, c, 0, 0);
                    Set(row + 2, c, 0, 0);
                }
            });
            fx.Frames(2);
            StandsOn(player, row);
            // A stick Y of -1 is down on an XNA thumbstick, and it is held for only one frame
            // before release.
            fx.Hold(0, GameFixture.Pad(leftStick: new Vector2(0, -1)));
            fx.Frame();
            fx.Hold(0, GameFixture.Pad());
            // A Y past row * 40 + 2 is outside StandsOn's range for the platform row, so being on
            // the floor there means the player has landed lower down.
            fx.FramesUntil(() => player.isOnFloor && player.position.Y > row * 40 + 2, 60);
            fx.Frame();
            StandsOn(player, row + 3);
        }

        [Fact]
        public void J306_water_slows_splashes_lets_the_player_swim_and_drowns_without_oxygen()
        {
            fx.ReachPlay();
            Player player = Game1.players[0];
            int column = SpawnColumn() + 12, row = Arena(column, 9);
            fx.Run(() =>
            {
                // A pool four rows deep over columns + 2 to + 7 replaces the top of the earth, so
                // walking right steps down into it.
                for (int c = column + 2; c <= column + 7; c++)
                    for (int r = row; r < row + 4; r++)
                        Set(r, c, 0, ID.water10);
            });
            fx.Hold(0, GameFixture.Pad(leftStick: new Vector2(1, 0)));
            fx.FramesUntil(() => player.isInWater, 60);
            Assert.Contains(Particles(), p => p.active && (int)GameFixture.Field(p, "type") == ID.waterParticle);
            fx.Frames(2);
            // In water, 4 frames move the player 10 pixels, half the 20 that J304 measures on dry
            // ground.
            float x = player.position.X;
            fx.Frames(4);
            Assert.Equal(x + 10, player.position.X);
            fx.Hold(0, GameFixture.Pad());

            // A strokes upwards while sinking, which a jump off the floor could not.
            Assert.False(player.isOnFloor);
            float y = player.position.Y;
            fx.Press(Buttons.A);
            Assert.True(player.position.Y < y - 5, "swam from " + y + " to " + player.position.Y);

            // With the head under water, the last of the oxygen runs out.
            fx.FramesUntil(() => player.isInWater && player.position.Y > (row + 2) * 40, 60);
            // Oxygen is cut to 2 once the player is below row + 2; the state must go to 0 and then
            // back to 1, with oxygen refilled to maxO2 and the player back on the spawn floor row.
            player.currentO2 = 2;
            fx.FramesUntil(() => player.state == 0, 60);
            fx.FramesUntil(() => player.state == 1, 60);
            Assert.Equal(player.maxO2, player.currentO2);
            Assert.Equal(SpawnRow(), Row(player));
            // Flat over columns through column + 9 fills the pool back in with earth.
            fx.Run(() => Flat(row, column, column + 9));
        }

        [Fact]
        public void J307_camera_follows_and_the_next_screen_loads_across_a_screen_edge()
        {
            fx.ReachPlay();
            Player player = Game1.players[0];
            Camera camera = Game1.cameraArray[0];
            // The camera's middle just short of the first column of a screen.
            int edge = (Game1.gameWorld.spawnJ + 2) * 20;
            Arena(edge - 1, 9);
            // Dividing the camera centre's pixels by the 400 by 800 pixel screen size gives the
            // screen row and screen column the centre lies in.
            int i = camera.getCameraArea.Center.Y / 400, j = camera.getCameraArea.Center.X / 800;
            Assert.Equal(edge / 20 - 1, j);
            Assert.DoesNotContain(Game1.screenRects.activeScreenArray, s => s.active && s.i == i && s.j == j + 2);

            fx.Hold(0, GameFixture.Pad(leftStick: new Vector2(1, 0)));
            fx.FramesUntil(() => camera.getCameraArea.Center.X / 800 == j + 1, 60);
            fx.Hold(0, GameFixture.Pad());
            // Once the camera centre crosses into the next screen column, the screen two columns
            // ahead on the same row must be active and none in the column behind the starting one.
            Assert.Contains(Game1.screenRects.activeScreenArray, s => s.active && s.i == i && s.j == j + 2);
            Assert.DoesNotContain(Game1.screenRects.activeScreenArray, s => s.active && s.j == j - 1);
            fx.FramesUntil(() => Math.Abs(camera.getCameraArea.Center.X - player.boundingRect.Center.X) < 40, 60);
            // Once the player is still, the camera comes all the way to its goal.
            fx.FramesUntil(() => camera.getCentre.X == (int)(player.position.X + player.boundingRect.Width / 2 - camera.viewport.Width / 2), 10);
        }

        [Fact]
        public void J308_world_carries_out_of_range_cells_into_the_neighbour_screens()
        {
            fx.ReachPlay();
            World world = Game1.gameWorld;
            fx.Run(() =>
            {
                // Row -1 of screen (1, 5) is row 9 of (0, 5); column 20 of (0, 5) is column 0 of (0, 6).
                world.changeBlockRef(1, 5, -1, 20, 0, ID.earth);
                Assert.Equal(ID.earth, world.getBlockReference(0, 6, 9, 0, 0));
                // From screen (2, 7), row -11 and column -20 are world row 20 - 11 = 9 and world
                // column 140 - 20 = 120, the same cell as (0, 6, 9, 0).
                Assert.Equal(ID.earth, world.getBlockReference(2, 7, -11, -20, 0));
                // Column 40 of screen 4 is world column 80 + 40 = 120, so the earth written there
                // gives collision type 2.
                Assert.Equal(2, world.getFrontBlockCollisionType(0, 4, 9, 40));
                world.changeBlockRef(0, 6, 9, 0, 0, 0);

                // Off the world nothing is stored and nothing throws.
                world.changeBlockRef(0, 0, -1, 0, 0, ID.earth);
                // Screen column 99 plus 20 columns is world column 2000, past the 2000 columns the
                // generation job walks.
                world.changeBlockRefWater(0, 99, 0, 20, 0, 10);
                Assert.Equal(0, world.getBlockReference(0, 0, -1, 0, 0));
                Assert.Equal(-1, world.getBlockReferenceWater(0, 99, 0, 20, 0));
                Assert.Equal(0, world.getFrontBlockCollisionType(-1, 0, 0, 0));
                Assert.Equal(0, world.getBlockTypePlayerHit(100, 0, 0, 0, 0));
                Assert.Equal(ID.nonInteractableScreen, world.getScreenRef(-1, 0));
            });
        }

        [Fact]
        public void J309_empty_cells_read_0_and_filled_cells_their_full_id_on_every_layer()
        {
            fx.ReachPlay();
            World world = Game1.gameWorld;
            fx.Run(() =>
            {
                for (int layer = 0; layer < 4; layer++)
                    Assert.Equal(0, world.getBlockReference(0, 6, 5, 5, layer));
                // Player stores byte-cast IDs, the currents full ones; both read back in full.
                world.changeBlockRef(0, 6, 5, 5, 1, unchecked((byte)ID.transporter));
                world.changeBlockRef(0, 6, 5, 5, 2, ID.earthRear);
                world.changeBlockRef(0, 6, 5, 5, 3, ID.redWire2);
                Assert.Equal(ID.transporter, world.getBlockReference(0, 6, 5, 5, 1));
                Assert.Equal(ID.earthRear, world.getBlockReference(0, 6, 5, 5, 2));
                Assert.Equal(ID.redWire2, world.getBlockReference(0, 6, 5, 5, 3));
                // Clearing layers 1 to 3 leaves the cell empty on every layer again.
                for (int layer = 1; layer < 4; layer++)
                    world.changeBlockRef(0, 6, 5, 5, layer, 0);
                Assert.Equal(0, world.getBlockReference(0, 6, 5, 5, 3));
            });
        }

        [Fact]
        public void J310_front_blocks_collide_by_kind_and_only_air_or_water_takes_water()
        {
            fx.ReachPlay();
            World world = Game1.gameWorld;
            // Each row pairs a front ID with the collision type expected for it.
            int[,] kinds =
            {
                { 0, 0 }, { ID.water1 + 3, 1 }, { ID.earth, 2 }, { ID.set1WindowFront, 2 }, { ID.set2Banister, 3 },
                { ID.woodBrickPlatform, 5 }, { ID.set1Shelf, 5 }, { ID.set1LeftSlope, 6 }, { ID.set2StairsLeft, 6 },
                { ID.set1RightSlope, 7 }, { ID.set2StairsRight, 7 },
            };
            fx.Run(() =>
            {
                for (int n = 0; n < kinds.GetLength(0); n++)
                {
                    world.changeBlockRef(0, 6, 5, 5, 0, kinds[n, 0]);
                    Assert.Equal(kinds[n, 1], world.getFrontBlockCollisionType(0, 6, 5, 5));
                    // The pickaxe hits anything but air and water, and water only fills air or water.
                    Assert.Equal(kinds[n, 1] > 1, world.getBlockTypePlayerHit(0, 6, 5, 5, 0) > 0);
                    // getBlockReferenceWater gives the cell's ID where the collision type is 0 or
                    // 1, and -1 anywhere else.
                    Assert.Equal(kinds[n, 1] <= 1 ? kinds[n, 0] : -1, world.getBlockReferenceWater(0, 6, 5, 5, 0));
                }
                // The cell still holds set2StairsRight from the table's last row, so a water write
                // there leaves it unchanged; on air, level 10 makes water10 and level 0 empties
                // the cell again.
                world.changeBlockRefWater(0, 6, 5, 5, 0, 10);
                Assert.Equal(ID.set2StairsRight, world.getBlockReference(0, 6, 5, 5, 0));
                world.changeBlockRef(0, 6, 5, 5, 0, 0);
                world.changeBlockRefWater(0, 6, 5, 5, 0, 10);
                Assert.Equal(ID.water10, world.getBlockReference(0, 6, 5, 5, 0));
                world.changeBlockRefWater(0, 6, 5, 5, 0, 0);
                Assert.Equal(0, world.getBlockReference(0, 6, 5, 5, 0));
            });
        }

        /// <summary>
        /// From the title (or the lobby itself) into the lobby on an empty slot.
        /// </summary>
        void EnterLobby()
        {
            if (fx.TitleState == "gameLobby")
                return;
            fx.ReachTitleMenu();
            fx.Press(Buttons.A);
            fx.FramesUntil(() => fx.TitleState == "worldSelection");
            // Steps down the slots until the selected one is empty.
            while (!Game1.titleScreen.newWorld)
                fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.A);
        }

        // Rows and columns counted over the whole world; World carries them into their screen.
        static int Cell(int row, int column, int layer)
        {
            // Screen (0, 0) with world coordinates: row 15, column 45 is carried to row 5, column
            // 5 of screen (1, 2).
            return Game1.gameWorld.getBlockReference(0, 0, row, column, layer);
        }

        static void Set(int row, int column, int layer, int id)
        {
            Game1.gameWorld.changeBlockRef(0, 0, row, column, layer, id);
        }

        static int SpawnRow()
        {
            // The plus one gives the row under the transporter: spawnI 1 and spawnK 5 give 16.
            return Game1.gameWorld.spawnI * 10 + Game1.gameWorld.spawnK + 1;
        }

        static int SpawnColumn()
        {
            return Game1.gameWorld.spawnJ * 20 + Game1.gameWorld.spawnL;
        }

        /// <summary>
        /// Flat ground at the spawn's floor row from column - 3 to column + width, with player 1 put
        /// down at column and the camera on him. Returns the row.
        /// </summary>
        int Arena(int column, int width)
        {
            int row = SpawnRow();
            Player player = Game1.players[0];
            fx.Run(() =>
            {
                Flat(row, column - 3, column + width);
                // His feet go at the top of the floor row in pixels: column 30 and row 16 put him
                // at (1200, 640).
                player.position = new Vector2(column * 40, row * 40);
                Game1.cameraArray[0].setPosition(0);
            });
            // Two frames run after the change, so the game has stepped with the new ground and
            // position before the caller goes on.
            fx.Frames(2);
            return row;
        }

        /// <summary>
        /// Open air over solid earth whose top is row, between the columns.
        /// </summary>
        static void Flat(int row, int from, int to)
        {
            // Six rows of air above row and five rows of earth from row down; whatever was there
            // before is overwritten.
            for (int column = from; column <= to; column++)
                for (int r = row - 6; r < row + 5; r++)
                    Set(r, column, 0, r < row ? 0 : ID.earth);
        }

        /// <summary>
        /// The world row the player stands on (or stands in, on the transporter's low top).
        /// </summary>
        static int Row(Player player)
        {
            // Adding 39 before dividing rounds up: Y 640 gives row 16, and Y 641 to 679 give row
            // 17.
            return ((int)player.position.Y + 39) / 40;
        }

        /// <summary>
        /// On the floor whose top is row; the feet may sit up to a step of gravity into it.
        /// </summary>
        static void StandsOn(Player player, int row)
        {
            Assert.True(player.isOnFloor);
            // A floor top of row 16 allows Y from 640 to 642.
            Assert.InRange(player.position.Y, row * 40, row * 40 + 2);
        }

        static Particle[] Particles()
        {
            return (Particle[])GameFixture.Field(Game1.particleList, "particles");
        }
    }
}
