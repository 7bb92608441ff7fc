using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// The vertical text list shared by the standard menus: entries one line apart, each centred
    /// in the area, the selected one drawn by the menu's WordStretcher. Slot 0 drives it.
    /// </summary>
    internal class MenuList
    {
        public string[] entries;
        public Vector2[] positions;
        public int selection = 0;
        public Color unselectedColor = Color.Black;

        SpriteFont font;
        float scale;
        Rectangle area;
        SoundEffect selectSound;
        WordStretcher wordStretcher;

        public MenuList(string[] entries, SpriteFont font, float scale, Rectangle area, SoundEffect selectSound, WordStretcher wordStretcher)
        {
            this.entries = entries;
            this.font = font;
            this.scale = scale;
            this.area = area;
            this.selectSound = selectSound;
            this.wordStretcher = wordStretcher;

            positions = layout(entries);
        }

        /// <summary>
        /// Where the texts go when stacked one line apart, the block centred in the area.
        /// </summary>
        public Vector2[] layout(string[] texts)
        {
            Vector2[] result = new Vector2[texts.Length];
            float lineHeight = font.LineSpacing * scale;
            float top = area.Center.Y - lineHeight * texts.Length / 2;

            for (int i = 0; i < texts.Length; i++)
            {
                result[i] = new Vector2(area.Center.X - font.MeasureString(texts[i]).X * scale / 2, top + lineHeight * i);
            }

            return result;
        }

        public Rectangle getMenuBounds(int xPad, int yPad)
        {
            return UIBorder.getMenuBounds(xPad, yPad, positions, entries, font, scale);
        }

        /// <summary>
        /// Up and down move the selection one step per press, wrapping at the ends.
        /// </summary>
        public void moveSelection(ControllingPlayers controllingPlayers)
        {
            if (pressed(controllingPlayers, Buttons.DPadUp, Buttons.LeftThumbstickUp))
            {
                selection = (selection + entries.Length - 1) % entries.Length;
                selectSound.Play();
            }
            else if (pressed(controllingPlayers, Buttons.DPadDown, Buttons.LeftThumbstickDown))
            {
                selection = (selection + 1) % entries.Length;
                selectSound.Play();
            }
        }

        /// <summary>
        /// A press on slot 0 of either the D-pad button or the matching stick direction.
        /// </summary>
        public static bool pressed(ControllingPlayers controllingPlayers, Buttons dPad, Buttons stick)
        {
            return controllingPlayers.buttonPressed(0, dPad) || controllingPlayers.buttonPressed(0, stick);
        }

        public void playSelect()
        {
            selectSound.Play();
        }

        /// <summary>
        /// The caller's batch must be open.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < entries.Length; i++)
            {
                if (i == selection)
                {
                    wordStretcher.draw(spriteBatch, font, entries[i], positions[i]);
                }
                else
                {
                    spriteBatch.DrawString(font, entries[i], positions[i], unselectedColor, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                }
            }
        }
    }
}
