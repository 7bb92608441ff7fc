/*
 * Runs the title flow as a state machine that advances once per frame. update reads controller
 * input and moves state between the title menu, options, extras, storage selection, game-type
 * choice, world-slot selection, delete confirmation and the game lobby. draw then renders the
 * current state over the background. The standard menus and the lobby each run their own update
 * and draw, and this class switches between them using their return values. Each storage thread
 * started here first checks that Game1.accessingStorage is false and then sets it. Layout comes
 * from menuFont and the viewport in the constructor; only the DELETE and SELECT tags move,
 * following the selected slot.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;

using MyFirstLibrary;

namespace New_World_Creation
{
    public class TitleScreen
    {
        #region Declarations

        /// <summary>
        /// Main title menu; its update return code picks the next state in update.
        /// </summary>
        private StandardTitle title;

        /// <summary>
        /// Extras menu. It is public and also owns the credits and the catalog, which quitting asks
        /// to randomise an advert.
        /// </summary>
        public StandardExtraMenu extras;

        /// <summary>
        /// Options menu, built with the current Game1 music and effect volumes; leaving it triggers
        /// a background save of the options.
        /// </summary>
        public StandardOptions options;

        SpriteFont menuFont;


        /// <summary>
        /// Filled border textures, each sized to match the rectangle of the same menu below, so
        /// drawing one into its rectangle does not stretch it.
        /// </summary>
        private Texture2D titleMenuBorder;
        private Texture2D extrasMenuBorder;
        private Texture2D optionsMenuBorder;


        private Rectangle titleMenuRect;
        private Rectangle extrasMenuRect;
        private Rectangle optionsMenuRect;

        /// <summary>
        /// Picks where starting a game leads: true goes through the game-type choice, false goes
        /// straight to the world slots. B from the slot list follows the same flag back.
        /// </summary>
        private bool onlineVersion = false;

        /// <summary>
        /// Lobby entered after a slot is chosen; it is reset before each entry and then updated and
        /// drawn by itself.
        /// </summary>
        private GameLobby gameLobby;

        #region Game Type Selection

        /// <summary>
        /// Sub-states of the game-type screen. The network entry opens a host/join pair, and B
        /// there returns to network.
        /// </summary>
        public enum GameType
        {
            solo,
            local,
            network,
            networkSelectionHost,
            networkSelectionJoin,
        }

        #endregion

        #region World Selection

        /// <summary>
        /// Slot labels, indexed the same way as worldNameVects. getWorldNames overwrites them from
        /// storage, or with Game1.emptySaveSlot when no device is connected.
        /// </summary>
        public string[] worldNames = new string[] { "World 1", "World 2", "World 3", "World 4" };
        /// <summary>
        /// Top-left text positions of the four slot labels, centred horizontally and stacked one
        /// text height apart.
        /// </summary>
        protected   Vector2[] worldNameVects = new Vector2[4];
        /// <summary>
        /// Index of the highlighted slot, kept in 0..worldNames.Length-1 by wrapping. Leaving the
        /// list or resetTitle sets it back to 0.
        /// </summary>
        public int worldSlotSelection = 0;

        /// <summary>
        /// True when the highlighted slot holds Game1.emptySaveSlot. It is recomputed on every load
        /// of the names and on every cursor move.
        /// </summary>
        public bool newWorld = false;

        private string delete = "DELETE (X)";
        private Vector2 deleteVect;

        private string selectString = "SELECT (A)";
        private Vector2 selectVect;

        /// <summary>
        /// Scale shared by the DELETE, SELECT and confirmation text and by their paddings. For
        /// example, the 20-pixel padding becomes 20 * 0.75 = 15 pixels.
        /// </summary>
        private float deleteSelectScale = .75f;

        /// <summary>
        /// Index 0 is the question, 1 the confirm prompt, 2 the cancel prompt. draw colours them
        /// yellow, green and red in that order.
        /// </summary>
        private string[] confirm = new string[] { "DELETE THIS WORLD?", "CONFIRM (A)", "CANCEL (B)" };
        private Vector2[] confirmVects = new Vector2[3];

        /// <summary>
        /// Size of the selected slot's label, cached by updateSelectAndDeleteVect to centre the
        /// tags on that row.
        /// </summary>
        private Vector2 wordSize;

        protected string worldSelectionTitle = "SELECT WORLD";
        private Vector2 worldSelectionTitleVect;

        private Texture2D worldSelectionTitleBorder;
        private Texture2D worldNamesBorder;

        private Texture2D deleteBorder;
        private Texture2D selectBorder;

        /// <summary>
        /// Backing panel of the delete confirmation box; it has a grey fill instead of the menu
        /// background colour.
        /// </summary>
        private Texture2D confirmBorder;


        private Rectangle worldSelectionTitleRect;
        private Rectangle worldNamesBorderRect;

        private Rectangle deleteRect;
        private Rectangle selectRect;

        private Rectangle confirmRect;

        #endregion

        #endregion

        #region Background Variables

        protected Texture2D background;
        protected Texture2D fade;

        /// <summary>
        /// Black with alpha 175 of 255, so the fade texture covers roughly 69% of what is behind
        /// it.
        /// </summary>
        private Color fadeColor =  new Color(0, 0, 0, 175);

        /// <summary>
        /// Current screen. update and draw both branch on it, so the two always show the same step
        /// of the flow.
        /// </summary>
        protected State state = State.title;

        #endregion

        #region Multiplayer interface

        /// <summary>
        /// Text colours for highlighted and plain entries.
        /// </summary>
        private Color selected = Color.White;

        private Color notSelected = Color.Black;

        /// <summary>
        /// Highlighted game-type entry. bBack puts it back to solo when returning to the title.
        /// </summary>
        protected GameType gameType = GameType.solo;

        /// <summary>
        /// Labels and centred positions for the three game-type entries, filled by buildMenu.
        /// </summary>
        protected string[] gameTypeString;
        protected Vector2[] gameTypeVect;

        /// <summary>
        /// Host/join labels for drawArea. Nothing in this class assigns them.
        /// </summary>
        protected string[] hostJoinString;
        protected Vector2[] hostJoinVect;

        #endregion

        /// <summary>
        /// Sound played on every accepted menu move or choice in this class.
        /// </summary>
        protected SoundEffectInstance select;

        /// <summary>
        /// Exposes the chosen game type to callers after the title flow ends.
        /// </summary>
        public GameType getGametype
        {
            get
            {
                return gameType;
            }
        }


        /// <summary>
        /// Moves the DELETE tag to the left edge of the slot list and the SELECT tag to its right
        /// edge, both vertically centred on the selected row. For example, with the row at Y = 300,
        /// text height 40 and tag height 30, Y = 300 + 20 - 15 = 305, and the text sits 15 pixels
        /// inside each tag. Widths and heights come from createWorldSelectionBorder, so that must
        /// run first.
        /// </summary>
        private void updateSelectAndDeleteVect()
        {
            // Uses the selected label's current text, so the method has to run again whenever the
            // names or the selection change.
            wordSize = menuFont.MeasureString(worldNames[worldSlotSelection]);

            deleteRect.X = worldNamesBorderRect.X - deleteRect.Width;
            deleteRect.Y = (int)(worldNameVects[worldSlotSelection].Y + wordSize.Y / 2 - deleteRect.Height / 2);

            deleteVect.X = deleteRect.X + 20f * deleteSelectScale;
            deleteVect.Y = deleteRect.Y + 20f * deleteSelectScale;

            selectRect.X = worldNamesBorderRect.Right;
            selectRect.Y = (int)(worldNameVects[worldSlotSelection].Y + wordSize.Y / 2 - selectRect.Height/2);

            selectVect.X = selectRect.X + 20f * deleteSelectScale;
            selectVect.Y = selectRect.Y + 20f * deleteSelectScale;
        }

        /// <summary>
        /// Builds the slot-screen layout: the title panel, the slot list panel, the sizes of the
        /// DELETE and SELECT tags, and the centred delete confirmation box. Each panel's rectangle
        /// comes from UIBorder.getMenuBounds with padding, and each texture is then created at
        /// exactly that size.
        /// </summary>
        private void createWorldSelectionBorder()
        {
            Vector2 wordSize = new Vector2();

            wordSize = menuFont.MeasureString(worldSelectionTitle);
            // Places the heading 2.5 text heights above the screen centre. The first slot row
            // starts half a height above centre, so the heading clears the list.
            worldSelectionTitleVect = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - wordSize.X / 2,
                Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - wordSize.Y * 2.5f);

            worldSelectionTitleRect = UIBorder.getMenuBounds(40, 20, new Vector2[] { worldSelectionTitleVect }, new string[] { worldSelectionTitle }, menuFont, 1f);

            worldSelectionTitleBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, worldSelectionTitleRect.Width, worldSelectionTitleRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);


            for (int i = 0; i < worldNameVects.Length; i++)
            {
                wordSize = menuFont.MeasureString(worldNames[i]);
                // Row i sits at centre.Y - h/2 + h*i. With centre 360 and h = 40, the rows fall at
                // 340, 380, 420 and 460.
                worldNameVects[i] = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - wordSize.X / 2,
                    Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - wordSize.Y / 2 + wordSize.Y * i);
            }

            worldNamesBorderRect = UIBorder.getMenuBounds(40, 20, worldNameVects, worldNames, menuFont, 1f);

            worldNamesBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, worldNamesBorderRect.Width, worldNamesBorderRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);

            wordSize = menuFont.MeasureString(delete);
            // deleteVect is still at its default (0, 0) here, so only the rectangle's width and
            // height matter. updateSelectAndDeleteVect later sets its X and Y.
            deleteRect = UIBorder.getMenuBounds((int)(20f * deleteSelectScale), (int)(20f * deleteSelectScale), new Vector2[] { deleteVect }, new string[] { delete }, menuFont, deleteSelectScale);

            deleteBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, deleteRect.Width, deleteRect.Height, Game1.menuBackgroundColor, (int)(10f * deleteSelectScale), Game1.menuBorderColor);

            wordSize = menuFont.MeasureString(selectString);
            // As with DELETE, only this rectangle's size is used until updateSelectAndDeleteVect
            // places it beside the list.
            selectRect = UIBorder.getMenuBounds((int)(20f * deleteSelectScale), (int)(20f * deleteSelectScale), new Vector2[] { selectVect }, new string[] { selectString }, menuFont, deleteSelectScale);

            selectBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, selectRect.Width, selectRect.Height, Game1.menuBackgroundColor, (int)(10f * deleteSelectScale), Game1.menuBorderColor);



            for (int i = 0; i < confirmVects.Length; i++)
            {
                // Measures at the reduced scale so the centring and line spacing match the text as
                // drawn at deleteSelectScale.
                wordSize = menuFont.MeasureString(confirm[i]) * deleteSelectScale;
                confirmVects[i] = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - wordSize.X / 2,
                    Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - wordSize.Y / 2 + wordSize.Y * i);
            }

            confirmRect = UIBorder.getMenuBounds(40, 20, confirmVects, confirm, menuFont, deleteSelectScale);

            confirmBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, confirmRect.Width, confirmRect.Height, new Color(125, 125, 125), 10, Game1.menuBorderColor);
        }

        /// <summary>
        /// Loads the menus, sounds and textures and computes all layout. menuFont must be stored
        /// first, because buildMenu and createWorldSelectionBorder both measure text with it.
        /// </summary>
        public TitleScreen(ContentManager Content, SpriteFont catalogFont, SpriteFont menuFont)
        {
            this.menuFont = menuFont;

            #region Create Menus

            // Each menu is given the full viewport bounds and the same beep sound, and gets a
            // fresh WordStretcher.
            title = new StandardTitle(menuFont, 1f, Game1.graphics.GraphicsDevice.Viewport.Bounds, Content.Load<SoundEffect>("SoundEffects/beep2"), new WordStretcher());
            title.changeUnselectedColor = Color.Black;
            // Rectangle padded by 40 and 20 around the title entries; the border texture below is
            // created at its exact size.
            titleMenuRect = title.getMenuBounds(40, 20);
            titleMenuBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, titleMenuRect.Width, titleMenuRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);

            extras = new StandardExtraMenu(menuFont, 1f, Game1.graphics.GraphicsDevice.Viewport.Bounds, Content.Load<SoundEffect>("SoundEffects/beep2"),
                new Texture2D[] {Content.Load<Texture2D>("Menus/DinoraBoxArt"),
                                   Content.Load<Texture2D>("Menus/UDWBoxArt"),
                                   Content.Load<Texture2D>("Menus/FFTBoxArt"),
                                   Content.Load<Texture2D>("Menus/LittleFlappersBoxArt"),
                                   Content.Load<Texture2D>("Menus/MatchAMonsterBoxArt"),
                                   Content.Load<Texture2D>("Menus/MergeAMonsterBoxArt")}, new WordStretcher(), catalogFont);

            extras.setTellFriendsMessage("Check out '2D World Creator' on the XBLIG marketplace, its awesome.");
            
            extras.changeUnselectedColor = Color.Black;
            extrasMenuRect = extras.getMenuBounds(40, 20);
            extrasMenuBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, extrasMenuRect.Width, extrasMenuRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);

            string[] credits = { "CREDITS", "GAME DESIGN, PROGRAMMING AND ART", "ALEX MORGAN" };
            string[] sfx = { "SOUND EFFECTS AND MUSIC", "http://www.freesfx.co.uk" };
            string[] tester = { "PLAY TESTERS", "JAMIE PARKER", "CHRIS BENNETT" };

            // Credits are passed as three groups, each list starting with its heading line.
            extras.credits.setUpCredits(new List<string>[] { new List<string>(credits), new List<string>(sfx), new List<string>(tester) });

            options = new StandardOptions(menuFont, 1f, Game1.graphics.GraphicsDevice.Viewport.Bounds, Content.Load<SoundEffect>("SoundEffects/beep2"), Game1.musicVolume, Game1.fxVolume, new WordStretcher());
            options.changeUnselectedColor = Color.Black;
            optionsMenuRect = options.getMenuBounds(40, 20);
            optionsMenuBorder = UIBorder.CreateFilledTexture(Game1.graphics.GraphicsDevice, optionsMenuRect.Width, optionsMenuRect.Height, Game1.menuBackgroundColor, 10, Game1.menuBorderColor);


            #endregion

            background = Content.Load<Texture2D>("title");
            fade = Content.Load<Texture2D>("light");

            select = GameSoundEffects.select;

            // Game-type layout and slot-screen layout are both computed once here, since the font
            // and viewport used for them are fixed after construction.
            buildMenu();
            createWorldSelectionBorder();

            gameLobby = new GameLobby(Content);
        }

        /// <summary>
        /// Advances one frame. It refreshes the shared controller state and the word-stretch
        /// animation, then runs the handler for the current state. Any state change takes effect on
        /// the next frame's update and draw.
        /// </summary>
        public void update(Storage gameStorage, GameTime gameTime)
        {
            Game1.controllingPlayers.update();
            Game1.wordStrecther.update(gameTime);

            switch (state)
            {
                case State.title:
                    // Return codes: 0 and 6 stay on the title, 1 starts a game, 2 opens options, 3
                    // opens extras, 4 exits, and 5 moves to storage selection.
                    switch (title.update(gameTime, Game1.controllingPlayers))
                    {
                        case 0:
                            break;
                        case 1: //start game has been selected
                            if (onlineVersion)
                                state = State.gameType;
                            else
                                state = State.getWorldNames;

                            break;
                        case 2: //options has been selected
                            state = State.options;
                            break;
                        case 3: //extras has been selected
                            state = State.extra;
                            break;
                        case 4: //quit has been selected
                            // Quitting sets Game1.gameState to exit; the catalog advert is
                            // randomised first.
                            extras.catalog.randomiseAdvert();
                            Game1.gameState = Game1.GameState.exit;
                            break;
                        case 5:
                            state = State.storageSelect;
                            break;
                        case 6:
                            break;
                    }
                    break;
                case State.storageSelect:
                    // Polls each frame until getStorageForAll reports true, then moves on to
                    // loading the options.
                    if (Game1.storage.getStorageForAll())
                    {
                        state = State.loadOptions;
                    }
                    break;
                case State.loadOptions:
                    // Waits while another storage thread is running. Once none is, it starts the
                    // options load in the background and returns to the title without waiting for
                    // it to finish.
                    if (!Game1.accessingStorage)
                    {
                        Game1.displayDisc();
                        Game1.accessingStorage = true;
                        System.Threading.Thread thread = new System.Threading.Thread(Game1.storage.DoLoadGameOptions);
                        thread.Start();
                        state = State.title;
                    }
                    break;
                case State.options:
                    // options.update returns true when the menu is left. The save thread starts
                    // only if no storage work is running; the screen returns to the title either
                    // way.
                    if (options.update(gameTime, Game1.controllingPlayers))
                    {
                        if (!Game1.accessingStorage)
                        {
                            Game1.displayDisc();
                            Game1.accessingStorage = true;
                            System.Threading.Thread thread = new System.Threading.Thread(Game1.storage.DoSaveGameOptions);
                            thread.Start();
                        }

                        state = State.title;
                    }
                    break;
                case State.extra:
                    if (extras.update(gameTime, Game1.controllingPlayers))
                    {
                        state = State.title;
                    }
                    break;

                #region Game Type Selection

                case State.gameType:
                    // Game-type input is read only from controller index 0 and only while the
                    // system Guide overlay is closed. Down moves from solo to local, and from
                    // local to network only when Game1.isDinoraOnline is set.
                    switch (gameType)
                    {
                        case GameType.solo:
                            if (!Guide.IsVisible)
                            {
                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                                {
                                    state = State.getWorldNames;
                                    select.Play();
                                }

                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                                {
                                    gameType = GameType.local;
                                    select.Play();
                                }

                                // B from any of the three top-level entries goes back to the title
                                // via bBack.
                                bBack();
                            }
                            break;
                        case GameType.local:
                            if (!Guide.IsVisible)
                            {
                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                                {
                                    state = State.getWorldNames;
                                    select.Play();
                                }

                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                                {
                                    gameType = GameType.solo;
                                    select.Play();
                                }

                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                                {
                                    if (Game1.isDinoraOnline)
                                    {
                                        gameType = GameType.network;
                                        select.Play();
                                    }
                                }

                                bBack();
                            }
                            break;
                        case GameType.network:
                            if (!Guide.IsVisible)
                            {
                                //GemaType selection.
                                //A select game type
                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                                {
                                    // A on network opens the host/join pair with host highlighted.
                                    gameType = GameType.networkSelectionHost;
                                    select.Play();
                                }

                                //Dpad Up select local multiplayer game type.
                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                                {
                                    gameType = GameType.local;
                                    select.Play();
                                }

                                //B back goes to menu
                                bBack();
                            }
                            break;
                        case GameType.networkSelectionHost:
                            if (!Guide.IsVisible)
                            {
                                // A here plays the select sound and does not change state. B
                                // returns to the network entry, and down moves to join. The
                                // else-if chain handles at most one of these per frame.
                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                                {
                                    //Host selected.
                                    select.Play();
                                }
                                else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
                                {
                                    gameType = GameType.network;
                                    select.Play();
                                }
                                else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown))
                                {
                                    gameType = GameType.networkSelectionJoin;
                                    select.Play();
                                }
                            }
                            break;
                        case GameType.networkSelectionJoin:
                            if (!Guide.IsVisible)
                            {
                                // Mirror of the host case: A only plays the sound, B returns to
                                // network, and up moves to host.
                                if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                                {
                                    //join selected
                                    select.Play();
                                }
                                else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
                                {
                                    gameType = GameType.network;
                                    select.Play();
                                }
                                else if (Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp))
                                {
                                    gameType = GameType.networkSelectionHost;
                                    select.Play();
                                }
                            }
                            break;
                    }
                    break;

                case State.getWorldNames:
                    // With a connected device, the names are read straight from storage on this
                    // thread, but only when no storage thread is running; otherwise the state
                    // waits and retries on a later frame. Without a device, every slot shows as
                    // empty.
                    if (Game1.storage.deviceForAll != null && Game1.storage.deviceForAll.IsConnected)
                    {
                        if (!Game1.accessingStorage)
                        {
                            Game1.displayDisc();
                            // Fills the array in place. The positions below are then recomputed,
                            // because new labels can have different widths.
                            Game1.storage.getWorldNames(ref worldNames);

                            Vector2 wordSize = new Vector2();

                            for (int i = 0; i < worldNameVects.Length; i++)
                            {
                                wordSize = menuFont.MeasureString(worldNames[i]);
                                worldNameVects[i] = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - wordSize.X / 2,
                                    Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - wordSize.Y / 2 + wordSize.Y * i);
                            }

                            // The selected slot is tested: slot 0 on arrival from the title, or
                            // the slot just deleted. Moving the cursor recomputes newWorld for
                            // the new slot.
                            newWorld = worldNames[worldSlotSelection] == Game1.emptySaveSlot;

                            state = State.worldSelection;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < worldNames.Length; i++)
                        {
                            worldNames[i] = Game1.emptySaveSlot;
                        }

                        newWorld = true;
                        state = State.worldSelection;
                    }

                    // Runs on every frame spent in this state, so the tags follow the selected row
                    // as soon as the names are read.
                    updateSelectAndDeleteVect();
                    break;
                case State.worldSelection:
                    // A, B and X are exclusive within a frame, but the up and down checks below
                    // run regardless and can also move the cursor in that same frame.
                    if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        // In trial mode, choosing an occupied slot calls Game1.setUpPush instead
                        // of entering the lobby. Empty slots go to the lobby as usual.
                        if (Guide.IsTrialMode && worldNames[worldSlotSelection] != Game1.emptySaveSlot)
                        {
                            Game1.setUpPush();
                        }
                        else
                        {
                            select.Play();
                            // The lobby is reset on every entry, so nothing from an earlier visit
                            // carries over.
                            gameLobby.reset();
                            state = State.gameLobby;
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
                    {
                        // Leaving the slot list puts the cursor back on slot 0.
                        worldSlotSelection = 0;
                        if (onlineVersion)
                        {
                            state = State.gameType;
                            select.Play();
                        }
                        else
                        {
                            state = State.title;
                            select.Play();
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(0, Buttons.X))
                    {
                        // X opens the confirmation only for an occupied slot, matching draw, which
                        // shows the DELETE tag only then.
                        if (worldNames[worldSlotSelection] != Game1.emptySaveSlot)
                        {
                            state = State.deleteWorldConfirmation;
                            select.Play();
                        }
                    }


                    // Up from slot 0 wraps to the last slot, for example 0 to 3 with four slots.
                    // The newWorld flag and the tag positions are refreshed for the new slot.
                    if (Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickUp) || Game1.controllingPlayers.buttonPressed(0, Buttons.DPadUp))
                    {
                        worldSlotSelection--;

                        if (worldSlotSelection < 0)
                        {
                            worldSlotSelection = worldNames.Length - 1;
                        }

                        newWorld = worldNames[worldSlotSelection] == Game1.emptySaveSlot;
                        select.Play();
                        updateSelectAndDeleteVect();
                    }

                    // Down from the last slot wraps to 0. Like the up case, it refreshes newWorld
                    // and the tags.
                    if (Game1.controllingPlayers.buttonPressed(0, Buttons.LeftThumbstickDown) || Game1.controllingPlayers.buttonPressed(0, Buttons.DPadDown))
                    {
                        worldSlotSelection++;

                        if (!(worldSlotSelection < worldNames.Length))
                        {
                            worldSlotSelection = 0;
                        }

                        newWorld = worldNames[worldSlotSelection] == Game1.emptySaveSlot;
                        select.Play();
                        updateSelectAndDeleteVect();
                    }
                    break;
                case State.deleteWorldConfirmation:
                    if (Game1.controllingPlayers.buttonPressed(0, Buttons.A))
                    {
                        // After deleting, the state goes back to getWorldNames, which re-reads the
                        // labels. worldSlotSelection is unchanged, so the cursor stays on the slot
                        // just cleared.
                        if (worldNames[worldSlotSelection] != Game1.emptySaveSlot)
                        {
                            Game1.storage.DeleteWorld();
                            state = State.getWorldNames;
                            select.Play();
                        }
                    }
                    else if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
                    {
                        state = State.worldSelection;
                        select.Play();
                    }
                    break;

                #endregion

                #region Game Lobby

                case State.gameLobby:
                    // Control of this state is left entirely to the lobby. Leaving it depends on
                    // outside calls to returnToWorldSelect or resetTitle.
                    gameLobby.update(gameTime);

                    break;
                #endregion
            }
        }

        /// <summary>
        /// Puts the flow back on the slot list without re-reading names or moving the cursor.
        /// </summary>
        public void returnToWorldSelect()
        {
            state = State.worldSelection;
        }

        /// <summary>
        /// Returns to the title with the cursor back on slot 0. gameType is not changed here.
        /// </summary>
        public void resetTitle()
        {
            state = State.title;
            worldSlotSelection = 0;
        }

        /// <summary>
        /// Handles B for the screens that call it. In gameType it resets the choice to solo and
        /// returns to the title. States not listed in the switch ignore the press.
        /// </summary>
        protected void bBack()
        {
            if (Game1.controllingPlayers.buttonPressed(0, Buttons.B))
            {
                switch (state)
                {
                    case State.gameType:
                        gameType = GameType.solo;
                        state = State.title;
                        select.Play();
                        break;

                    case State.worldSelection:
                        worldSlotSelection = 0;
                        state = State.gameType;
                        select.Play();
                        break;

                    case State.extra:
                        state = State.title;
                        select.Play();
                        break;
                }
            }
        }

        /// <summary>
        /// Draws the background in its own batch, then the current state. Each branch begins and
        /// ends its own SpriteBatch, except the lobby branch, which leaves batching to
        /// gameLobby.draw.
        /// </summary>
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(background, Vector2.Zero, Color.White);
            spriteBatch.End();

            switch (state)
            {
                case State.title:
                    // The title border is drawn only while the title menu reports its options
                    // sub-state; otherwise the title menu draws alone over the background.
                    if (title.getState == StandardTitle.State.options)
                    {
                        spriteBatch.Begin();
                        spriteBatch.Draw(titleMenuBorder, titleMenuRect, Color.White);
                        spriteBatch.End();
                    }
                    title.draw(spriteBatch);
                    break;
                case State.extra:
                    // Any extras sub-page other than the menu darkens the screen with the fade
                    // overlay. The menu itself gets its bordered panel.
                    if (extras.getState != StandardExtraMenu.State.menu)
                    {
                        drawFade(spriteBatch);
                    }
                    else
                    {
                        spriteBatch.Begin();
                        spriteBatch.Draw(extrasMenuBorder, extrasMenuRect, Color.White);
                        spriteBatch.End();
                    }

                    extras.draw(spriteBatch);
                    break;
                case State.options:
                    spriteBatch.Begin();
                    spriteBatch.Draw(optionsMenuBorder, optionsMenuRect, Color.White);
                    spriteBatch.End();

                    options.draw(spriteBatch);
                    break;

                #region Game Type Selection

                case State.gameType:
                    spriteBatch.Begin();
                    switch (gameType)
                    {
                        case GameType.solo:
                            // The highlighted entry is drawn with the word-stretch effect and the
                            // rest in black. In solo and local, the network entry is skipped
                            // unless Game1.isDinoraOnline is set.
                            for (int i = 0; i < gameTypeString.Length; i++)
                            {
                                if (i == 0)
                                {
                                    Game1.wordStrecther.draw(spriteBatch, Game1.gameCatalogFont, gameTypeString[i], gameTypeVect[i]); 
                                }
                                else if (i == 1 || Game1.isDinoraOnline)
                                {
                                    spriteBatch.DrawString(Game1.gameCatalogFont, gameTypeString[i], gameTypeVect[i], notSelected);
                                }
                            }
                            break;
                        case GameType.local:
                            for (int i = 0; i < gameTypeString.Length; i++)
                            {
                                if (i == 1)
                                {
                                    Game1.wordStrecther.draw(spriteBatch, Game1.gameCatalogFont, gameTypeString[i], gameTypeVect[i]);
                                }
                                else if (i == 0 || Game1.isDinoraOnline)
                                {
                                    spriteBatch.DrawString(Game1.gameCatalogFont, gameTypeString[i], gameTypeVect[i], notSelected);
                                }
                            }
                            break;
                        case GameType.network:
                            for (int i = 0; i < gameTypeString.Length; i++)
                            {
                                if (i == 2)
                                {
                                    Game1.wordStrecther.draw(spriteBatch, Game1.gameCatalogFont, gameTypeString[i], gameTypeVect[i]); 
                                }
                                else
                                {
                                    spriteBatch.DrawString(Game1.gameCatalogFont, gameTypeString[i], gameTypeVect[i], notSelected);
                                }
                            }
                            break;
                        case GameType.networkSelectionHost:
                            // The host/join pair is drawn through Game1.spriteBatch inside
                            // drawArea. The second argument is the index of the highlighted entry.
                            drawArea(hostJoinString, hostJoinVect, 0);
                            break;
                        case GameType.networkSelectionJoin:
                            drawArea(hostJoinString, hostJoinVect, 1);
                            break;
                    }
                    spriteBatch.End();
                    break;

                case State.worldSelection:
                    spriteBatch.Begin();

                    spriteBatch.Draw(worldNamesBorder, worldNamesBorderRect, Color.White);
                    spriteBatch.Draw(worldSelectionTitleBorder, worldSelectionTitleRect, Color.White);

                    // Draw order inside one batch matters: panels first, then labels and tags on
                    // top. The selected slot is white and the rest are black.
                    for (int i = 0; i < worldNames.Length; i++)
                    {
                        if (i == worldSlotSelection)
                        {
                            spriteBatch.DrawString(menuFont, worldNames[i], worldNameVects[i], selected);
                        }
                        else
                        {
                            spriteBatch.DrawString(menuFont, worldNames[i], worldNameVects[i], notSelected);
                        }
                    }

                    spriteBatch.DrawString(menuFont, worldSelectionTitle, worldSelectionTitleVect, Color.Yellow);

                    // DELETE appears only for an occupied slot, while SELECT is always shown.
                    if (worldNames[worldSlotSelection] != Game1.emptySaveSlot)
                    {
                        spriteBatch.Draw(deleteBorder, deleteRect, Color.White);
                        spriteBatch.DrawString(menuFont, delete, deleteVect, Color.Blue, 0, Vector2.Zero, deleteSelectScale, SpriteEffects.None, 0);
                    }

                    spriteBatch.Draw(selectBorder, selectRect, Color.White);
                    spriteBatch.DrawString(menuFont, selectString, selectVect, Color.Green, 0, Vector2.Zero, deleteSelectScale, SpriteEffects.None, 0);

                    spriteBatch.End();
                    break;
                case State.deleteWorldConfirmation:

                    spriteBatch.Begin();

                    spriteBatch.Draw(worldNamesBorder, worldNamesBorderRect, Color.White);
                    spriteBatch.Draw(worldSelectionTitleBorder, worldSelectionTitleRect, Color.White);

                    for (int i = 0; i < worldNames.Length; i++)
                    {
                        if (i == worldSlotSelection)
                        {
                            // The slot marked for deletion is shown in red under the confirmation
                            // box.
                            spriteBatch.DrawString(menuFont, worldNames[i], worldNameVects[i], Color.Red);
                        }
                        else
                        {
                            spriteBatch.DrawString(menuFont, worldNames[i], worldNameVects[i], notSelected);
                        }
                    }

                    spriteBatch.DrawString(menuFont, worldSelectionTitle, worldSelectionTitleVect, Color.Yellow);

                    spriteBatch.Draw(confirmBorder, confirmRect, Color.White);
                    spriteBatch.DrawString(menuFont, confirm[0], confirmVects[0], Color.Yellow, 0, Vector2.Zero, deleteSelectScale, SpriteEffects.None, 0);
                    spriteBatch.DrawString(menuFont, confirm[1], confirmVects[1], Color.Green, 0, Vector2.Zero, deleteSelectScale, SpriteEffects.None, 0);
                    spriteBatch.DrawString(menuFont, confirm[2], confirmVects[2], Color.Red, 0, Vector2.Zero, deleteSelectScale, SpriteEffects.None, 0);
                #endregion
                    spriteBatch.End();
                    break;

                #region Lobby
                case State.gameLobby:
                    gameLobby.draw(spriteBatch);
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Draws each word at its position with Game1.spriteBatch, stretching the one at
        /// selectedWord and drawing the others in black. That batch must already be begun, and
        /// wordVects must be at least as long as words.
        /// </summary>
        protected void drawArea(string[] words, Vector2[] wordVects, int selectedWord)
        {
            for (int i = 0; i < words.Length; i++)
            {
                if (i == selectedWord)
                {
                    Game1.wordStrecther.draw(Game1.spriteBatch, Game1.gameCatalogFont, words[i], wordVects[i]);
                }
                else
                {
                    Game1.spriteBatch.DrawString(Game1.gameCatalogFont, words[i], wordVects[i], notSelected);
                }
            }
        }

        /// <summary>
        /// Lays out the three game-type labels, centred horizontally. Row i sits at centre.Y - 2h +
        /// h*i, so with centre 360 and h = 40 the rows fall at 280, 320 and 360.
        /// </summary>
        protected void buildMenu()
        {
            Vector2 wordSize = new Vector2();

            #region Build lobby menu

            gameTypeString = new string[] { "SOLO", "LOCAL MULTIPLAYER", "NETWORK MULTIPLAYER" };

            gameTypeVect = new Vector2[gameTypeString.Length];
            for (int i = 0; i < gameTypeString.Length; i++)
            {
                wordSize = menuFont.MeasureString(gameTypeString[i]);
                gameTypeVect[i] = new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - wordSize.X / 2,
                    Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - wordSize.Y * 2 + wordSize.Y * i);
            }

            #endregion
        }

        /// <summary>
        /// Top-level screens of the title flow. update and draw each switch on this value.
        /// </summary>
        protected enum State
        {
            title,
            storageSelect,
            loadOptions,
            extra,
            options,

            gameType,
            getWorldNames,
            worldSelection,

            gameLobby,

            deleteWorldConfirmation,
        }

        /// <summary>
        /// Stretches the fade texture over Game1.standardSizeViewport's bounds, tinted by
        /// fadeColor, in a batch of its own. Whatever is drawn after it appears undimmed on top.
        /// </summary>
        public void drawFade(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(fade, Game1.standardSizeViewport.Bounds, fadeColor);
            spriteBatch.End();
        }
    }
}
