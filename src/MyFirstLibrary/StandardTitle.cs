using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// The title: a "press start" screen, then the main list. update reports what happened as a
    /// number: 0 nothing, 1 start, 2 options, 3 extras, 4 exit, 5 a pad pressed start and now
    /// controls slot 0, 6 back from the list to the press-start screen.
    /// </summary>
    public class StandardTitle
    {
        public enum State { pressStart, options }

        State state = State.pressStart;
        MenuList menu;
        SpriteFont font;
        WordStretcher wordStretcher;

        string pressStart = "PRESS START";
        Vector2 pressStartVect;

        public StandardTitle(SpriteFont font, float scale, Rectangle area, SoundEffect selectSound, WordStretcher wordStretcher)
        {
            this.font = font;
            this.wordStretcher = wordStretcher;

            menu = new MenuList(new string[] { "START", "OPTIONS", "EXTRAS", "EXIT" }, font, scale, area, selectSound, wordStretcher);

            // The prompt sits in the lower part of the area, below the title art.
            Vector2 size = font.MeasureString(pressStart);
            pressStartVect = new Vector2(area.Center.X - size.X / 2, area.Y + area.Height * .75f - size.Y / 2);
        }

        public Color changeUnselectedColor { set { menu.unselectedColor = value; } }

        public State getState { get { return state; } }

        public Rectangle getMenuBounds(int xPad, int yPad)
        {
            return menu.getMenuBounds(xPad, yPad);
        }

        public int update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            wordStretcher.update(gameTime);

            switch (state)
            {
                case State.pressStart:
                    // Whichever pad presses first becomes player one.
                    if (controllingPlayers.claimPad(0, 1, Buttons.Start) || controllingPlayers.claimPad(0, 1, Buttons.A))
                    {
                        menu.playSelect();
                        menu.selection = 0;
                        state = State.options;
                        return 5;
                    }
                    break;

                case State.options:
                    if (controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        menu.playSelect();
                        return menu.selection + 1;
                    }

                    if (controllingPlayers.buttonPressed(0, Buttons.B))
                    {
                        menu.playSelect();
                        state = State.pressStart;
                        return 6;
                    }

                    menu.moveSelection(controllingPlayers);
                    break;
            }

            return 0;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            if (state == State.pressStart)
            {
                wordStretcher.draw(spriteBatch, font, pressStart, pressStartVect);
            }
            else
            {
                menu.draw(spriteBatch);
            }

            spriteBatch.End();
        }
    }
}
