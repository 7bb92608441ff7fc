using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using New_World_Creation;
using Xunit;

namespace New_World_Creation.Tests
{
    /// <summary>
    /// Building (issue 4): the hotbar, the item info view, placing in four layers, the tools,
    /// water and falling trees. Cells are addressed by world tile row and column; World carries
    /// them into the right screen.
    /// </summary>
    public partial class Jobs
    {
        void SetCell(int row, int col, int layer, int value)
        {
            fx.Run(() =>
            {
                if (layer == 0 && value <= ID.water10)
                    Game1.gameWorld.changeBlockRefWater(0, 0, row, col, 0, value);
                else
                    Game1.gameWorld.changeBlockRef(0, 0, row, col, layer, value);
            });
        }

        /// <summary>
        /// Clears the space round the player and lays a flat floor of earth two rows deep under
        /// them; returns the floor row and the player's column once they stand on it.
        /// </summary>
        (int row, int col) BuildSite()
        {
            fx.ReachPlay();
            int row = (P1.boundingRect.Bottom + 39) / 40, col = P1.boundingRect.Center.X / 40;
            fx.Run(() =>
            {
                for (int r = row - 7; r <= row + 1; r++)
                    for (int c = col - 8; c <= col + 8; c++)
                        for (int layer = 3; layer >= 0; layer--)
                            Game1.gameWorld.changeBlockRef(0, 0, r, c, layer, layer == 0 && r >= row ? ID.earth : 0);
            });
            fx.FramesUntil(() => P1.isOnFloor && P1.boundingRect.Bottom == row * 40);
            return (row, col);
        }

        /// <summary>
        /// The right stick pointing from the player's centre to the centre of a cell.
        /// </summary>
        static Vector2 Aim(int row, int col)
        {
            Point centre = P1.boundingRect.Center;
            return new Vector2((col * 40 + 20 - centre.X) / 120f, -(row * 40 + 20 - centre.Y) / 120f);
        }

        /// <summary>
        /// Points the guide with the right stick and pulls one trigger for a frame; the check
        /// runs straight after that frame.
        /// </summary>
        void Use(Vector2 stick, bool left = true, Action check = null)
        {
            fx.Hold(0, GameFixture.Pad(rightStick: stick));
            fx.Frames(2);
            fx.Hold(0, GameFixture.Pad(rightStick: stick, leftTrigger: left ? 1 : 0, rightTrigger: left ? 0 : 1));
            fx.Frame();
            check?.Invoke();
            fx.Hold(0, GameFixture.Pad());
            // The hand shakes when nothing could be done; the next pull waits for it.
            fx.FramesUntil(() => !(bool)GameFixture.Field(P1, "disableAction"));
        }

        void LeftSlot(int slot)
        {
            while (P1.inventory.getActiveSlotLeft != slot)
                fx.Press(Buttons.LeftShoulder);
        }

        void RightTool(int reference)
        {
            while (P1.inventory.getActiveItemRight().getReference != reference)
                fx.Press(Buttons.RightShoulder);
        }

        /// <summary>
        /// Puts an item straight into the left hand's build slot for items.
        /// </summary>
        void HoldItem(int reference)
        {
            LeftSlot(2);
            P1.inventory.mainInventoryItems[2, 0].reallocateInventoryItem(reference, 1);
            fx.Run(() => P1.inventory.resetWeapons());
        }

        /// <summary>
        /// The player's inventory view (the hotbar, or the open info view) drawn on its own into
        /// a picture of the screen.
        /// </summary>
        Color[] DrawInventory()
        {
            Color[] pixels = null;
            fx.Run(() =>
            {
                GraphicsDevice device = Game1.graphics.GraphicsDevice;
                using (RenderTarget2D target = new RenderTarget2D(device, device.Viewport.Width, device.Viewport.Height))
                {
                    device.SetRenderTarget(target);
                    device.Clear(Color.Black);
                    P1.inventory.drawInventory(Game1.spriteBatch);
                    device.SetRenderTarget(null);
                    pixels = new Color[target.Width * target.Height];
                    target.GetData(pixels);
                }
            });
            return pixels;
        }

        /// <summary>
        /// The pixels of a box of the picture, its corner given in the player's view.
        /// </summary>
        static IEnumerable<Color> Pixels(Color[] screen, Vector2 corner, int left, int top, int right, int bottom)
        {
            corner = Vector2.Transform(corner, Game1.cameraArray[0].spriteScale);
            int width = Game1.graphics.GraphicsDevice.Viewport.Width;
            for (int y = top; y < bottom; y++)
                for (int x = left; x < right; x++)
                    yield return screen[((int)corner.Y + y) * width + (int)corner.X + x];
        }

