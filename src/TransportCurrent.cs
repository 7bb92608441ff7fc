/*
 * Moves a pulse along wire blocks through the game world, one block per update. reallocateCurrent
 * arms the pulse at a position. Each update reads the index-3 reference there, clears active on
 * anything that is neither the followed wire nor a channel, and reports transporters to the owning
 * player. Otherwise it calls moveCurrent, which overwrites visited wire with the alternate id,
 * follows the first matching neighbour and passes every other matching neighbour to branch.
 */
namespace New_World_Creation
{
    //a set of coordinates pointing to a position in the game world. Also contains information on what direction the current will flow to and the type of current
    public class TransportCurrent
    {
        /// <summary>
        /// i and j pick the screen (row, column) and k and l the block inside it. wireRef is the
        /// followed wire id, altWire the id written over each wire block the pulse leaves, and
        /// currentWireRef the id read by the latest update.
        /// </summary>
        public int i, j, k, l, wireRef, altWire, currentWireRef;

        public bool active;

        /// <summary>
        /// Index into Game1.players for the player whose item coordinates and callbacks this
        /// current uses.
        /// </summary>
        int playerindex;
        
        public TransportCurrent(int PlayerIndex)
        {
            playerindex = PlayerIndex;
        }

        //takes a given set of coordinates and sets it as the point at which to start the current
        public void reallocateCurrent(int i, int j, int k, int l, int wireRef)
        {
            active = true;
            this.i = i;
            this.j = j;
            this.k = k;
            this.l = l;
            this.wireRef = wireRef;
            // redWire gives an altWire of redWire2, and any other wireRef, including redWire2,
            // gives redWire.
            altWire = (wireRef == ID.redWire) ? ID.redWire2 : ID.redWire;
        }

        //updates the position coordinates. works out a new position if a current is active
        public virtual void update()
        {
            // moveCurrent branches on currentWireRef, so this read has to come before it.
            currentWireRef = Game1.gameWorld.getBlockReference(i, j, k, l, 3);

            // Every id from upChannel to rightChannel inclusive counts as a channel. Active is
            // cleared here but the method carries on; moveCurrent then finds no case to act on.
            if (currentWireRef != wireRef && (currentWireRef < ID.upChannel | currentWireRef > ID.rightChannel)) { active = false;
            }

            int bottomStructure = Game1.gameWorld.getBlockReference(i, j, k, l, 1);

            if (bottomStructure == ID.transporter)
            {
                // A transporter at the player's own item coordinates is passed through like plain
                // wire. Any other transporter has its wire marked with altWire and is reported to
                // the player.
                if (i != Game1.players[playerindex].itemI || j != Game1.players[playerindex].itemJ || k != Game1.players[playerindex].itemK || l != Game1.players[playerindex].itemL)
                {
                    Game1.gameWorld.changeBlockRef(i, j, k, l, 3, altWire);
                    Game1.players[playerindex].transporterFound(i, j, k, l);
                }
                else
                {
                    moveCurrent();
                }
            }
            else
            {
                moveCurrent();
            }
        }

        //hands a side branch of the wire to a new current
        protected virtual void branch(int i, int j, int k, int l, int wireRef)
        {
            // Virtual, so a derived current can treat side branches differently. By default it
            // passes the block to the owning player's newCurrent.
            Game1.players[playerindex].newCurrent(i, j, k, l, wireRef);
        }

