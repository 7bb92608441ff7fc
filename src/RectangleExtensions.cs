using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public static class RectangleExtensions
    {
        public static Vector2 GetIntersectionDepth(Rectangle a, Rectangle b) { throw new NotImplementedException(); }
        public static Vector2 GetIntersectionDepthTriangle(Rectangle a, Rectangle b, bool left) { throw new NotImplementedException(); }
    }
}
