using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using New_World_Creation;
using Xunit;

namespace New_World_Creation.Tests
{
    /// <summary>
    /// Issue 5: furniture that works. Each test builds a small flat stage around player 1 by
    /// writing to the world, then drives the furniture with the pads.
    /// </summary>
    public partial class Jobs
    {
        static Player P1 { get { return Game1.players[0]; } }

        // The cell player 1 stands in, in whole-world rows and columns (World carries k and l
        // over into the right screen, so (0, 0, row, column) names any cell).
        int standRow, standColumn;

        /// <summary>
        /// Clears the air and the item and wire layers around player 1, lays an earth floor under
        /// them and stands them on it facing right.
        /// </summary>
        void Stage()
        {
            fx.ReachPlay();
            fx.Hold(0, GameFixture.Pad());
            standRow = (int)(P1.position.Y - 1) / 40;
            standColumn = P1.boundingRect.Center.X / 40;
            fx.Run(() =>
            {
                for (int row = standRow - 4; row <= standRow + 1; row++)
                    for (int column = standColumn - 6; column <= standColumn + 12; column++)
                        for (int layer = 0; layer < 4; layer++)
                            Game1.gameWorld.changeBlockRef(0, 0, row, column, layer, layer == 0 && row == standRow + 1 ? ID.earth : 0);
                P1.position = new Vector2(standColumn * 40, (standRow + 1) * 40);
                P1.updateArmourRects();
            });
            // A step right faces the player toward the furniture.
            fx.Hold(0, GameFixture.Pad(leftStick: Vector2.UnitX));
            fx.Frame();
            fx.Hold(0, GameFixture.Pad());
            fx.Frames(5);
        }

        void Put(int up, int right, int layer, int id)
        {
            fx.Run(() => Game1.gameWorld.changeBlockRef(0, 0, standRow - up, standColumn + right, layer, id));
        }

        int Near(int up, int right, int layer)
        {
            return Game1.gameWorld.getBlockReference(0, 0, standRow - up, standColumn + right, layer);
        }

        /// <summary>
        /// The loaded screen holding a cell and the cell's row and column in it.
        /// </summary>
        (ActiveScreen screen, int k, int l) Loaded(int up, int right)
        {
            int row = standRow - up, column = standColumn + right;
            foreach (ActiveScreen screen in Game1.screenRects.activeScreenArray)
                if (screen.active && screen.i == row / 10 && screen.j == column / 20)
                    return (screen, row % 10, column % 20);
            throw new InvalidOperationException("screen not loaded");
        }

        /// <summary>
        /// The loaded copy of a cell's item, as the game draws and interacts with it.
        /// </summary>
        ItemBlock Item(int up, int right)
        {
            var (screen, k, l) = Loaded(up, right);
            return screen.itemLayerBlocks[k, l];
        }

        float Light(string map, int up, int right)
        {
            var (screen, k, l) = Loaded(up, right);
            return ((float[,])GameFixture.Field(screen, map))[k, l];
        }

        /// <summary>
        /// Walks right until the player stops moving (after a few frames to get going) or the
        /// condition holds.
        /// </summary>
        void WalkRight(Func<bool> until)
        {
            fx.Hold(0, GameFixture.Pad(leftStick: Vector2.UnitX));
            float x = float.NaN;
            for (int n = 0; n < 60 && (n < 5 || x != P1.position.X) && !until(); n++)
            {
                x = P1.position.X;
                fx.Frame();
            }
            fx.Hold(0, GameFixture.Pad());
            fx.Frame();
        }

        /// <summary>
        /// The right stick that puts the action guide on a cell.
        /// </summary>
        Vector2 AimNear(int up, int right)
        {
            var (screen, k, l) = Loaded(up, right);
            Point cell = screen.screenBlockRects[k, l].Center;
            return new Vector2(cell.X - P1.boundingRect.Center.X, P1.boundingRect.Center.Y - cell.Y) / 120;
        }

        /// <summary>
        /// The X and B prompts player 1 asks for in one update; the draw that would show and
        /// clear them is held back for that frame.
        /// </summary>
        (bool x, bool b) Prompts()
        {
            fx.Run(() => fx.game.SuppressDraw());
            fx.Frame();
            ActionGuide guide = P1.getActionGuide;
            (bool, bool) prompts = ((bool)GameFixture.Field(guide, "showX"), (bool)GameFixture.Field(guide, "showB"));
            fx.Frame();
            return prompts;
        }

        /// <summary>
        /// Takes item id into player 1's left hand the way a player does: the shoulder button to
        /// the item slot, the D-pad across tile sets and down the list.
        /// </summary>
        void HoldLeft(int tileSet, int id)
        {
            Inventory inventory = P1.inventory;
            while (inventory.getActiveSlotLeft != 2)
                fx.Press(Buttons.LeftShoulder);
            while ((int)GameFixture.Field(inventory, "tileSetSelection") != tileSet)
                fx.Press((int)GameFixture.Field(inventory, "tileSetSelection") < tileSet ? Buttons.DPadRight : Buttons.DPadLeft);
            while (inventory.getActiveItemLeft().getReference != id)
                fx.Press(Buttons.DPadDown);
        }

