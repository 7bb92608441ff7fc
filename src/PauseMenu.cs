/*
 * Runs one player's pause menu inside that player's camera view: a five-item option list plus a
 * chain of help screens. load must run before construction, because the constructor calls setup,
 * which reads the controls texture size, the shared font and the player's camera. An int state
 * selects the screen. State 0 is the option list; 1 to 3 is the help chain opened from the list,
 * which returns to it. States 4 to 6 are the same chain opened by openInitialHelp, which closes
 * the menu at its end. update handles one input per call and returns true when the menu should
 * close, and draw renders the screen for the current state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using MyFirstLibrary;

namespace New_World_Creation
{
    public class PauseMenu
    {
        //options menu
        private static Texture2D border;
        /// <summary>
        /// Box around the option list, sized by UIBorder from the measured option positions with
        /// margins of 40 and 20.
        /// </summary>
        private Rectangle borderRect;
        private static Texture2D controls;
        private static Texture2D hudGuide;
        private static Texture2D blockSelectGuide;
        private Vector2 controlsVect;
        private int playerIndex;
        /// <summary>
        /// Screen index shared by update and draw; values outside 1 to 6 fall to the default case,
        /// the option list.
        /// </summary>
        private int state = 0;
        /// <summary>
        /// Index into options, kept between 0 and options.Length - 1 by update.
        /// </summary>
        private int selection = 0;
        private string[] options;
        private Vector2[] optionVects;

        public PauseMenu(int index)
        {
            playerIndex = index;
            // Only the last label depends on the player: player 0 sees END SESSION and the others
            // see DROP OUT, but update runs the same code for both.
            options = new string[] { "RESUME", "SAVE", "HELP", "RESPAWN", index == 0 ? "END SESSION" : "DROP OUT" };
            optionVects = new Vector2[options.Length];
            setup();
        }

        public static void load(ContentManager Content)
        {
            controls = Content.Load<Texture2D>("controllerMap");
            hudGuide = Content.Load<Texture2D>("HUDGuide");
            blockSelectGuide = Content.Load<Texture2D>("blockChangeGuide2");
        }

        /// <summary>
        /// Recomputes every position from the current camera viewport, so calling it again after a
        /// viewport change re-centres the menu.
        /// </summary>
        public void setup()
        {
            // The help image is centred in the player's viewport by taking half its size off the
            // viewport centre.
            controlsVect.X = Game1.cameraArray[playerIndex].viewport.Bounds.Center.X - controls.Width / 2;
            controlsVect.Y = Game1.cameraArray[playerIndex].viewport.Bounds.Center.Y - controls.Height / 2;

            for (int i = 0; i < optionVects.Length; i++)
            {
                // MeasureString gives width and height; the width centres the text horizontally
                // and the height serves as the line step below.
                optionVects[i] = Game1.font.MeasureString(options[i]);
                optionVects[i].X = Game1.cameraArray[playerIndex].viewport.Bounds.Center.X - optionVects[i].X / 2;
                // Y steps from the centre of the full graphics device viewport by one line height
                // per option, starting half a line up. With a line height of 30 and a centre of
                // 360, option 0 sits at 345, option 1 at 375 and option 4 at 465.
                optionVects[i].Y = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y + (optionVects[i].Y * (i - 0.5f));
            }
            borderRect = UIBorder.getMenuBounds(40, 20, optionVects, options, Game1.font, 1);
            // The border texture is static and shared, and only player 0's setup builds it. Every
            // player's menu draws that one texture, stretched into its own borderRect.
            if (playerIndex == 0) border = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, borderRect.Width, borderRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);
        }

        /// <summary>
        /// Returns to the option list with the first item highlighted; positions are left as they
        /// are.
        /// </summary>
        public void reset()
        {
            state = 0;
            selection = 0;
        }
        /// <summary>
        /// Starts the second help chain, whose last screen closes the menu instead of returning to
        /// the list.
        /// </summary>
        public void openInitialHelp()
        {
            state = 4;
        }
        /// <summary>
        /// Called while the menu is open. The else-if chain acts on at most one button per call,
        /// and a false return keeps the menu open.
        /// </summary>
        public bool update()
        {
            switch (state)
            {
                default:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickUp) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadUp))
                    {
                        // The bounds checks keep the selection in range and play the click only
                        // when the selection actually moves.
                        if (selection > 0)
                        {
                            GameSoundEffects.select.Play();
                            selection--;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftThumbstickDown) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadDown))
                    {
                        if (selection < options.Length - 1)
                        {
                            GameSoundEffects.select.Play();
                            selection++;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A))
                    {
                        GameSoundEffects.select.Play();
                        switch (selection)
                        {
                            case 0:
                                return true;
                            case 1:
                                //save game
                                if (Game1.accessingStorage == false)
                                {
                                    // The shared accessingStorage flag is set before the save
                                    // thread starts, so further presses start no second thread
                                    // while the flag stays set. The menu stays open during the
                                    // save.
                                    Game1.accessingStorage = true;
                                    Game1.displayDisc();
                                    Game1.backgroundThreadProcessor4 = new System.Threading.Thread(Game1.storage.DoSaveWorld);
                                    Game1.backgroundThreadProcessor4.Start();
                                }
                                break;
                            case 2:
                                state = 1;
                                break;
                            // Respawn leaves the menu open, because this case breaks rather than
                            // returning true.
                            case 3:
                                //respawn
                                Game1.players[playerIndex].killPlayer();
                                break;
                            // Deactivates this player and closes its inventory. If player 0 is
                            // still active, the cameras are reset. Otherwise the game returns to
                            // the title, which is always the outcome when player 0 itself ends the
                            // session.
                            case 4:
                                //end session
                                Game1.players[playerIndex].active = false;
                                Game1.players[playerIndex].inventory.getInventoryActive = false;
                                if (Game1.players[0].active)
                                {
                                    Game1.resetPlayerCameras();
                                }
                                else
                                {
                                    Game1.backToTitle();
                                }
                                break;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        // B closes the menu from the option list, the same as RESUME.
                        GameSoundEffects.select.Play();
                        return true;
                    }
                    break;
                // Help screens 1 to 3 advance on either A or B, and after the third the state
                // wraps back to the option list.
                case 1:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 2;
                    }
                    break;
                case 2:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 3;
                    }
                    break;
                case 3:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 0;
                    }
                    break;
                // The initial help chain, states 4 to 6, shows the same three images, but its last
                // step returns true and closes the menu.
                case 4:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 5;
                    }
                    break;
                case 5:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        state = 6;
                    }
                    break;
                case 6:
                    if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) || Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B))
                    {
                        GameSoundEffects.select.Play();
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Fades the scene first, then opens a separate sprite batch for each screen using the
        /// player's camera scale matrix, so all coordinates are in that player's view.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            Game1.titleScreen.drawFade(spriteBatch);
            switch (state)
            {
                //options menu
                default:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(border, borderRect, Color.White);
                    for (int i = 0; i < options.Length; i++)
                    {
                        // The highlighted option is drawn white and the rest black.
                        spriteBatch.DrawString(Game1.font, options[i], optionVects[i], i == selection ? Color.White : Color.Black);
                    }
                    spriteBatch.End();
                    break;
                case 1:
                    //controls 1
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(controls, controlsVect, Color.White);
                    spriteBatch.End();
                    break;
                case 2:
                    //controls 2
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(blockSelectGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                // The closed inventory is drawn before and outside this batch, so the HUD guide
                // image lands on top of it.
                case 3:
                    // controls 3
                    Game1.players[playerIndex].inventory.drawClosedInventory(spriteBatch);
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(hudGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                case 4:
                    // controls 1
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(controls, controlsVect, Color.White);
                    spriteBatch.End();
                    break;
                case 5:
                    // controls 2
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(blockSelectGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
                case 6:
                    // controls 3
                    Game1.players[playerIndex].inventory.drawClosedInventory(spriteBatch);
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
                    spriteBatch.Draw(hudGuide, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;
            }
        }
    }
}
