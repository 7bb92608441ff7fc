using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// Extras: browse the catalogue of other games, read the credits, or see the message to tell
    /// friends. B in a screen goes back to the list; B on the list makes update return true.
    /// </summary>
    public class StandardExtraMenu
    {
        public enum State { menu, catalog, credits, tellFriends }

        public GameCatalog catalog;
        public Credits credits;

        State state = State.menu;
        MenuList menu;
        WordStretcher wordStretcher;
        SpriteFont font;
        float scale;
        Rectangle area;

        string tellFriendsMessage = "";

        public StandardExtraMenu(SpriteFont menuFont, float scale, Rectangle area, SoundEffect selectSound, Texture2D[] boxArt, WordStretcher wordStretcher, SpriteFont catalogFont)
        {
            font = menuFont;
            this.scale = scale;
            this.area = area;
            this.wordStretcher = wordStretcher;

            // The entries are in the order of the states they open.
            menu = new MenuList(new string[] { "MORE GAMES", "CREDITS", "TELL FRIENDS" }, menuFont, scale, area, selectSound, wordStretcher);
            catalog = new GameCatalog(boxArt, catalogFont, area);
            credits = new Credits(menuFont, scale, area);
        }

        public void setTellFriendsMessage(string message)
        {
            tellFriendsMessage = message;
        }

        public Color changeUnselectedColor { set { menu.unselectedColor = value; } }

        public State getState { get { return state; } }

        public Rectangle getMenuBounds(int xPad, int yPad)
        {
            return menu.getMenuBounds(xPad, yPad);
        }

        public bool update(GameTime gameTime, ControllingPlayers controllingPlayers)
        {
            wordStretcher.update(gameTime);

            bool back = controllingPlayers.buttonPressed(0, Buttons.B);

            switch (state)
            {
                case State.menu:
                    if (back)
                    {
                        menu.playSelect();
                        return true;
                    }

                    if (controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        menu.playSelect();
                        state = (State)(menu.selection + 1);
                    }
                    else
                    {
                        menu.moveSelection(controllingPlayers);
                    }
                    break;

                default:
                    if (back)
                    {
                        menu.playSelect();
                        state = State.menu;
                    }
                    else if (state == State.catalog)
                    {
                        if (MenuList.pressed(controllingPlayers, Buttons.DPadLeft, Buttons.LeftThumbstickLeft))
                        {
                            catalog.browse(-1);
                            menu.playSelect();
                        }
                        else if (MenuList.pressed(controllingPlayers, Buttons.DPadRight, Buttons.LeftThumbstickRight))
                        {
                            catalog.browse(1);
                            menu.playSelect();
                        }
                    }
                    break;
            }

            return false;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            switch (state)
            {
                case State.menu:
                    menu.draw(spriteBatch);
                    break;
                case State.catalog:
                    catalog.drawAdvert(spriteBatch);
                    break;
                case State.credits:
                    credits.draw(spriteBatch);
                    break;
                case State.tellFriends:
                    // Shrunk to fit the width when the message is longer than the screen.
                    Vector2 size = font.MeasureString(tellFriendsMessage);
                    float fitScale = Math.Min(scale, area.Width * .9f / size.X);
                    spriteBatch.DrawString(font, tellFriendsMessage, new Vector2(area.Center.X, area.Center.Y), Color.White, 0, size / 2, fitScale, SpriteEffects.None, 0);
                    break;
            }

            spriteBatch.End();
        }
    }

    /// <summary>
    /// The box art of the maker's other games: browsed from the extras, and shown as an advert
    /// behind the loading and exiting text.
    /// </summary>
    public class GameCatalog
    {
        Texture2D[] boxArt;
        SpriteFont font;
        Rectangle area;
        Random random = new Random();

        // Starts on the first game, because the first loading screen comes before any randomise.
        int advert = 0;

        Vector2 centre;
        float time = 0;
        string loading = "LOADING", exiting = "EXITING";

        /// <summary>
        /// One more dot is added to the loading text every dotTime milliseconds, up to maxDots.
        /// </summary>
        const float dotTime = 400;
        const int maxDots = 3;

        public GameCatalog(Texture2D[] boxArt, SpriteFont font, Rectangle area)
        {
            this.boxArt = boxArt;
            this.font = font;
            this.area = area;
            centre = new Vector2(area.Center.X, area.Center.Y);
        }

        public void setupLoading(Vector2 centre)
        {
            this.centre = centre;
        }

        public void updateLoading(GameTime gameTime)
        {
            time += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
        }

        public void drawLoading(SpriteBatch spriteBatch)
        {
            drawWithText(spriteBatch, loading);
        }

        public void drawExiting(SpriteBatch spriteBatch)
        {
            drawWithText(spriteBatch, exiting);
        }

        public void randomiseAdvert()
        {
            advert = random.Next(boxArt.Length);
        }

        /// <summary>
        /// Steps through the box art, wrapping at the ends.
        /// </summary>
        internal void browse(int step)
        {
            advert = (advert + step + boxArt.Length) % boxArt.Length;
        }

        /// <summary>
        /// The current box art, centred and shrunk to fit the screen. The caller's batch must be open.
        /// </summary>
        internal void drawAdvert(SpriteBatch spriteBatch)
        {
            Texture2D art = boxArt[advert];
            float fitScale = Math.Min(1, Math.Min(area.Width / (float)art.Width, area.Height / (float)art.Height));
            spriteBatch.Draw(art, centre, null, Color.White, 0, new Vector2(art.Width, art.Height) / 2, fitScale, SpriteEffects.None, 0);
        }

        void drawWithText(SpriteBatch spriteBatch, string text)
        {
            // Placed from the width with every dot, so the word stays still while the dots grow.
            Vector2 size = font.MeasureString(text + new string('.', maxDots));
            Vector2 position = new Vector2(centre.X - size.X / 2, centre.Y * 2 * .9f - size.Y);
            int dots = (int)(time / dotTime) % (maxDots + 1);

            spriteBatch.Begin();
            drawAdvert(spriteBatch);
            spriteBatch.DrawString(font, text + new string('.', dots), position, Color.White);
            spriteBatch.End();
        }
    }

    /// <summary>
    /// Sections of credits, each a heading followed by its lines, shown together in the middle
    /// of the screen.
    /// </summary>
    public class Credits
    {
        SpriteFont font;
        float scale;
        Rectangle area;
        List<string>[] sections = new List<string>[0];
        Color headingColor = Color.Yellow, lineColor = Color.White;

        public Credits(SpriteFont font, float scale, Rectangle area)
        {
            this.font = font;
            this.scale = scale;
            this.area = area;
        }

        /// <summary>
        /// Item 0 of each section is its heading.
        /// </summary>
        public void setUpCredits(List<string>[] sections)
        {
            this.sections = sections;
        }

        /// <summary>
        /// The caller's batch must be open.
        /// </summary>
        internal void draw(SpriteBatch spriteBatch)
        {
            // A blank line separates the sections.
            float lineHeight = font.LineSpacing * scale;
            int lines = sections.Length - 1;
            foreach (List<string> section in sections)
            {
                lines += section.Count;
            }

            float y = area.Center.Y - lineHeight * lines / 2;
            foreach (List<string> section in sections)
            {
                for (int i = 0; i < section.Count; i++)
                {
                    float width = font.MeasureString(section[i]).X * scale;
                    spriteBatch.DrawString(font, section[i], new Vector2(area.Center.X - width / 2, y), i == 0 ? headingColor : lineColor, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
                    y += lineHeight;
                }
                y += lineHeight;
            }
        }
    }
}