        void PutLeftAway()
        {
            while (P1.inventory.getActiveSlotLeft != 1)
                fx.Press(Buttons.LeftShoulder);
        }

        [Fact]
        public void J501_x_opens_and_closes_doors_trap_doors_curtains_drawbridge_and_ladder()
        {
            Stage();
            Put(0, 2, 1, ID.set1DoorClosed);
            Assert.Equal((true, false), Prompts());
            fx.Press(Buttons.X);
            Assert.Equal(ID.set1DoorOpenRight, Near(0, 2, 1));
            fx.Press(Buttons.X);
            Assert.Equal(ID.set1DoorClosed, Near(0, 2, 1));

            Rectangle door = Item(0, 2).getRect;
            WalkRight(() => false);
            Assert.True(P1.boundingRect.Right <= door.Left, "a closed door is a wall");
            fx.Press(Buttons.X);
            WalkRight(() => P1.boundingRect.Left >= door.Right);
            Assert.True(P1.boundingRect.Left >= door.Right, "an open door lets the player by");

            Stage();
            foreach ((int shut, int open) in new[] { (ID.set1TrapDoorClosed, ID.set1TrapDoorOpenUp), (ID.blueCurtainsOpen, ID.blueCurtainsClosed), (ID.drawBridgeSolid, ID.drawBridgeEmpty), (ID.ladderSolid, ID.ladderEmpty) })
            {
                Put(0, 2, 1, shut);
                fx.Press(Buttons.X);
                Assert.Equal(open, Near(0, 2, 1));
                fx.Press(Buttons.X);
                Assert.Equal(shut, Near(0, 2, 1));
            }
            Put(0, 2, 1, 0);
        }

        [Fact]
        public void J502_x_switches_a_light_and_the_glow_follows_even_when_broken_and_a_held_lamp_lights_the_player()
        {
            Stage();
            Put(1, 2, 1, ID.set1LightOff);
            fx.Press(Buttons.X);
            Assert.Equal(ID.set1LightOn, Near(1, 2, 1));
            Assert.Equal(1f, Light("staticLight", 1, 2));
            Assert.Equal(0.5f, Light("staticLight", 1, 5));
            fx.Press(Buttons.X);
            Assert.Equal(ID.set1LightOff, Near(1, 2, 1));
            Assert.Equal(0f, Light("staticLight", 1, 2));

            // Lit again, then broken with the axe (right hand, aimed up at the lamp).
            fx.Press(Buttons.X);
            while (P1.inventory.getActiveItemRight().getReference != 1035)
                fx.Press(Buttons.RightShoulder);
            Vector2 aim = AimNear(1, 2);
            fx.Hold(0, GameFixture.Pad(rightStick: aim));
            fx.Frame();
            fx.Hold(0, GameFixture.Pad(rightStick: aim, rightTrigger: 1));
            fx.FramesUntil(() => Near(1, 2, 1) == 0, 20);
            fx.Hold(0, GameFixture.Pad());
            fx.Frames(2);
            Assert.Equal(0f, Light("staticLight", 1, 2));
            while (P1.inventory.getActiveItemRight().getReference != 1024)
                fx.Press(Buttons.RightShoulder);

            HoldLeft(2, ID.set2LightOff);
            fx.Frame();
            Assert.Equal(1f, Light("movingLight", 0, 0));
            Assert.Equal(0.7f, Light("movingLight", 0, 3), 3);
            PutLeftAway();
            Assert.Equal(0f, Light("movingLight", 0, 3));
        }

        /// <summary>
        /// A switch at head height on a wire that runs right past two lamps.
        /// </summary>
        [Fact]
        public void J503_x_on_a_switch_sends_a_current_along_the_wire_that_switches_the_lights()
        {
            Stage();
            for (int right = 2; right <= 8; right++)
                Put(1, right, 3, ID.redWire);
            Put(1, 2, 1, ID.set1SwitchOff);
            Put(1, 5, 1, ID.set1LightOff);
            Put(1, 8, 1, ID.set2LightOff);
            fx.Press(Buttons.X);
            Assert.Equal(ID.set1SwitchOn, Near(1, 2, 1));
            fx.Frames(8);
            Assert.Equal(ID.set1LightOn, Near(1, 5, 1));
            Assert.Equal(ID.set2LightOn, Near(1, 8, 1));
            Assert.Equal(1f, Light("staticLight", 1, 8));
            Assert.Equal(ID.redWire2, Near(1, 8, 3));

            fx.Press(Buttons.X);
            fx.Frames(8);
            Assert.Equal(ID.set1SwitchOff, Near(1, 2, 1));
            Assert.Equal(ID.set1LightOff, Near(1, 5, 1));
            Assert.Equal(ID.set2LightOff, Near(1, 8, 1));
            Assert.Equal(0f, Light("staticLight", 1, 8));
        }