        /// <summary>
        /// The pixels of one hotbar slot, upper or lower half.
        /// </summary>
        static IEnumerable<Color> SlotPixels(Color[] screen, int slot, bool lowerHalf)
        {
            Vector2 corner = ((InventoryElement[])GameFixture.Field(typeof(Inventory), "closedInventoryElementArray"))[slot].getElementVect;
            return Pixels(screen, corner, 4, lowerHalf ? 22 : 4, 36, lowerHalf ? 38 : 18);
        }

        [Fact]
        public void J401_hotbar_shoulders_move_each_hand_the_dpad_picks_block_and_tileset_icons_and_quantities_show()
        {
            fx.ReachPlay();
            Inventory inv = P1.inventory;
            List<int>[] front = (List<int>[])GameFixture.Field(inv, "frontBlocks"), items = (List<int>[])GameFixture.Field(inv, "itemBlocks");

            int right = inv.getActiveSlotRight;
            fx.Press(Buttons.RightShoulder);
            Assert.Equal(right == 9 ? 5 : right + 1, inv.getActiveSlotRight);
            RightTool(ID.axe);
            Assert.Equal(GenericWeapon.WeaponType.axe, P1.getRightWeapon.weaponType);

            LeftSlot(1);
            while ((int)GameFixture.Field(inv, "tileSetSelection") > 0)
                fx.Press(Buttons.DPadLeft);
            Assert.Equal(front[0][((int[])GameFixture.Field(inv, "blockSelection"))[1]], inv.getActiveItemLeft().getReference);
            fx.Press(Buttons.DPadRight);
            Assert.Equal(1, (int)GameFixture.Field(inv, "tileSetSelection"));
            int[] selection = (int[])GameFixture.Field(inv, "blockSelection");
            Assert.Equal(front[1][selection[1]], inv.getActiveItemLeft().getReference);
            Assert.Equal(items[1][selection[2]], inv.mainInventoryItems[2, 0].getReference);
            int before = selection[1];
            fx.Press(Buttons.DPadDown);
            Assert.Equal(front[1][(before + 1) % front[1].Count], inv.getActiveItemLeft().getReference);
            fx.Press(Buttons.DPadUp);
            Assert.Equal(front[1][before], inv.getActiveItemLeft().getReference);

            // The icon of slot 3 and the quantity of a stack in slot 0 change what the hotbar shows.
            Color[] shown = DrawInventory();
            int background = inv.mainInventoryItems[3, 0].getReference;
            inv.mainInventoryItems[3, 0].reallocateInventoryItem(0, 0);
            Assert.NotEqual(SlotPixels(DrawInventory(), 3, false), SlotPixels(shown, 3, false));
            inv.mainInventoryItems[3, 0].reallocateInventoryItem(background, 1);
            inv.mainInventoryItems[0, 0].reallocateInventoryItem(ID.earth, 1);
            shown = DrawInventory();
            inv.mainInventoryItems[0, 0].addItems(49);
            Assert.NotEqual(SlotPixels(DrawInventory(), 0, true), SlotPixels(shown, 0, true));
            inv.mainInventoryItems[0, 0].reallocateInventoryItem(0, 0);
        }

        [Fact]
        public void J402_Y_shows_the_left_hand_item_info_and_A_B_X_Y_close_it()
        {
            fx.ReachPlay();
            Inventory inv = P1.inventory;
            LeftSlot(2);
            foreach (Buttons close in new[] { Buttons.A, Buttons.B, Buttons.X, Buttons.Y })
            {
                fx.Press(Buttons.Y);
                Assert.Equal(6, P1.state);
                Assert.True(inv.getInventoryActive);
                string[] info = (string[])GameFixture.Field(inv, "infoStrings"), summary = (string[])GameFixture.Field(inv, "summaryStrings");
                Assert.Equal(inv.getActiveItemLeft().title, info[0]);
                Assert.NotEqual("", info[0]);
                string[] lines = info[1].Split('\n');
                Assert.True(lines.Length > 1);
                Assert.All(lines, line => Assert.True(Game1.font.MeasureString(line).X <= 260));
                Assert.Equal(8, summary.Length);
                Assert.All(summary, line => Assert.False(string.IsNullOrEmpty(line)));
                // Each summary line is written (in white) where the view lays it out.
                Color[] shown = DrawInventory();
                Assert.All((Vector2[])GameFixture.Field(inv, "summaryStringVects"), corner => Assert.Contains(Pixels(shown, corner, 0, 4, 60, 16), pixel => pixel.R > 200 && pixel.B > 200));
                fx.Press(close);
                Assert.Equal(1, P1.state);
                Assert.False(inv.getInventoryActive);
            }
        }

