namespace New_World_Creation
{
    /// <summary>
    /// Runs the water flow over one world screen, which need not be loaded; every read and write
    /// goes through the World. ScreenManager keeps a pool of these and wakes them as water is
    /// disturbed.
    /// </summary>
    public class WaterScreen
    {
        /// <summary>
        /// Which side takes the odd unit of a three-way split. ScreenManager toggles it every
        /// frame so water does not drift one way.
        /// </summary>
        public static bool flowLeft;

        public int i, j;
        public bool active;

        /// <summary>
        /// Consecutive passes in which some water moved; 0 after a quiet pass.
        /// </summary>
        public int elapsedCycles;

        /// <summary>
        /// Passes since water last fell. After 300, sideways moves alone stop counting as change,
        /// which ends endless sloshing between equal cells.
        /// </summary>
        int passesSinceFall;
        int quietPasses;

        public void activate(int i, int j)
        {
            this.i = i;
            this.j = j;
            active = true;
            elapsedCycles = 0;
            passesSinceFall = 0;
            quietPasses = 0;
        }

        /// <summary>
        /// One pass over the screen. Rows run bottom to top so water falls at most one row per
        /// pass; levels run 0-10, and -1 means a cell cannot take water.
        /// </summary>
        public void update()
        {
            World world = Game1.gameWorld;
            bool change = false;

            passesSinceFall++;

            for (int k = Game1.blocksHigh - 1; k >= 0; k--)
            {
                for (int l = 0; l < Game1.blocksWide; l++)
                {
                    int middle = world.getBlockReference(i, j, k, l, 0);

                    if (middle < ID.water1 || middle > ID.water10)
                        continue;

                    bool moved = false;
                    int below = world.getBlockReferenceWater(i, j, k + 1, l, 0);
                    int temp;

                    if (below > -1 && below < 10)
                    {
                        passesSinceFall = 0;
                        moved = true;
                        temp = 10 - below;

                        if (middle >= temp)
                        {
                            below += temp;
                            middle -= temp;
                        }
                        else
                        {
                            below += middle;
                            middle = 0;
                        }

                        world.changeBlockRefWater(i, j, k + 1, l, 0, below);
                    }

                    if (middle > 0)
                    {
                        // Only what did not fall spreads, and only into a lower, non-full side.
                        int left = world.getBlockReferenceWater(i, j, k, l - 1, 0);
                        int right = world.getBlockReferenceWater(i, j, k, l + 1, 0);
                        bool leftOpen = left > -1 && left < 10 && left < middle;
                        bool rightOpen = right > -1 && right < 10 && right < middle;

                        if (leftOpen && rightOpen)
                        {
                            moved = true;
                            temp = (left + middle + right) / 3;
                            int remainder = (left + middle + right) % 3;

                            middle = temp;

                            if (flowLeft)
                            {
                                left = System.Math.Min(temp + remainder, 10);
                                right = temp;
                            }
                            else
                            {
                                right = System.Math.Min(temp + remainder, 10);
                                left = temp;
                            }

                            world.changeBlockRefWater(i, j, k, l - 1, 0, left);
                            world.changeBlockRefWater(i, j, k, l + 1, 0, right);
                        }
                        else if (leftOpen)
                        {
                            moved = true;
                            temp = (left + middle) / 2;
                            left = temp + (left + middle) % 2;
                            middle = temp;

                            world.changeBlockRefWater(i, j, k, l - 1, 0, left);
                        }
                        else if (rightOpen)
                        {
                            moved = true;
                            temp = (right + middle) / 2;
                            right = temp + (right + middle) % 2;
                            middle = temp;

                            world.changeBlockRefWater(i, j, k, l + 1, 0, right);
                        }
                    }

                    if (moved)
                    {
                        if (passesSinceFall < 300)
                            change = true;

                        // The centre is written last so its neighbours' writes cannot undo it.
                        world.changeBlockRefWater(i, j, k, l, 0, middle);
                    }
                }
            }

            if (change)
            {
                elapsedCycles++;
                quietPasses = 0;
            }
            else
            {
                elapsedCycles = 0;
                quietPasses++;

                if (quietPasses >= 2)
                    active = false;
            }
        }
    }
}
