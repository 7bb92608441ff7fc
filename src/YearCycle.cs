using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class YearCycle
    {
        public YearCycle(ContentManager Content) { }
        public void updateYearCycle(GameTime gameTime) { throw new NotImplementedException(); }
        public void reset() { throw new NotImplementedException(); }
        public void drawWeather(SpriteBatch spriteBatch, ScreenManager screenManager, int cloudY) { throw new NotImplementedException(); }
    }
}
