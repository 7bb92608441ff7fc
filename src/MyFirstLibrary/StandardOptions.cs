using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace MyFirstLibrary
{
    public class StandardOptions
    {
        public StandardOptions(SpriteFont font, float scale, Rectangle area, SoundEffect selectSound, int musicVolume, int fxVolume, WordStretcher wordStretcher) { }
        public Color changeUnselectedColor { set { } }
        public byte setMusicVol { get; set; }
        public byte setFxVol { get; set; }
        public Rectangle getMenuBounds(int xPad, int yPad) { throw new NotImplementedException(); }
        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
    }
}
