using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// Loads the parallax textures ScreenManager scrolls behind the world. All of them must share
    /// caveLayer1's size, since ScreenManager places and wraps every tile by it.
    /// </summary>
    public class Background
    {
        public static Texture2D smallHills, forestLayer1Second, largeHills, forestLayer2Second, caveLayer1, caveLayer1alt, caveLayer2, caveLayer2alt;

        public Background(ContentManager Content)
        {
            // Near layer at the horizon, then the far layer drawn behind it.
            smallHills = Content.Load<Texture2D>("Backgrounds/smallHills");
            forestLayer1Second = Content.Load<Texture2D>("Backgrounds/forestLayer1Second");
            largeHills = Content.Load<Texture2D>("Backgrounds/largeHills");
            forestLayer2Second = Content.Load<Texture2D>("Backgrounds/forestLayer2Second");
            // Underground bands.
            caveLayer1 = Content.Load<Texture2D>("Backgrounds/caveLayer1");
            caveLayer1alt = Content.Load<Texture2D>("Backgrounds/caveLayer1alt");
            caveLayer2 = Content.Load<Texture2D>("Backgrounds/caveLayer2");
            caveLayer2alt = Content.Load<Texture2D>("Backgrounds/caveLayer2alt");
        }
    }
}