        //moves the current in the direction specified by the wire block being fed power
        protected void moveCurrent()
        {
            if (currentWireRef == wireRef)
            {
                // Overwriting this block before looking at neighbours stops the pulse from
                // treating the block it just left as a way forward.
                Game1.gameWorld.changeBlockRef(i, j, k, l, 3, altWire);

                // Counts qualifying neighbours. The first sets kNew or lNew, each later one goes
                // to branch, and zero means a dead end.
                int numberOfDouble = 0;

                int kNew = k;
                int lNew = l;

                int top = Game1.gameWorld.getBlockReference(i, j, k - 1, l, 3);

                // Neighbours are checked top, bottom, left, right. With wire above and to the
                // right, the pulse moves up and the right block is branched.
                if (top == wireRef || (top >= ID.upChannel && top <= ID.rightChannel))
                {
                    kNew = k - 1;
                    numberOfDouble++;
                }

                int bottom = Game1.gameWorld.getBlockReference(i, j, k + 1, l, 3);

                if (bottom == wireRef || (bottom >= ID.upChannel && bottom <= ID.rightChannel))
                {
                    if (numberOfDouble == 0)
                    {
                        kNew = k + 1;
                    }
                    else
                    {
                        branch(i, j, k + 1, l, wireRef);
                    }

                    numberOfDouble++;
                }

                int left = Game1.gameWorld.getBlockReference(i, j, k, l - 1, 3);

                if (left == wireRef || (left >= ID.upChannel && left <= ID.rightChannel))
                {
                    if (numberOfDouble == 0)
                    {
                        lNew = l - 1;
                    }
                    else
                    {
                        branch(i, j, k, l - 1, wireRef);
                    }

                    numberOfDouble++;
                }

                int right = Game1.gameWorld.getBlockReference(i, j, k, l + 1, 3);

                if (right == wireRef || (right >= ID.upChannel && right <= ID.rightChannel))
                {
                    if (numberOfDouble == 0)
                    {
                        lNew = l + 1;
                    }
                    else
                    {
                        branch(i, j, k, l + 1, wireRef);
                    }

                    numberOfDouble++;
                }

                // The new k or l may fall one past the screen. The checks below move it onto the
                // neighbouring screen only when that screen exists, so at the world's outer edge
                // the value is left as is.
                k = kNew;
                l = lNew;

                if (k < 0 && i > 0)
                {
                    // For example, if blocksHigh is 18, k = -1 on screen row 2 becomes k = 17 on
                    // screen row 1.
                    k += Game1.blocksHigh;
                    i--;
                }

                if (k >= Game1.blocksHigh && i < Game1.screensHigh - 1)
                {
                    k -= Game1.blocksHigh;
                    i++;
                }

                if (l < 0 && j > 0)
                {
                    l += Game1.blocksWide;
                    j--;
                }

                if (l >= Game1.blocksWide && j < Game1.screensWide - 1)
                {
                    l -= Game1.blocksWide;
                    j++;
                }

                if (numberOfDouble == 0) active = false;

            }
            else
            {
                // On a channel the pulse steps one block in the channel's direction only if that
                // block holds wireRef; the channel itself is never overwritten. An id matching no
                // case leaves the position unchanged.
                switch (currentWireRef)
                {
                    case ID.upChannel:
                        if (Game1.gameWorld.getBlockReference(i, j, k - 1, l, 3) == wireRef)
                        {
                            k--;

                            if (k < 0 && i > 0)
                            {
                                k += Game1.blocksHigh;
                                i--;
                            }
                        }
                        else
                        {
                            active = false;
                        }
                        break;

                    case ID.downChannel:
                        if (Game1.gameWorld.getBlockReference(i, j, k + 1, l, 3) == wireRef)
                        {
                            k++;

                            if (k >= Game1.blocksHigh && i < Game1.screensHigh - 1)
                            {
                                k -= Game1.blocksHigh;
                                i++;
                            }
                        }
                        else
                        {
                            active = false;
                        }
                        break;

                    case ID.leftChannel:
                        if (Game1.gameWorld.getBlockReference(i, j, k, l - 1, 3) == wireRef)
                        {
                            l--;

                            if (l < 0 && j > 0)
                            {
                                l += Game1.blocksWide;
                                j--;
                            }
                        }
                        else
                        {
                            active = false;
                        }
                        break;

                    case ID.rightChannel:
                        if (Game1.gameWorld.getBlockReference(i, j, k, l + 1, 3) == wireRef)
                        {
                            l++;

                            if (l >= Game1.blocksWide && j < Game1.screensWide - 1)
                            {
                                l -= Game1.blocksWide;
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
