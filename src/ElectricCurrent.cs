namespace New_World_Creation
{
    //a current fed by a switch: follows a wire through the world, powering the lights on it. Works like TransportCurrent, but belongs to ScreenManager rather than a player
    public class ElectricCurrent : TransportCurrent
    {
        public ElectricCurrent()
            : base(0)
        {
        }

        //powers the item on the current tile, then moves on along the wire
        public override void update()
        {
            currentWireRef = Game1.gameWorld.getBlockReference(i, j, k, l, 3);

            // Only its own wire type or a directional wire (771-774) carries the current.
            if (currentWireRef != wireRef && (currentWireRef < ID.upChannel | currentWireRef > ID.rightChannel))
            {
                active = false;
                return;
            }

            int item = Game1.gameWorld.getBlockReference(i, j, k, l, 1);

            // Lights come in on (even) and off (odd) pairs from 276 to 283; power flips them.
            if (item >= ID.set1LightOn && item <= ID.set4LightOff)
            {
                Game1.gameWorld.changeBlockRef(i, j, k, l, 1, item % 2 == 0 ? item + 1 : item - 1);
                Game1.screenRects.updateStaticLighting();
            }

            moveCurrent();
        }

        //side branches get a current of their own from the screen manager
        protected override void branch(int i, int j, int k, int l, int wireRef)
        {
            Game1.screenRects.newCurrent(i, j, k, l, wireRef);
        }
    }
}
