using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MyFirstLibrary
{
    /// <summary>
    /// Music and sound effect volumes, 0 to 100, applied to the player and the effects as soon
    /// as they change. update returns true once when the user leaves with B.
    /// </summary>
    public class StandardOptions
    {
        MenuList menu;
        SpriteFont font;
        float scale;
        WordStretcher wordStretcher;

        string[] labels = new string[] { "MUSIC VOLUME ", "EFFECTS VOLUME " };
        byte musicVolume, fxVolume;

        const int maxVolume = 100, volumeStep = 10;

        public StandardOptions(SpriteFont font, float scale, Rectangle area, SoundEffect selectSound, int musicVolume, int fxVolume, WordStretcher wordStretcher)
        {
            this.font = font;
            this.scale = scale;
            this.wordStretcher = wordStretcher;

            // The setters below add the values to the entries.
            menu = new MenuList((string[])labels.Clone(), font, scale, area, selectSound, wordStretcher);

            setMusicVol = (byte)musicVolume;
            setFxVol = (byte)fxVolume;
        }

        public Color changeUnselectedColor { set { menu.unselectedColor = value; } }

        /// <summary>
        /// Saved and loaded as one byte each (options.sav). Setting it applies it; the loader
        /// sets it from the storage thread.
        /// </summary>
        public byte setMusicVol
        {
            get { return musicVolume; }
            set
            {
                musicVolume = value;
                MediaPlayer.Volume = value / (float)maxVolume;
                updateText();
            }
        }

        public byte setFxVol
        {
            get { return fxVolume; }
            set
            {
                fxVolume = value;
                SoundEffect.MasterVolume = value / (float)maxVolume;
                updateText();
            }
        }

        /// <summary>
        /// Measured with the widest values, so the border made from it holds every value.
        /// </summary>
        public Rectangle getMenuBounds(int xPad, int yPad)
        {
            string[] widest = new string[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                widest[i] = labels[i] + maxVolume;
            }

            return UIBorder.getMenuBounds(xPad, yPad, menu.layout(widest), widest, font, scale);
        }

        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            wordStretcher.update(gameTime);

            if (controllingPlayers.buttonPressed(0, Buttons.B))
            {
                menu.playSelect();
                return true;
            }

            menu.moveSelection(controllingPlayers);

            int change = 0;
            if (MenuList.pressed(controllingPlayers, Buttons.DPadLeft, Buttons.LeftThumbstickLeft))
            {
                change = -volumeStep;
            }
            else if (MenuList.pressed(controllingPlayers, Buttons.DPadRight, Buttons.LeftThumbstickRight))
            {
                change = volumeStep;
            }

            if (change != 0)
            {
                if (menu.selection == 0)
                {
                    setMusicVol = (byte)MathHelper.Clamp(musicVolume + change, 0, maxVolume);
                }
                else
                {
                    setFxVol = (byte)MathHelper.Clamp(fxVolume + change, 0, maxVolume);
                }
                menu.playSelect();
            }

            return false;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            menu.draw(spriteBatch);
            spriteBatch.End();
        }

        void updateText()
        {
            menu.entries[0] = labels[0] + musicVolume;
            menu.entries[1] = labels[1] + fxVolume;
            menu.positions = menu.layout(menu.entries);
        }
    }
}
