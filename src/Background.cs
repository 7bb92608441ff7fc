using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class Background
    {
        public static Texture2D smallHills, forestLayer1Second, largeHills, forestLayer2Second, caveLayer1, caveLayer1alt, caveLayer2, caveLayer2alt;
        public Background(ContentManager Content) { throw new NotImplementedException(); }
    }
}