        [Fact]
        public void J403_the_trigger_places_at_the_guide_in_four_layers_and_water_flows()
        {
            (int row, int col) = BuildSite();
            Inventory inv = P1.inventory;
            // The natural tileset: earth and water, the rear wall, plants that stand on a floor.
            LeftSlot(1);
            while ((int)GameFixture.Field(inv, "tileSetSelection") > 0)
                fx.Press(Buttons.DPadLeft);
            while (inv.getActiveItemLeft().getReference != ID.earth)
                fx.Press(Buttons.DPadDown);

            Use(Aim(row - 1, col + 2));
            Assert.Equal(ID.earth, Cell(row - 1, col + 2, 0));
            Assert.Equal(new Rectangle((col + 2) * 40, (row - 1) * 40, 40, 40), P1.getActionGuide.getActionGuideRect);

            LeftSlot(3);
            Use(Aim(row - 3, col - 1));
            Assert.Equal(inv.getActiveItemLeft().getReference, Cell(row - 3, col - 1, 2));

            LeftSlot(4);
            Use(Aim(row - 1, col - 2));
            Assert.Equal(inv.getActiveItemLeft().getReference, Cell(row - 1, col - 2, 3));

            LeftSlot(2);
            Use(Aim(row - 1, col + 3));
            Assert.Equal(inv.getActiveItemLeft().getReference, Cell(row - 1, col + 3, 1));

            // Water poured into the air falls and spreads along the floor.
            LeftSlot(1);
            while (inv.getActiveItemLeft().getReference != ID.water10)
                fx.Press(Buttons.DPadDown);
            Use(Aim(row - 3, col - 3));
            fx.FramesUntil(() => Cell(row - 3, col - 3, 0) == 0 && Enumerable.Range(col - 8, 17).Count(c => Cell(row - 1, c, 0) > 0) >= 3);

            // With the stick idle, a held pickaxe aims itself at a block beside the player and
            // the trigger breaks that one.
            RightTool(ID.pickAxe);
            fx.Frames(2);
            Assert.False(P1.getActionGuide.active);
            Assert.True(P1.getActionGuide.autoAim);
            Rectangle aimed = P1.activeRect;
            Assert.True(Cell(aimed.Y / 40, aimed.X / 40, 0) > ID.water10);
            Hit(ID.pickAxe, aimed.Y / 40, aimed.X / 40, 0, guided: false);
        }

        /// <summary>
        /// Hits a cell with a tool, aimed with the guide or left to auto-aim, until what was
        /// there is gone; every hit spills particles.
        /// </summary>
        void Hit(int tool, int row, int col, int layer, bool guided = true)
        {
            RightTool(tool);
            int block = Cell(row, col, layer);
            for (int n = 0; n < 5 && Cell(row, col, layer) == block; n++)
            {
                object spilled = GameFixture.Field(Game1.particleList, "nextParticle");
                Use(guided ? Aim(row, col) : Vector2.Zero, false, () => Assert.NotEqual(spilled, GameFixture.Field(Game1.particleList, "nextParticle")));
            }
            Assert.NotEqual(block, Cell(row, col, layer));
        }

        [Fact]
        public void J404_tools_break_their_layer_with_a_swing_and_particles_and_a_cut_tree_falls()
        {
            (int row, int col) = BuildSite();
            // A block with an ornament on it and water held beside it; a background wall, a wire,
            // a table and a tree.
            SetCell(row - 1, col + 2, 0, ID.stoneBrick);
            SetCell(row - 2, col + 2, 1, ID.terracottaPlantPot);
            SetCell(row - 1, col + 4, 0, ID.stoneBrick);
            SetCell(row - 1, col + 3, 0, ID.water10);
            SetCell(row - 2, col - 2, 2, 514);
            SetCell(row - 1, col - 2, 3, 769);
            SetCell(row - 1, col - 3, 1, ID.set1Table);
            fx.Frames(5);

            Hit(ID.pickAxe, row - 1, col + 2, 0);
            Assert.Equal(0, Cell(row - 2, col + 2, 1));
            fx.FramesUntil(() => Cell(row - 1, col + 2, 0) > 0 && Cell(row - 1, col + 2, 0) <= ID.water10);

            Hit(ID.hammer, row - 2, col - 2, 2);
            Assert.Equal(0, Cell(row - 2, col - 2, 2));
            Hit(ID.wireCutters, row - 1, col - 2, 3);
            Assert.Equal(0, Cell(row - 1, col - 2, 3));
            Hit(ID.axe, row - 1, col - 3, 1);
            Assert.Equal(0, Cell(row - 1, col - 3, 1));

            // The tree: cut at the foot, it leaves the world as a whole, falls, then lands.
            for (int r = row - 1; r >= row - 3; r--)
                SetCell(r, col - 3, 1, ID.forestTree);
            SetCell(row - 4, col - 3, 1, ID.forestTreeCap);
            FallingTree[] trees = (FallingTree[])GameFixture.Field(Game1.screenRects, "fallingTrees");
            Hit(ID.axe, row - 1, col - 3, 1);
            Assert.All(new[] { row - 1, row - 2, row - 3, row - 4 }, r => Assert.Equal(0, Cell(r, col - 3, 1)));
            fx.FramesUntil(() => !trees.Any(tree => tree.active), 20);
            // It fell away from the player, who stands to its right, and lies flat.
            Assert.Contains(trees, tree => ((System.Collections.ICollection)GameFixture.Field(tree, "segments")).Count == 4 && (float)GameFixture.Field(tree, "angle") == -MathHelper.PiOver2);
        }

