/*
 * Drives the session through the pads: pausing, saving and loading a world slot, joining and
 * dropping players in split screen, and quitting. The tests depend on their name order. J602
 * leaves savedSlot and savedWorld for J603. J604 leaves four active players, which J605 asserts at
 * its start. worldBytes snapshots the world so states can be compared byte for byte. updatesUntil
 * steps the game without drawing. Z99 sorts last by ordinal name and ends the program that every
 * other test shares.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using New_World_Creation;
using Xunit;

namespace New_World_Creation.Tests
{
    /// <summary>
    /// The session: pause menu, save and load, split screen, leaving.
    /// </summary>
    public partial class Jobs
    {
        // The slot and the world J602 saved, for J603 to load and compare against.
        static int savedSlot;
        /// <summary>
        /// Static, so the values outlive the Jobs instance that J602 ran on and reach J603.
        /// </summary>
        static byte[] savedWorld;

        /// <summary>
        /// Opens the pause menu of a player and picks an option: 0 resume, 1 save, 2 help,
        /// 3 respawn, 4 end session or drop out.
        /// </summary>
        void pauseAndChoose(int player, int option)
        {
            // Player slots and pads can differ: after J605's rejoin, player index 2 is driven by
            // pad four, so the pad is looked up rather than taken from the player index.
            int pad = (int)Game1.controllingPlayers.returnControllingPlayer[player];
            fx.Press(Buttons.Start, pad);
            // Checks that the menu really opened before the cursor moves, so a missed Start fails
            // here rather than on a later press.
            Assert.Equal(Player.State.paused, Game1.players[player].state);
            // Counts presses down from the menu's first option, so option equals the number of
            // DPadDown presses.
            for (int n = 0; n < option; n++)
                fx.Press(Buttons.DPadDown, pad);
            fx.Press(Buttons.A, pad);
        }

        /// <summary>
        /// Every screen's environment and cells, then the spawn point.
        /// </summary>
        static byte[] worldBytes()
        {
            World world = Game1.gameWorld;
            MemoryStream bytes = new MemoryStream();
            foreach (WorldScreen screen in world.worldScreens)
            {
                // One byte of the screen's environment per screen, cut to its low byte by the
                // cast, then the raw block array. Snapshots only compare equal when the screens
                // are listed in the same order.
                bytes.WriteByte((byte)screen.screenRef);
                bytes.Write(screen.blocks, 0, screen.blocks.Length);
            }
            // The four spawn ints add 16 bytes through BitConverter, so a lost spawn point also
            // breaks equality.
            foreach (int n in new[] { world.spawnI, world.spawnJ, world.spawnK, world.spawnL })
                bytes.Write(BitConverter.GetBytes(n), 0, 4);
            return bytes.ToArray();
        }

        /// <summary>
        /// The top of the first solid front block in the column of world pixel x.
        /// </summary>
        static Vector2 groundAt(int x)
        {
            int row = 0;
            // Scans down the column from row 0 until collision type 2. For example, x = 1000 gives
            // column 25, and a first solid row of 20 returns (1000, 800), where feet rest on that
            // block.
            while (Game1.gameWorld.getFrontBlockCollisionType(0, 0, row, x / 40) != 2)
                row++;
            return new Vector2(x, 40 * row);
        }

        /// <summary>
        /// Frames without drawing until the condition holds: drawing play is slow under Xvfb, and
        /// fades and camera easing are counted in updates.
        /// </summary>
        void updatesUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting");
                // SuppressDraw skips the Draw of the next frame, so each step is one update only.
                fx.Run(() => fx.game.SuppressDraw());
                fx.Frame();
            }
        }

        static int titleSelection
        {
            // Index of the highlighted title menu entry; Z99 moves it to 3 before pressing A.
            get { return (int)GameFixture.Field(GameFixture.Field(GameFixture.Field(Game1.titleScreen, "title"), "menu"), "selection"); }
        }

        void reachSlotList()
        {
            // Works from any game state, since ReachTitleMenu first waits for the title and for
            // storage to be idle.
            fx.ReachTitleMenu();
            fx.Press(Buttons.A);
            fx.FramesUntil(() => fx.TitleState == "worldSelection");
        }

        Viewport view(int player)
        {
            return Game1.cameraArray[player].viewport;
        }

        [Fact]
        public void J601_pause_resumes_shows_three_help_pages_and_respawns_at_the_spawn_point()
        {
            fx.ReachPlay();
            Player player = Game1.players[0];
            PauseMenu menu = player.inventory.pauseMenu;

            pauseAndChoose(0, 0);
            // Resume returns the player to state 1.
            Assert.Equal(1, player.state);

            pauseAndChoose(0, 2);
            for (int page = 1; page <= 3; page++)
            {
                // Help shows pages 1 to 3 in the menu's state; A after the third returns it to 0
                // with the menu still open, and B then closes it.
                Assert.Equal(page, (int)GameFixture.Field(menu, "state"));
                fx.Press(Buttons.A);
            }
            Assert.Equal(0, (int)GameFixture.Field(menu, "state"));
            fx.Press(Buttons.B);
            Assert.Equal(1, player.state);

            World world = Game1.gameWorld;
            // Screens are 800 by 400 pixels, made of 40-pixel cells. The extra 40 is the bottom of
            // the spawn cell. For example, spawnJ 1, spawnL 3, spawnI 2 and spawnK 5 give (920,
            // 1040).
            Vector2 spawn = new Vector2(800 * world.spawnJ + 40 * world.spawnL, 400 * world.spawnI + 40 * world.spawnK + 40);
            // Moves the player 400 pixels off the spawn, onto the ground, so the respawn has a
            // real distance to undo; the check allows 60 pixels.
            player.position = groundAt((int)spawn.X + 400);
            fx.Frame();
            pauseAndChoose(0, 3);
            // Respawning passes through state 0 before play resumes in state 1.
            Assert.Equal(0, player.state);
            fx.FramesUntil(() => player.state == 1);
            Assert.True(Vector2.Distance(spawn, player.position) < 60, "back at the spawn point");
        }

        [Fact]
        public void J602_save_writes_the_world_on_a_thread_with_the_save_icon_and_end_session_shows_its_slot()
        {
            fx.ReachPlay();
            // A wire, so the mechanic layer holds something to save too.
            Game1.gameWorld.changeBlockRef(Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, 0, 0, 3, 769);
            // Saving starts a new background thread, so a changed reference shows the write ran
            // off the game thread.
            Thread before = Game1.backgroundThreadProcessor4;

            pauseAndChoose(0, 1);
            Assert.NotSame(before, Game1.backgroundThreadProcessor4);
            byte brightest = 0;
            // Records the brightest alpha of the save icon across updates, then waits until
            // storage is idle and the icon has faded back to alpha 0.
            updatesUntil(() =>
            {
                byte alpha = ((Color)GameFixture.Field(fx.game, "discColor")).A;
                brightest = Math.Max(brightest, alpha);
                return !Game1.accessingStorage && alpha == 0;
            });
            Assert.Equal(125, brightest);
            savedSlot = Game1.titleScreen.worldSlotSelection;
            savedWorld = worldBytes();
            string name = "World " + (savedSlot + 1);
            // Slot names are one-based ("World 1" for slot 0). Assert.Single requires exactly one
            // such file anywhere under the storage root.
            string file = Assert.Single(Directory.GetFiles(fx.storageRoot, name, SearchOption.AllDirectories));
            // 32 + 100 * 100 * 801 = 8,010,032 bytes.
            Assert.Equal(32 + 100 * 100 * 801, new FileInfo(file).Length);

            // The menu is still open on SAVE: down to END SESSION.
            for (int n = 1; n < 4; n++)
                fx.Press(Buttons.DPadDown);
            // From SAVE at index 1, three presses reach END SESSION at index 4.
            fx.Press(Buttons.A);
            Assert.Equal(Game1.GameState.title, Game1.gameState);
            reachSlotList();
            Assert.Equal(name, Game1.titleScreen.worldNames[savedSlot]);
            // B backs out of the slot list, leaving J603 to enter it afresh.
            fx.Press(Buttons.B);
        }

        [Fact]
        public void J603_a_saved_slot_asks_to_buy_in_trial_and_once_paid_loads_every_screen_layer_and_the_spawn()
        {
            reachSlotList();
            for (int n = 0; n < savedSlot; n++)
                fx.Press(Buttons.DPadDown);
            // Wiped, so that only a load can bring the saved world back.
            foreach (WorldScreen screen in Game1.gameWorld.worldScreens)
            {
                // Everything worldBytes reads is zeroed, along with groundLevel, so only a real
                // load can restore savedWorld.
                Array.Clear(screen.blocks, 0, screen.blocks.Length);
                screen.screenRef = 0;
            }
            Game1.gameWorld.spawnI = Game1.gameWorld.spawnJ = Game1.gameWorld.spawnK = Game1.gameWorld.spawnL = 0;
            Game1.groundLevel = 0;
            byte[] cleared = worldBytes();

            // In trial mode A asks to buy; the stand-in dismisses the box, so the ask lasts a frame.
            fx.Hold(0, GameFixture.Pad(Buttons.A));
            fx.Frame();
            // waitingResult is a static of Game1, so the Type itself is passed to Field.
            Assert.True((bool)GameFixture.Field(typeof(Game1), "waitingResult"));
            fx.Hold(0, GameFixture.Pad());
            fx.Frames(2);
            Assert.False((bool)GameFixture.Field(typeof(Game1), "waitingResult"));
            Assert.Equal("worldSelection", fx.TitleState);
            // After the prompt closes, the title stays on the slot list and nothing has been
            // loaded.
            Assert.Equal(cleared, worldBytes());

            // The finally restores trial mode, so later tests still run under it.
            Guide.SetTrialModeForTest(false);
            try
            {
                fx.Press(Buttons.A);
                Assert.Equal("gameLobby", fx.TitleState);
                fx.Press(Buttons.X);
                // The load counts as finished only once the load-screen state is reached and the
                // processor-3 thread is no longer occupied; comparing earlier could catch a
                // half-filled world.
                fx.FramesUntil(() => Game1.gameState == Game1.GameState.createGameLoadScreen && !Game1.backgroundThreadOccupiedProcessor3, 60);
                Assert.Equal(savedWorld, worldBytes());
                // The load sets groundLevel back to 800 from the 0 written above.
                Assert.Equal(800, Game1.groundLevel);
                fx.FramesUntil(() => Game1.gameState == Game1.GameState.playingMainGame && Game1.players[0].state == 1);
            }
            finally
            {
                Guide.SetTrialModeForTest(true);
            }
        }

        [Fact]
        public void J604_start_on_pads_2_to_4_joins_the_lobby_in_distinct_outfits_and_splits_the_screen_in_four()
        {
            fx.ReachPlay();
            // With one player, option 4 ends the session and returns to the title.
            pauseAndChoose(0, 4);
            Assert.Equal(Game1.GameState.title, Game1.gameState);
            reachSlotList();
            while (!Game1.titleScreen.newWorld)
                fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.A);
            Assert.Equal("gameLobby", fx.TitleState);

            for (int pad = 1; pad < 4; pad++)
            {
                // Start on pads 1 to 3 activates the player with the same index, controlled by
                // that pad.
                fx.Press(Buttons.Start, pad);
                Assert.True(Game1.players[pad].active);
                Assert.Equal((PlayerIndex)pad, Game1.controllingPlayers.returnControllingPlayer[pad]);
            }
            Assert.Equal(4, Game1.players.Select(p => p.outfit).Distinct().Count());
            // Player 2 wears outfit 1, the knight's: its boots turn about the knight's boot picture.
            Assert.Equal(1, Game1.players[1].outfit);

            // X on every pad readies all four players; each player's first-time help is then
            // cleared with A on its own pad.
            for (int pad = 0; pad < 4; pad++)
                fx.Press(Buttons.X, pad);
            fx.FramesUntil(() => Game1.gameState == Game1.GameState.playingMainGame, 60);
            for (int pad = 0; pad < 4; pad++)
                while (Game1.players[pad].state == Player.State.paused)
                    fx.Press(Buttons.A, pad);
            Assert.Same(GameFixture.Field(typeof(Armour), "setCosmeticBoots2"), ((GenericArmour)GameFixture.Field(Game1.players[1], "bootArmour")).appendageTexture);

            // The 1280 by 720 screen splits into quarters with a 4-pixel gap: 638 + 4 + 638 = 1280
            // and 358 + 4 + 358 = 720.
            Assert.Equal(new Rectangle(0, 0, 638, 358), view(0).Bounds);
            Assert.Equal(new Rectangle(642, 0, 638, 358), view(1).Bounds);
            Assert.Equal(new Rectangle(0, 362, 638, 358), view(2).Bounds);
            Assert.Equal(new Rectangle(642, 362, 638, 358), view(3).Bounds);
        }

        [Fact]
        public void J605_drop_out_re_lays_the_views_and_start_on_a_free_pad_brings_a_player_back_in()
        {
            // Needs the four active players that J604 left behind.
            Assert.True(Game1.players.All(p => p.active));

            pauseAndChoose(3, 4);
            Assert.False(Game1.players[3].active);
            // With three players, player 1 takes the whole top row and players 2 and 3 share the
            // bottom row.
            Assert.Equal(new Rectangle(0, 0, 1280, 358), view(0).Bounds);
            Assert.Equal(new Rectangle(0, 362, 638, 358), view(1).Bounds);
            Assert.Equal(new Rectangle(642, 362, 638, 358), view(2).Bounds);

            pauseAndChoose(2, 4);
            Assert.Equal(new Rectangle(0, 0, 1280, 358), view(0).Bounds);
            Assert.Equal(new Rectangle(0, 362, 1280, 358), view(1).Bounds);

            // Pad 4 joins play as the first free player.
            fx.Press(Buttons.Start, 3);
            // The first inactive slot is players[2], so it takes pad four and the bottom-right
            // view again.
            Assert.True(Game1.players[2].active);
            Assert.Equal(PlayerIndex.Four, Game1.controllingPlayers.returnControllingPlayer[2]);
            Assert.Equal(3, Game1.players.Where(p => p.active).Select(p => p.outfit).Distinct().Count());
            Assert.Equal(new Rectangle(642, 362, 638, 358), view(2).Bounds);
            fx.FramesUntil(() => Game1.players[2].state == 1);

            // Player 2 is carried far to the right: its view follows, player 1's pointer shows where.
            Player far = Game1.players[1];
            // 2400 pixels is three screen widths; groundAt keeps the player standing on solid
            // ground there.
            far.position = groundAt((int)far.position.X + 2400);
            fx.Frame();
            // Camera easing advances per update, so the test waits for the view to catch up rather
            // than checking at once.
            updatesUntil(() => Game1.cameraArray[1].getCameraArea.Contains(far.boundingRect.Center));
            Assert.False(Game1.cameraArray[0].getCameraArea.Intersects(far.boundingRect));
            Vector2 pointer = (Vector2)GameFixture.Field(Game1.players[0].playerLocations[1], "position");
            // Beyond 85 percent of the view's width, the pointer is at the edge nearest the far
            // player.
            Assert.True(pointer.X > view(0).Width * 0.85f, "the pointer sits at the right of player 1's view");

            pauseAndChoose(1, 4);
            pauseAndChoose(2, 4);
            // With one player left, the view fills the whole screen.
            Assert.Equal(new Rectangle(0, 0, 1280, 720), view(0).Bounds);
            Assert.Equal(1, Game1.players.Count(p => p.active));
        }

        [Fact]
        public void J606_loading_a_slot_with_no_file_leaves_the_world_as_it_was()
        {
            fx.ReachPlay();
            byte[] before = worldBytes();
            int slot = Game1.titleScreen.worldSlotSelection;
            // Slot 3 is taken to hold no file. The selection is restored in the finally, so later
            // tests see the player's own slot.
            Game1.titleScreen.worldSlotSelection = 3;
            // The load clears this flag even when it finds no file, which the check below relies
            // on.
            Game1.accessingStorage = true;
            try
            {
                fx.Run(() => Game1.storage.DoLoadWorld());
            }
            finally
            {
                Game1.titleScreen.worldSlotSelection = slot;
            }
            Assert.False(Game1.accessingStorage);
            Assert.Equal(before, worldBytes());
        }

        [Fact]
        public void Z99_quit_from_the_title_waits_for_storage_then_ends_the_program()
        {
            fx.ReachPlay();
            pauseAndChoose(0, 4);
            fx.ReachTitleMenu();
            Game1.accessingStorage = true;
            while (titleSelection != 3)
                fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.A);
            // With storage busy, choosing quit only moves to the exit state.
            Assert.Equal(Game1.GameState.exit, Game1.gameState);
            fx.Frames(10);
            // Ten frames pass without exiting while storage is flagged as busy; the first frame
            // after the flag clears raises Exiting.
            Assert.False(fx.exited);
            Game1.accessingStorage = false;
            fx.Frame();
            Assert.True(fx.exited);
        }
    }
}
