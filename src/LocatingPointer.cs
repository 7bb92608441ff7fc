/*
 * Draws a half-scale, semi-transparent marker on an ellipse at 80% of a viewport's half-size,
 * pointing from a start toward a target. `load` must run before any instance is built, because the
 * constructor reads the shared texture's size.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace New_World_Creation
{
    public class LocatingPointer
    {
        static Texture2D texture;
        Rectangle source;
        Vector2 position;
        Vector2 origin;
        Color color = new Color(125, 125, 125, 125);
        float scale = .5f;

        public static void load(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            texture = Content.Load<Texture2D>("outfitSelection2");
        }

        public LocatingPointer()
        {
            // The sheet holds four frames side by side, each a quarter of the texture's width.
            source = new Rectangle(0, 0, texture.Width / 4, texture.Height);
            origin.X = source.Width / 2;
            origin.Y = source.Height / 2;
        }


        public void reallocateLocatingPointer(int outfitIndex)
        {
            // Picks a frame by index; with 64-pixel frames, index 2 gives X 128.
            source.X = outfitIndex * source.Width;
        }

        public void update(Vector2 startingLocation, Vector2 targetLocation, int viewerIndex)
        {

            position.X = (targetLocation.X - startingLocation.X);
            position.Y = (targetLocation.Y - startingLocation.Y);
            position.Normalize();

            // Scaling each axis separately traces an ellipse; in an 800-wide viewport, a unit X of
            // 1 gives 320, then 720 after centring.
            position.X *= (Game1.cameraArray[viewerIndex].viewport.Width * .80f / 2f);
            position.Y *= (Game1.cameraArray[viewerIndex].viewport.Height * .80f / 2f);

            position.X += (Game1.cameraArray[viewerIndex].viewport.Width / 2);
            position.Y += (Game1.cameraArray[viewerIndex].viewport.Height / 2);

        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Subtracting the scaled origin centres the frame on `position`, because the origin
            // passed to `Draw` is zero.
            spriteBatch.Draw(texture, position - origin * scale, source, color, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f);
        }
    }
}
