/*
 * Runs the multiplayer lobby screen, where up to four controller slots join, pick an outfit and
 * mark themselves ready before a game starts. Each slot's state lives in playerReady: 0 is empty,
 * 1 is joined and 2 is ready. update reads controller input, changes those states and calls
 * updateVects to rebuild the row text and positions, which draw then renders. The constructor must
 * compute row positions before changePlayerOutfit and setUpBorders use them. Once no slot is in
 * state 1, update counts down and then creates the ready players and changes Game1.gameState.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MyFirstLibrary;
using Microsoft.Xna.Framework.Input;

namespace New_World_Creation
{
    public class GameLobby
    {
        private static string empty = "empty";
        private static string notApplicable = "(Press START)";
        private static string pressXWhenReady = "Press X when ready";
        private string title = "GAME LOBBY";
        /// <summary>
        /// Index 0 of playerSlot and playerStatus is the column header, so player i's text is
        /// always at index i + 1.
        /// </summary>
        private string[] playerSlot = new string[] { "PLAYER", empty, empty, empty, empty };
        private string[] playerStatus = new string[] { "STATUS", pressXWhenReady, notApplicable, notApplicable, notApplicable };
        private Color playerActive = Color.White, playerNotActive = Color.Black;
        /// <summary>
        /// One entry per slot, indexed by player 0 to 3; its length drives every per-player loop in
        /// this class.
        /// </summary>
        private int[] playerReady = new int[4];
        private string notification = "WAITING FOR PLAYERS";
        private string outfit = "OUTFIT (Y)";
        private Rectangle[] outfitSources = new Rectangle[4];
        private Vector2[] outfitVects = new Vector2[4];
        /// <summary>
        /// Used both for drawing and for centring in changePlayerOutfit. The constructor lays
        /// sprites out at 0.75 and reset switches to 0.65 before re-placing them.
        /// </summary>
        private float outfitScale = 0.75f;
        private SpriteFont font;
        private Vector2 titleVect;
        private Vector2[] playerSlotVects, playerStatusVects;
        /// <summary>
        /// ready is true when no slot is in state 1 this frame. wasReady keeps last frame's value,
        /// so the message and the first tick change only on transitions.
        /// </summary>
        private bool ready, wasReady;
        /// <summary>
        /// countDown holds the milliseconds left in the current second, and seconds is the number
        /// shown in "STARTING IN".
        /// </summary>
        private float countDown;
        private int seconds;
        private Vector2 notificationVect;
        private Vector2 outfitStringVectGuide, outfitStringVect;
        private Texture2D outfitTexture;
        private Texture2D titleBorder, mainBorder, footerBorder;
        private Rectangle titleRect, mainRect, footerRect;

        /// <summary>
        /// Centres the notification horizontally and puts its bottom edge at 90% of the viewport
        /// height; e.g. 720 high with 30-high text gives Y = 648 - 30 = 618. It must run after
        /// every change to notification, because the width changes.
        /// </summary>
        private void setNotificationVect()
        {
            notificationVect = Game1.font.MeasureString(notification);
            notificationVect.X = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - (notificationVect.X / 2);
            notificationVect.Y = (Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.90f) - notificationVect.Y;
        }

        /// <summary>
        /// Builds the three bordered boxes from the current text positions, so it must run after
        /// updateVects and setNotificationVect. The main box keeps its computed height but gets a
        /// fixed X of 128 and width of 1024. Only the constructor calls this, so the footer box
        /// keeps the size of the notification text at that moment.
        /// </summary>
        private void setUpBorders()
        {
            titleRect = UIBorder.getMenuBounds(40, 20, new Vector2[] { titleVect }, new string[] { title }, font, 1);
            titleBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, titleRect.Width, titleRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);
            mainRect = UIBorder.getMenuBounds(40, 20, playerSlotVects, playerSlot, font, 1);
            mainRect.X = 128;
            mainRect.Width = 1024;
            mainBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, mainRect.Width, mainRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);
            footerRect = UIBorder.getMenuBounds(40, 20, new Vector2[] { notificationVect }, new string[] { notification }, font, 1);
            footerBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, footerRect.Width, footerRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);
        }

        public GameLobby(ContentManager Content)
        {
            font = Content.Load<SpriteFont>("SpriteFont1");
            // Title is centred horizontally with its top at 10% of the viewport height.
            titleVect = font.MeasureString(title);
            titleVect.X = (Game1.graphics.GraphicsDevice.Viewport.Width * 0.5f) - (titleVect.X / 2);
            titleVect.Y = Game1.graphics.GraphicsDevice.Viewport.Height * 0.1f;
            playerSlotVects = new Vector2[playerSlot.Length];
            playerStatusVects = new Vector2[playerStatus.Length];
            // Row positions must exist before the loop below, because changePlayerOutfit reads
            // playerSlotVects.
            updateVects();
            setNotificationVect();
            outfitStringVect = font.MeasureString(outfit);
            // Keeps the unpositioned text size; changePlayerOutfit uses its height to centre
            // sprites on a row.
            outfitStringVectGuide = outfitStringVect;
            outfitStringVect.X = (Game1.graphics.GraphicsDevice.Viewport.Width * 0.5f) - (outfitStringVect.X / 2);
            outfitStringVect.Y = (Game1.graphics.GraphicsDevice.Viewport.Height * 0.5f) - (outfitStringVect.Y * 2.5f);
            outfitTexture = Content.Load<Texture2D>("outfitSelection2");
            for (int i = 0; i < playerReady.Length; i++)
            {
                // The outfit texture is a strip of four equal frames side by side. Each source
                // rectangle is one frame wide and starts on frame 0.
                outfitSources[i] = new Rectangle(0, 0, outfitTexture.Width / 4, outfitTexture.Height);
                changePlayerOutfit(i, 0);
            }
            setUpBorders();
        }

        /// <summary>
        /// Prepares a fresh lobby. Only player 0 stays active and joined (state 1) and every other
        /// slot is emptied. Each player's outfit is reset to its own index, so the four slots start
        /// with different outfits.
        /// </summary>
        public void reset()
        {
            for (int i = 0; i < Game1.players.Length; i++) Game1.players[i].active = (i == 0);
            // Set before changePlayerOutfit below, so the sprite positions use the new scale.
            outfitScale = 0.65f;
            for (int i = 0; i < playerReady.Length; i++)
            {
                playerReady[i] = 0;
                Game1.players[i].outfit = i;
                changePlayerOutfit(i, Game1.players[i].outfit);
            }
            playerReady[0] = 1;
            updateVects();
        }

        /// <summary>
        /// Rewrites each player row's text from playerReady, then re-measures and repositions every
        /// row, header included.
        /// </summary>
        private void updateVects()
        {
            for (int i = 0; i < playerReady.Length; i++)
            {
                switch (playerReady[i])
                {
                    case 0:
                        playerSlot[i + 1] = empty;
                        playerStatus[i + 1] = notApplicable;
                        break;
                    case 1:
                        playerSlot[i + 1] = Game1.controllingPlayers.returnGamer[i].Gamertag;
                        playerStatus[i + 1] = pressXWhenReady;
                        break;
                    // State 2 changes only the status; the slot keeps the gamertag written while
                    // the player was in state 1.
                    case 2:
                        playerStatus[i + 1] = "READY";
                        break;
                }
            }

            for (int i = 0; i < playerSlotVects.Length; i++)
            {
                playerSlotVects[i] = Game1.font.MeasureString(playerSlot[i]);
                playerSlotVects[i].X = (Game1.graphics.GraphicsDevice.Viewport.Width * 0.25f) - (playerSlotVects[i].X / 2);
                // Row i is offset from the vertical middle by (i - Length/2) of its own text
                // heights. With five rows, the header sits 2.5 heights above the middle and the
                // last player 1.5 below.
                playerSlotVects[i].Y = (Game1.graphics.GraphicsDevice.Viewport.Height * 0.5f) - (playerSlotVects[i].Y * -(i - ((float)playerSlotVects.Length / 2)));
            }

            for (int i = 0; i < playerStatusVects.Length; i++)
            {
                playerStatusVects[i] = Game1.font.MeasureString(playerStatus[i]);
                // The status column uses the same vertical layout, centred at 75% of the width
                // instead of 25%.
                playerStatusVects[i].X = (Game1.graphics.GraphicsDevice.Viewport.Width * 0.75f) - (playerStatusVects[i].X / 2);
                playerStatusVects[i].Y = (Game1.graphics.GraphicsDevice.Viewport.Height * 0.5f) - (playerStatusVects[i].Y * -(i - ((float)playerStatusVects.Length / 2)));
            }
        }

        /// <summary>
        /// Handles each slot's input for this frame, then runs the start countdown. In state 1, X,
        /// Y and B are checked in that order, so at most one of them acts per slot per frame.
        /// </summary>
        public void update(GameTime gameTime)
        {
            for (int i = 0; i < playerReady.Length; i++)
            {
                switch (playerReady[i])
                {
                    case 0:
                        if (!Game1.players[i].active)
                        {
                            // A slot joins only when its player is not yet active and
                            // initialiseOtherPlayer returns true. The outfit chosen by
                            // Game1.selectOutfit is then applied to the sprite.
                            if (Game1.controllingPlayers.initialiseOtherPlayer(i, 4))
                            {
                                Game1.selectOutfit(i);
                                changePlayerOutfit(i, Game1.players[i].outfit);
                                Game1.players[i].active = true;
                                playerReady[i] = 1;
                                updateVects();
                                GameSoundEffects.select.Play();
                            }
                        }
                        break;
                    case 1:
                        if (Game1.controllingPlayers.buttonPressed(i, Buttons.X))
                        {
                            playerReady[i] = 2;
                            updateVects();
                            GameSoundEffects.select.Play();
                        }
                        else if (Game1.controllingPlayers.buttonPressed(i, Buttons.Y))
                        {
                            // The value changeOutfit returns is used as the new frame index.
                            changePlayerOutfit(i, Game1.players[i].changeOutfit());
                            GameSoundEffects.select.Play();
                        }
                        else if (Game1.controllingPlayers.buttonPressed(i, Buttons.B))
                        {
                            // B from player 0 leaves the lobby for world selection; from any other
                            // player it frees the slot.
                            if (i == 0)
                            {
                                Game1.titleScreen.returnToWorldSelect();
                            }
                            else
                            {
                                Game1.players[i].active = false;
                                playerReady[i] = 0;
                                updateVects();
                            }
                            GameSoundEffects.select.Play();
                        }
                        break;
                    case 2:
                        if (Game1.controllingPlayers.buttonPressed(i, Buttons.B))
                        {
                            playerReady[i] = 1;
                            updateVects();
                            GameSoundEffects.select.Play();
                        }
                        break;
                }
            }

            wasReady = ready;
            ready = true;
            // Empty and ready slots both allow the start; only a joined but unready slot blocks
            // it.
            for (int i = 0; i < playerReady.Length; i++) if (playerReady[i] == 1) ready = false;
            if (ready)
            {
                // On the first ready frame, shows the current count (3 after any non-ready frame)
                // and plays a tick. Pitch is raised only when the count is 0.
                if (!wasReady)
                {
                    notification = "STARTING IN " + seconds;
                    setNotificationVect();
                    GameSoundEffects.countDown.Pitch = (seconds == 0 ? 1 : 0);
                    GameSoundEffects.countDown.Play();
                }
                // At 16 ms per frame, countDown goes from 1000 to 0 or below after about 63
                // frames. seconds then steps 3, 2, 1, 0, and the step below 0 starts the game,
                // about four seconds after the last player readied.
                countDown -= gameTime.ElapsedGameTime.Milliseconds;
                if (countDown <= 0)
                {
                    countDown = 1000;
                    seconds--;
                    if (seconds < 0)
                    {
                        for (int i = 0; i < playerReady.Length; i++) if (playerReady[i] == 2) Game1.players[i].createPlayer();
                        // When an existing world is loading and storage is still being accessed,
                        // the count is held at 0 and this check repeats every second, calling
                        // createPlayer again on each attempt.
                        if (Game1.titleScreen.newWorld || !Game1.accessingStorage)
                        {
                            Game1.gameState = Game1.GameState.createGame;
                        }
                        else
                        {
                            seconds = 0;
                            countDown = 1000;
                        }
                    }
                    else
                    {
                        GameSoundEffects.countDown.Pitch = (seconds == 0 ? 1 : 0);
                        GameSoundEffects.countDown.Play();
                        notification = "STARTING IN " + seconds;
                        setNotificationVect();
                    }
                }
            }
            else
            {
                // Restores the waiting message once on leaving the ready state. Re-arming on every
                // non-ready frame makes any later start begin from 3.
                if (wasReady)
                {
                    notification = "WAITING FOR PLAYERS";
                    setNotificationVect();
                }
                seconds = 3;
                countDown = 1000;
            }
        }

        /// <summary>
        /// Points the source rectangle at frame outfitIndex and places the sprite, centred
        /// horizontally at the scaled frame width. With a 400-wide strip, frames are 100 wide, so
        /// outfit 2 starts at X = 200, and at scale 0.75 the left edge is 37.5 left of screen
        /// centre.
        /// </summary>
        private void changePlayerOutfit(int playerIndex, int outfitIndex)
        {
            outfitSources[playerIndex].X = outfitIndex * outfitSources[playerIndex].Width;
            outfitVects[playerIndex].X = Game1.graphics.GraphicsDevice.Viewport.Width * 0.5f - outfitSources[playerIndex].Width * outfitScale / 2;
            // playerIndex + 1 skips the header row. Half the outfit label's height is added and
            // half the scaled sprite height is subtracted.
            outfitVects[playerIndex].Y = playerSlotVects[playerIndex + 1].Y + outfitStringVectGuide.Y * 0.5f - outfitTexture.Height * outfitScale * 0.5f;
        }

        /// <summary>
        /// Borders are drawn first so text and sprites land on top. Row i &gt; 0 belongs to player
        /// i - 1 and is black while that slot is empty, white once joined, and headers are yellow.
        /// Only slots in state 1 or 2 get an outfit sprite, all in one column at their row's
        /// height.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(titleBorder, titleRect, Color.White);
            spriteBatch.Draw(mainBorder, mainRect, Color.White);
            spriteBatch.Draw(footerBorder, footerRect, Color.White);
            spriteBatch.DrawString(font, title, titleVect, Color.Yellow);
            for (int i = 0; i < playerSlotVects.Length; i++)
            {
                spriteBatch.DrawString(font, playerSlot[i], playerSlotVects[i], (i == 0 ? Color.Yellow : (playerReady[i - 1] == 0 ? playerNotActive : playerActive)));
                spriteBatch.DrawString(font, playerStatus[i], playerStatusVects[i], (i == 0 ? Color.Yellow : (playerReady[i - 1] == 0 ? playerNotActive : playerActive)));
            }
            spriteBatch.DrawString(font, notification, notificationVect, Game1.menuBorderColor);
            spriteBatch.DrawString(font, outfit, outfitStringVect, Color.Yellow);
            for (int i = 0; i < playerReady.Length; i++)
            {
                if (playerReady[i] > 0) spriteBatch.Draw(outfitTexture, outfitVects[i], outfitSources[i], Color.White, 0, Vector2.Zero, outfitScale, SpriteEffects.None, 0);
            }
            spriteBatch.End();
        }
    }
}
