using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class ElectricCurrent
    {
        public bool active;
        public void reallocateCurrent(int i, int j, int k, int l, int wireRef) { throw new NotImplementedException(); }
        public void update() { throw new NotImplementedException(); }
    }
}
