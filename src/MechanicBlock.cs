using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class MechanicBlock
    {
        public static void loadTextures(ContentManager Content) { }
        public bool damage(int strength) { throw new NotImplementedException(); }
    }
}
