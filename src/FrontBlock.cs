using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class FrontBlock
    {
        public enum BlockType { none = 0, liquid = 1, solid = 2, passThrough = 3, platform = 5, leftSlope = 6, rightSlope = 7 }
        public BlockType type;
        public static void loadTextures(ContentManager Content) { }

        /// <summary>
        /// The collision class of a front-layer ID; World also uses it for screens that are not
        /// loaded. The numbers are the collision codes Player handles.
        /// </summary>
        public static BlockType getType(int id)
        {
            if (id >= ID.water1 && id <= ID.water10)
                return BlockType.liquid;
            if ((id >= 11 && id <= 20) || (id >= 80 && id <= 89))
                return BlockType.solid;
            if (id >= 100 && id <= 107)
                return BlockType.platform;
            if ((id >= 108 && id <= 110) || (id >= 150 && id <= 161))
                return BlockType.leftSlope;
            if ((id >= 111 && id <= 113) || (id >= 200 && id <= 211))
                return BlockType.rightSlope;
            if (id >= 212 && id <= 214)
                return BlockType.passThrough;
            return BlockType.none;
        }
        public bool damage(int strength) { throw new NotImplementedException(); }
    }
}
