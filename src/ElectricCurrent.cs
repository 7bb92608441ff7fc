namespace New_World_Creation
{
    //a current fed by a switch: follows a wire through the world, powering the lights on it. Works like TransportCurrent, but belongs to ScreenManager rather than a player
    public class ElectricCurrent
    {
        /// <summary>
        /// i and j pick the screen, k the row (0-9) and l the column (0-19) within it; wireRef is
        /// the wire type this current follows and altWire the one it turns wires into.
        /// </summary>
        public int i, j, k, l, wireRef, altWire, currentWireRef;

        public bool active;

        //takes a given set of coordinates and sets it as the point at which to start the current
        public void reallocateCurrent(int i, int j, int k, int l, int wireRef)
        {
            active = true;
            this.i = i;
            this.j = j;
            this.k = k;
            this.l = l;
            this.wireRef = wireRef;
            // Each pass swaps the wire it crosses from one reference to the other, so a current
            // never walks back over the tile it just powered.
            altWire = (wireRef == 769) ? 770 : 769;
        }

        //powers the item on the current tile, then moves on along the wire
        public void update()
        {
            currentWireRef = Game1.gameWorld.getBlockReference(i, j, k, l, 3);

            // Only its own wire type or a directional wire (771-774) carries the current.
            if (currentWireRef != wireRef && (currentWireRef < 771 | currentWireRef > 774))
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

        //moves the current in the direction specified by the wire block being fed power
        void moveCurrent()
        {
            // Plain wire spreads to every matching neighbour; directional wires (else branch) step
            // only one way.
            if (currentWireRef == wireRef)
            {
                Game1.gameWorld.changeBlockRef(i, j, k, l, 3, altWire);

                // The first matching neighbour is taken by this current and each later one gets a
                // new current from the screen manager.
                int numberOfDouble = 0;

                int cNew = k;
                int rNew = l;

                int top = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 3);

                if (top == wireRef || (top >= 771 && top <= 774))
                {
                    cNew = k - 1;
                    numberOfDouble++;
                }

                int bottom = Game1.gameWorld.getBlockReference(i, j, k + 1, l, 3);

                if (bottom == wireRef || (bottom >= 771 && bottom <= 774))
                {
                    if (numberOfDouble == 0)
                    {
                        cNew = k + 1;
                    }
                    else
                    {
                        Game1.screenRects.newCurrent(i, j, k + 1, l, wireRef);
                    }

                    numberOfDouble++;
                }

                int left = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 3);

                if (left == wireRef || (left >= 771 && left <= 774))
                {
                    if (numberOfDouble == 0)
                    {
                        rNew = l - 1;
                    }
                    else
                    {
                        Game1.screenRects.newCurrent(i, j, k, l - 1, wireRef);
                    }

                    numberOfDouble++;
                }

                int right = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 3);

                if (right == wireRef || (right >= 771 && right <= 774))
                {
                    if (numberOfDouble == 0)
                    {
                        rNew = l + 1;
                    }
                    else
                    {
                        Game1.screenRects.newCurrent(i, j, k, l + 1, wireRef);
                    }

                    numberOfDouble++;
                }

                k = cNew;
                l = rNew;

                // Stepping off a screen edge moves into the next screen: rows wrap by 10, columns
                // by 20. At the world's outer edge k or l is left out of range, which World reads
                // as empty.
                if (k < 0 && i > 0)
                {
                    k += 10;
                    i--;
                }

                if (k >= 10 && i < Game1.screensHigh - 1)
                {
                    k -= 10;
                    i++;
                }

                if (l < 0 && j > 0)
                {
                    l += 20;
                    j--;
                }

                if (l >= 20 && j < Game1.screensWide - 1)
                {
                    l -= 20;
                    j++;
                }

                // No matching neighbour means a dead end, so the current stops.
                if (numberOfDouble == 0) active = false;
            }
            else
            {
                switch (currentWireRef)
                {
                    // 771-774 push up, down, left and right; the move only happens if the next
                    // tile is this current's wire type.
                    case 771:
                        if (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 3) == wireRef)
                        {
                            k--;

                            if (k < 0 && i > 0)
                            {
                                k += 10;
                                i--;
                            }
                        }
                        else
                        {
                            active = false;
                        }
                        break;

                    case 772:
                        if (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 3) == wireRef)
                        {
                            k++;

                            if (k >= 10 && i < Game1.screensHigh - 1)
                            {
                                k -= 10;
                                i++;
                            }
                        }
                        else
                        {
                            active = false;
                        }
                        break;

                    case 773:
                        if (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 3) == wireRef)
                        {
                            l--;

                            if (l < 0 && j > 0)
                            {
                                l += 20;
                                j--;
                            }
                        }
                        else
                        {
                            active = false;
                        }
                        break;

                    case 774:
                        if (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 3) == wireRef)
                        {
                            l++;

                            if (l >= 20 && j < Game1.screensWide - 1)
                            {
                                l -= 20;
                                j++;
                            }
                        }
                        else
                        {
                            active = false;
                        }
                        break;
                }
            }
        }
    }
}
