using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    public class StandardTitle
    {
        public enum State { pressStart, options }
        public StandardTitle(SpriteFont font, float scale, Rectangle area, SoundEffect selectSound, WordStretcher wordStretcher) { }
        public Color changeUnselectedColor { set { } }
        public State getState { get { throw new NotImplementedException(); } }
        public Rectangle getMenuBounds(int xPad, int yPad) { throw new NotImplementedException(); }
        public int update(GameTime gameTime, ControllingPlayers controllingPlayers) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
    }
}