        [Fact]
        public void J410_stacks_fill_to_their_maximum_then_overflow_and_tools_never_stack()
        {
            fx.ReachPlay();
            Inventory inv = P1.inventory;
            InventoryItem[,] slots = inv.mainInventoryItems;
            // Row 0 has two free slots, 0 and 9; the four rows below are all free.
            void clear()
            {
                for (int x = 0; x < 10; x++)
                    for (int y = 0; y < 5; y++)
                        if (y > 0 || x == 0 || x == 9)
                            slots[x, y].reallocateInventoryItem(0, 0);
            }
            clear();

            Assert.Equal(0, inv.addInventoryItemMain(ID.earth, 150));
            Assert.Equal(new[] { 99, 51 }, new[] { slots[0, 0].getQuantity, slots[9, 0].getQuantity });
            Assert.Equal(0, inv.addInventoryItemMain(ID.earth, 60));
            Assert.Equal(new[] { 99, 99, 12 }, new[] { slots[0, 0].getQuantity, slots[9, 0].getQuantity, slots[0, 1].getQuantity });
            Assert.Equal(0, inv.addInventoryItemMain(ID.axe, 2));
            Assert.Equal(new[] { ID.axe, ID.axe }, new[] { slots[1, 1].getReference, slots[2, 1].getReference });
            Assert.Equal(1, slots[1, 1].getQuantity);
            // 37 free slots left: whatever does not fit comes back.
            Assert.Equal(100, inv.addInventoryItemMain(ID.stoneBrick, 37 * 99 + 100));

            // The left hand takes one at a time from its stack, which empties at zero.
            LeftSlot(0);
            for (int n = 0; n < 98; n++)
                inv.removeInventoryItemLeft();
            Assert.Equal(1, slots[0, 0].getQuantity);
            inv.removeInventoryItemLeft();
            Assert.Equal(0, slots[0, 0].getReference);
            Assert.Null(slots[0, 0].texture);
            clear();
        }

        [Fact]
        public void J411_items_are_placed_only_where_their_connection_type_finds_support()
        {
            (int row, int col) = BuildSite();
            // Each item with its anchor cell and the blocks that hold it: front blocks (layer 0)
            // or a background wall (layer 2).
            var cases = new[]
            {
                (ID.set1Table, row - 3, col + 2, new[] { (row - 2, col + 2, 0), (row - 2, col + 3, 0) }),  // floor
                (ID.blueFlag, row - 4, col - 2, new[] { (row - 5, col - 3, 0), (row - 4, col - 3, 0) }),   // wall
                (ID.set1LightOff, row - 3, col + 1, new[] { (row - 4, col + 1, 0) }),                      // ceiling
                (ID.wallClock, row - 2, col - 1, new[] { (row - 2, col - 1, 2) }),                         // rear
            };
            foreach (var (item, r, c, support) in cases)
            {
                HoldItem(item);
                Use(Aim(r, c));
                Assert.Equal(0, Cell(r, c, 1));
                foreach (var (supportRow, supportCol, layer) in support)
                    SetCell(supportRow, supportCol, layer, layer == 0 ? ID.stoneBrick : 514);
                Use(Aim(r, c));
                Assert.Equal(item, Cell(r, c, 1));
            }
            // The D-pad puts the build list's item back in the slot.
            fx.Press(Buttons.DPadDown);
            fx.Press(Buttons.DPadUp);
        }

        [Fact]
        public void J412_water_falls_then_spreads_level_across_a_basin()
        {
            (int row, int col) = BuildSite();
            // A basin five cells wide on the floor, walled at both ends, and ten units of water
            // three rows above its middle.
            int left = col + 2;
            SetCell(row - 1, left - 1, 0, ID.stoneBrick);
            SetCell(row - 1, left + 5, 0, ID.stoneBrick);
            SetCell(row - 4, left + 2, 0, ID.water10);
            int[] levels(int r) { return Enumerable.Range(left, 5).Select(c => Cell(r, c, 0)).ToArray(); }
            fx.FramesUntil(() => levels(row - 1).Min() > 0 && levels(row - 1).Max() - levels(row - 1).Min() <= 1, 60);
            Assert.Equal(10, levels(row - 1).Sum());
            Assert.All(new[] { row - 2, row - 3, row - 4 }, r => Assert.Equal(0, levels(r).Sum()));
        }
    }
}
