using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    public class StandardExtraMenu
    {
        public enum State { menu, catalog, credits }
        public GameCatalog catalog;
        public Credits credits;
        public StandardExtraMenu(SpriteFont menuFont, float scale, Rectangle area, SoundEffect selectSound, Texture2D[] boxArt, WordStretcher wordStretcher, SpriteFont catalogFont) { }
        public void setTellFriendsMessage(string message) { throw new NotImplementedException(); }
        public Color changeUnselectedColor { set { } }
        public State getState { get { throw new NotImplementedException(); } }
        public Rectangle getMenuBounds(int xPad, int yPad) { throw new NotImplementedException(); }
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
    }

    public class GameCatalog
    {
        public void setupLoading(Vector2 centre) { throw new NotImplementedException(); }
        public void updateLoading(GameTime gameTime) { throw new NotImplementedException(); }
        public void drawLoading(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
        public void drawExiting(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
        public void randomiseAdvert() { throw new NotImplementedException(); }
    }

    public class Credits
    {
        public void setUpCredits(List<string>[] sections) { throw new NotImplementedException(); }
    }
}
