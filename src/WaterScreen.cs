using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class WaterScreen
    {
        public static bool flowLeft;
        public int i, j;
        public bool active;
        public int elapsedCycles;
        public void activate(int i, int j) { throw new NotImplementedException(); }
        public void update() { throw new NotImplementedException(); }
    }
}