        [Fact]
        public void J504_placing_a_transporter_sets_the_spawn_and_x_carries_the_player_along_the_wire_to_the_other()
        {
            Stage();
            HoldLeft(4, ID.transporter);
            Vector2 aim = AimNear(0, 2);
            fx.Hold(0, GameFixture.Pad(rightStick: aim));
            fx.Frame();
            fx.Hold(0, GameFixture.Pad(rightStick: aim, leftTrigger: 1));
            fx.Frame();
            fx.Hold(0, GameFixture.Pad());
            fx.Frame();
            PutLeftAway();
            Assert.Equal(ID.transporter, Near(0, 2, 1));
            int row = standRow, column = standColumn + 2;
            World world = Game1.gameWorld;
            Assert.Equal((row / 10, column / 20, row % 10, column % 20), (world.spawnI, world.spawnJ, world.spawnK, world.spawnL));

            for (int right = 2; right <= 10; right++)
                Put(0, right, 3, ID.redWire);
            Put(0, 9, 1, ID.transporter);
            fx.Press(Buttons.X);
            Assert.Equal(5, P1.state);
            fx.Frames(2);
            Assert.True((int)GameFixture.Field(Item(0, 2), "glowDraws") > 0, "the pad glows");
            fx.FramesUntil(() => P1.state == 1, 20);
            Rectangle arrival = Item(0, 9).getRect;
            Assert.InRange(P1.boundingRect.Center.X, arrival.Left, arrival.Right);
            Assert.Equal(arrival.Top, (int)P1.position.Y);
        }

        [Fact]
        public void J505_x_sits_on_chairs_sofas_and_toilets_and_lies_on_beds_and_a_or_b_gets_up()
        {
            foreach ((int seat, Buttons up) in new[] { (ID.set1ChairL, Buttons.A), (ID.set1SofaL, Buttons.B), (ID.set1ToiletL, Buttons.A), (ID.set1BedL, Buttons.B) })
            {
                Stage();
                Put(0, 2, 1, seat);
                fx.Press(Buttons.X);
                fx.Frame();
                Assert.Equal(4, P1.state);
                Assert.True(P1.boundingRect.Intersects(Item(0, 2).getRect), "on the seat " + seat);
                fx.Press(up);
                Assert.Equal(1, P1.state);
                Assert.Equal(seat, Near(0, 2, 1));
                Put(0, 2, 1, 0);
            }
        }

        /// <summary>
        /// A T junction, a channel pointing on and a channel pointing back:
        /// row 1, columns 2-8:  start wire, wire, junction, right channel, wire+lamp A, left channel, wire+lamp B
        /// column 4, rows 2-3:  wire, wire+lamp C
        /// </summary>
        [Fact]
        public void J511_a_current_splits_at_junctions_goes_on_through_channels_and_stops_at_a_channel_pointing_back()
        {
            Stage();
            int[] row1 = { ID.redWire, ID.redWire, ID.redWire, ID.rightChannel, ID.redWire, ID.leftChannel, ID.redWire };
            for (int n = 0; n < row1.Length; n++)
                Put(1, 2 + n, 3, row1[n]);
            Put(2, 4, 3, ID.redWire);
            Put(3, 4, 3, ID.redWire);
            Put(1, 6, 1, ID.set1LightOff);
            Put(1, 8, 1, ID.set1LightOff);
            Put(3, 4, 1, ID.set1LightOff);
            fx.Run(() => Game1.screenRects.newCurrent(0, 0, standRow - 1, standColumn + 2, ID.redWire));
            fx.Frames(10);
            Assert.Equal(ID.set1LightOn, Near(1, 6, 1));
            Assert.Equal(ID.set1LightOn, Near(3, 4, 1));
            Assert.Equal(ID.set1LightOff, Near(1, 8, 1));
            Assert.Equal(ID.redWire2, Near(1, 3, 3));
            Assert.Equal(ID.redWire, Near(1, 8, 3));
            Assert.Equal(ID.rightChannel, Near(1, 5, 3));
        }

        [Fact]
        public void J512_b_turns_furniture_between_its_left_and_right_forms()
        {
            Stage();
            foreach ((int left, int right) in new[] { (ID.set2ChairL, ID.set2ChairR), (ID.set1BedL, ID.set1BedR), (ID.set3SofaL, ID.set3SofaR), (ID.set1ToiletL, ID.set1ToiletR), (ID.set1CookerL, ID.set1CookerL + 4), (ID.tvLeft, ID.tvRight) })
            {
                Put(0, 2, 1, left);
                Assert.Equal((true, true), Prompts());
                fx.Press(Buttons.B);
                Assert.Equal(right, Near(0, 2, 1));
                fx.Press(Buttons.B);
                Assert.Equal(left, Near(0, 2, 1));
            }
            Put(0, 2, 1, 0);
        }
    }
}
