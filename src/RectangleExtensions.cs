using System;
using Microsoft.Xna.Framework;

namespace New_World_Creation
{
    public static class RectangleExtensions
    {
        /// <summary>
        /// Signed overlap of a into b on each axis: the amount to add to a's position to push it
        /// out of b. Zero when the rectangles do not intersect.
        /// </summary>
        public static Vector2 GetIntersectionDepth(Rectangle a, Rectangle b)
        {
            Vector2 halfA = new Vector2(a.Width / 2.0f, a.Height / 2.0f);
            Vector2 halfB = new Vector2(b.Width / 2.0f, b.Height / 2.0f);
            Vector2 centreA = new Vector2(a.Left + halfA.X, a.Top + halfA.Y);
            Vector2 centreB = new Vector2(b.Left + halfB.X, b.Top + halfB.Y);

            Vector2 distance = centreA - centreB;
            Vector2 minDistance = halfA + halfB;

            if (Math.Abs(distance.X) >= minDistance.X || Math.Abs(distance.Y) >= minDistance.Y)
                return Vector2.Zero;

            // A centre right of (or below) b's centre is pushed right (down), otherwise left (up).
            float depthX = distance.X > 0 ? minDistance.X - distance.X : -minDistance.X - distance.X;
            float depthY = distance.Y > 0 ? minDistance.Y - distance.Y : -minDistance.Y - distance.Y;
            return new Vector2(depthX, depthY);
        }

        /// <summary>
        /// How far a's bottom sits below the slope inside b, as a positive Y (X is always 0). With
        /// left the surface runs from b's top-left corner down to its bottom-right, otherwise from
        /// the bottom-left up to the top-right. The slope is sampled under a's higher corner, where
        /// a box rests on it; sampled under the centre, the box would still be half a width below
        /// the top when it meets the block the slope leads up to, and be pushed back from it.
        /// </summary>
        public static Vector2 GetIntersectionDepthTriangle(Rectangle a, Rectangle b, bool left)
        {
            float x = MathHelper.Clamp(left ? a.Left : a.Right, b.Left, b.Right);
            float rise = (x - b.Left) * b.Height / b.Width;
            float surfaceY = left ? b.Top + rise : b.Bottom - rise;
            return new Vector2(0, Math.Max(0, a.Bottom - surfaceY));
        }
    }
}
