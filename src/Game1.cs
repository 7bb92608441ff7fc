/*
 * Runs the game as a state machine that Update and Draw both switch on: logo, loading, title,
 * world creation, play, and exit. Slow work runs on a worker thread. That covers loading textures
 * and building or loading a world. The worker clears backgroundThreadOccupiedProcessor3 as its
 * last step, and Update moves on only once that flag is false and the advert timer has run out.
 * Most state lives in public static fields, so screens, players, cameras and storage all read and
 * write it. During play, Draw first renders each active player's lighting into that camera's
 * render target, then composes every player's split-screen view, drawing the lighting through a
 * per-player Gaussian blur. While a purchase message box is pending, Update pauses the state
 * machine and only polls the Guide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyFirstLibrary;
using System.Threading;

namespace New_World_Creation
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// Update advances these states in declaration order up to playingMainGame. The exit state
        /// waits for storage access to finish before calling Exit.
        /// </summary>
        public enum GameState { logoScreen, loadingContent, title, createGame, createGameLoadScreen, playingMainGame, exit }
        public enum WorldSize { small}

        public const int maxScreensWide = 100, maxScreensHigh = 100;

        /// <summary>
        /// Both start at the maximum and are replaced together by modifyWorldStats, which always
        /// keeps the world square.
        /// </summary>
        public static int screensWide = maxScreensWide, screensHigh = screensWide;
        public static WorldSize worldSize = WorldSize.small;

        public static int DKdepth = 0;

        /// <summary>
        /// The block grid exactly fills one screen: 20 blocks × 40 px = 800 = screenWidth, and 10
        /// blocks × 40 px = 400 = screenHeight.
        /// </summary>
        public const int blocksWide = 20, blocksHigh = 10, blockLayers = 4, blockWidthHeight = 40, screenWidth = 800, screenHeight = 400, maxDistanceFromPlayer = 1500;
        public const int blockX = blockWidthHeight, blockY = blockWidthHeight;
        public const float itemScale = 3.0f;

        /// <summary>
        /// Static so that code outside Update can switch screens, as backToTitle does.
        /// </summary>
        public static GameState gameState = GameState.logoScreen;
        public static GraphicsDeviceManager graphics;
        public static SpriteBatch spriteBatch;
        public static SpriteFont font, gameCatalogFont;

        /// <summary>
        /// modifyWorldStats multiplies this by screenHeight to get groundLevel: 400 × 2 = 800.
        /// </summary>
        public static int iUndergroundStart = 2;
        public static float groundLevel;
        public static int numberOfDistinctFloors = 1, screensBetweenFloors = 2;
        public static bool showExitMessage = true;
        public static Color menuBorderColor = new Color(50, 50, 150);
        public static Color menuBackgroundColor = new Color(125, 125, 125, 175);
        public static string emptySaveSlot = "EMPTY";

        public static ControllingPlayers controllingPlayers = new ControllingPlayers();
        public static WordStretcher wordStrecther = new WordStretcher();
        public static Random random = new Random();

        LogoScreen logoScreen;
        static Texture2D titleTexture;
        public static TitleScreen titleScreen;
        public static Texture2D smallBox, largeBox;

        public static int musicVolume = 50, fxVolume = 50;
        public static World gameWorld;
        public static ScreenManager screenRects;
        public GameSoundEffects gameSoundEffects;
        public static GameMusic gameMusic;
        public static TextParticleEngine textParticles;
        public static YearCycle yearCycle;
        public static ParticleList particleList;

        /// <summary>
        /// A flag is set true before its worker thread starts, and the worker clears it when done;
        /// Update polls the flag to learn when the background work has finished.
        /// </summary>
        public static bool backgroundThreadOccupiedProcessor3 = false, backgroundThreadOccupiedProcessor4 = false, backgroundThreadOccupiedProcessor5 = false;
        Background background;
        public static Thread backgroundThreadProcessor3, backgroundThreadProcessor4, backgroundThreadProcessor5;
        
        public static bool accessingStorage = false;
        public static Viewport standardSizeViewport;
        /// <summary>
        /// Indexed by player number 0–3, matching cameraArray and blurEffect. Player 0 is the only
        /// one active after loading or after backToTitle.
        /// </summary>
        public static Player[] players = new Player[4];
        /// <summary>
        /// Scratch array reused by selectOutfit. Its length fixes the valid outfit numbers at 0–3.
        /// </summary>
        private static bool[] outfitAvailable = new bool[4];
        public static GamePadState[] currentPad = new GamePadState[4], oldPad = new GamePadState[4];

        public static Storage storage = new Storage();

        public static Camera[] cameraArray = new Camera[4];

        public static Effect refractionEffect;
        public static Color shadowColor = new Color(175, 175, 175, 255), shadowColorA = new Color(0, 0, 0, 75);
        public static Texture2D waterfallTexture;

        public static bool isDinoraOnline = true;

        /// <summary>
        /// One blur per player, so each can hold sample offsets sized to that player's render
        /// target.
        /// </summary>
        public static Effect[] blurEffect = new Effect[4];

        Texture2D disc;
        Vector2 discVect;
        /// <summary>
        /// Handle from Guide.BeginShowMessageBox, read by waitingForResult until IsCompleted.
        /// </summary>
        public static IAsyncResult result;

        /// <summary>
        /// fadeIn drives the save-disc icon. updateDisc fades it in while this is true and out
        /// while it is false.
        /// </summary>
        static bool fadeIn = false, guideCheck = false;

        /// <summary>
        /// Minimum time, in milliseconds, that a loading screen stays up: 5000 ms is 5 seconds.
        /// createGame resets it for the second loading screen.
        /// </summary>
        float adTime = 5000;

        /// <summary>
        /// Starts fully transparent, so drawDisc draws nothing until displayDisc is called.
        /// </summary>
        Color discColor = new Color(0, 0, 0, 0);
        byte maxDiscColor = 125;

        /// <summary>
        /// While waitingResult is true, Update skips the whole state machine. showMarketPlace
        /// chooses which of the two Guide steps to poll.
        /// </summary>
        static bool waitingResult = false, showMarketPlace = false;

        /// <summary>
        /// Asks for a 1280×720 back buffer. The GamerServicesComponent must be registered for the
        /// Guide and SignedInGamers calls used later to work.
        /// </summary>
        public Game1()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = "Content";

            Components.Add(new GamerServicesComponent(this));

        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Saves the full-screen viewport so it can be restored after the per-player
            // split-screen viewports have been used.
            standardSizeViewport = GraphicsDevice.Viewport;

            font = Content.Load<SpriteFont>("SpriteFont1");
            gameCatalogFont = Content.Load<SpriteFont>("SpriteFont2");

            PerformanceHelper.InitializeWithGame(this);
            gameWorld = new World();

            gameSoundEffects = new GameSoundEffects(Content);
            gameMusic = new GameMusic(Content);
            // Music is started here and asked again every Update, so playTrack is expected to
            // tolerate repeated calls.
            gameMusic.playTrack();

            // Cameras start at full-screen size; resetPlayerCameras later resizes them for split
            // screen.
            for (int player = 0; player < cameraArray.Length; player++)
            {
                cameraArray[player] = new Camera(standardSizeViewport);
            }
            
            // base.Initialize runs LoadContent. This means font, gameWorld and the cameras already
            // exist before the loader thread started there uses them.
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            refractionEffect = Content.Load<Effect>("refraction");
            waterfallTexture = Content.Load<Texture2D>("waterfall");
            // Binds the waterfall texture to sampler register 1. There an effect can sample it
            // alongside the sprite texture, which SpriteBatch puts in register 0.
            graphics.GraphicsDevice.Textures[1] = waterfallTexture;

            for (int player = 0; player < blurEffect.Length; player++)
            {
                // Each player gets its own blur effect, because SetBlurEffectParameters sets
                // offsets from that player's render target size. The content manager hands out
                // one cached effect, so each player takes a copy of it.
                blurEffect[player] = Content.Load<Effect>("GaussianBlur").Clone();
            }

            // The logo is centred on the back-buffer viewport.
            logoScreen = new LogoScreen(Content.Load<Texture2D>("prototypeLogo3"), new Vector2(GraphicsDevice.Viewport.Bounds.Center.X, GraphicsDevice.Viewport.Bounds.Center.Y));
            titleTexture = Content.Load<Texture2D>("title");

            loadDisc(Content);

            titleScreen = new TitleScreen(Content, gameCatalogFont, font);

            // The loading display must be set up before the loader thread starts, because the
            // loadingContent state draws it while the thread runs.
            titleScreen.extras.catalog.setupLoading(new Vector2(GraphicsDevice.Viewport.Bounds.Center.X, GraphicsDevice.Viewport.Bounds.Center.Y));

            backgroundThreadProcessor3 = new Thread(loadTextures);
            // The flag is raised before Start, so Update can never see it false before the worker
            // has begun.
            backgroundThreadOccupiedProcessor3 = true;
            
            backgroundThreadProcessor3.Start();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            gameMusic.playTrack();

            // A pending message box freezes game logic, but updateDisc and base.Update still run
            // below.
            if (waitingResult)
            {
                if (showMarketPlace)
                {
                    waitToShowMarketPlace();
                }
                else
                {
                    waitingForResult();
                }
            }
            else
            {
                switch (gameState)
                {
                    case GameState.logoScreen:
                        // logoScreen.update returns true once the logo has finished, and only then
                        // does loading begin.
                        if (logoScreen.update(gameTime))
                        {
                            gameState = GameState.loadingContent;
                        }

                        break;
                    case GameState.loadingContent:
                        titleScreen.extras.catalog.updateLoading(gameTime);

                        // ElapsedGameTime.Milliseconds is the frame's whole-millisecond part. At
                        // 60 frames per second it takes off about 16 each frame, so 5000 lasts
                        // roughly 300 frames.
                        adTime -= gameTime.ElapsedGameTime.Milliseconds;

                        // Both the minimum display time and the loader thread must be done. A fast
                        // load still shows the advert for 5 seconds, and a slow one holds the
                        // screen past it.
                        if (adTime <= 0 && !backgroundThreadOccupiedProcessor3)
                        {
                            gameState = GameState.title;
                        }
                        break;

                    case GameState.title:
                        // Restores the full viewport, because play leaves the device on the last
                        // player's split-screen viewport.
                        GraphicsDevice.Viewport = standardSizeViewport;
                        titleScreen.update(storage, gameTime);
                        break;

                    case GameState.createGame:
                        // If a worker is still busy, the game stays in createGame and tries again
                        // next frame.
                        if (!backgroundThreadOccupiedProcessor3)
                        {
                            backgroundThreadOccupiedProcessor3 = true;
                            backgroundThreadProcessor3 = new Thread(this.startGame);
                            backgroundThreadProcessor3.Start();

                            // A fresh advert and a reset timer give the world-creation loading
                            // screen its own 5-second minimum.
                            titleScreen.extras.catalog.randomiseAdvert();
                            adTime = 5000;

                            gameState = GameState.createGameLoadScreen;
                        }
                        break;

                    case GameState.createGameLoadScreen:

                        titleScreen.extras.catalog.updateLoading(gameTime);

                        adTime -= gameTime.ElapsedGameTime.Milliseconds;

                        if (adTime <= 0 && !backgroundThreadOccupiedProcessor3)
                        {
                            gameState = GameState.playingMainGame;
                        }
                        break;

                    case GameState.playingMainGame:

                        controllingPlayers.update();

                        // The moving light is cleared once per frame, before any player updates.
                        screenRects.resetMovingLight();
                        for (int player = 0; player < players.Length; player++)
                        {
                            if (players[player].active)
                            {
                                players[player].updatePlayer(screenRects, gameTime, gameWorld);
                                cameraArray[player].update(player);
                            }
                            else
                            {
                                // An inactive slot joins when initialiseOtherPlayer agrees. The
                                // outfit is chosen while the slot is still inactive, so its own
                                // old outfit does not block it. Cameras are then resized for the
                                // new player count, and the screens are rebuilt for multiplayer.
                                if (controllingPlayers.initialiseOtherPlayer(player, players.Length))
                                {
                                    selectOutfit(player);
                                    players[player].active = true;
                                    players[player].createPlayer();
                                    players[player].spawnPlayer();
                                    resetPlayerCameras();
                                    cameraArray[player].setPosition(player);
                                    screenRects.setUpScreensMultiplayer();
                                }
                            }
                        }

                        // Shared world systems update once per frame, after all the players.
                        updateWorld(gameTime);

                        break;

                    case GameState.exit:
                        // Exiting waits for any storage access to finish and shows the loading
                        // display meanwhile.
                        if (!accessingStorage)
                        {
                            Exit();
                        }
                        else
                        {
                            titleScreen.extras.catalog.updateLoading(gameTime);
                        }
                        break;
                }
            }

            // The save icon fades in every state, including while a message box is pending.
            updateDisc();

            base.Update(gameTime);
        }


        /// <summary>
        /// Gives the player the lowest outfit number not worn by an active player. For example, if
        /// the active players wear 0 and 2, the player gets 1. If all four are taken, the outfit is
        /// left unchanged.
        /// </summary>
        public static void selectOutfit(int playerIndex)
        {
            for (int outfit = 0; outfit < outfitAvailable.Length; outfit++)
            {
                outfitAvailable[outfit] = true;
            }

            for (int player = 0; player < players.Length; player++)
            {
                if (players[player].active)
                {
                    // An active player's outfit is used as an index, so it must be between 0 and
                    // 3.
                    outfitAvailable[players[player].outfit] = false;
                }
            }

            for (int outfit = 0; outfit < outfitAvailable.Length; outfit++)
            {
                if (outfitAvailable[outfit])
                {
                    players[playerIndex].outfit = outfit;
                    return;
                }
            }
        }
       
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // The screen is cleared to white for most states; the logo and loading states clear
            // again to black.
            GraphicsDevice.Clear(Color.White);

            switch (gameState)
            {
                case GameState.loadingContent:

                    GraphicsDevice.Clear(Color.Black);
                    titleScreen.extras.catalog.drawLoading(spriteBatch);

                    break;

                case GameState.logoScreen:
                    GraphicsDevice.Clear(Color.Black);
                    logoScreen.draw(spriteBatch);
                    break;

                case GameState.title:
                    titleScreen.draw(spriteBatch);

                    break;

                // This frame only shows the title picture; the next Update moves on to the loading
                // screen.
                case GameState.createGame:
                    GraphicsDevice.Viewport = standardSizeViewport;
                    spriteBatch.Begin();
                    spriteBatch.Draw(titleTexture, Vector2.Zero, Color.White);
                    spriteBatch.End();
                    break;

                case GameState.createGameLoadScreen:
                    titleScreen.draw(spriteBatch);
                    titleScreen.drawFade(spriteBatch);
                    titleScreen.extras.catalog.drawLoading(spriteBatch);
                    break;

                case GameState.playingMainGame:

                    // Every player's lighting is rendered into its own target first. The back
                    // buffer is then drawn in one uninterrupted pass, so there is no switching
                    // back to it between players.
                    for (int player = 0; player < players.Length; player++)
                    {
                        if (players[player].active)
                        {
                            drawLighting(player);

                        }
                    }

                    graphics.GraphicsDevice.SetRenderTarget(null);

                    for (int player = 0; player < players.Length; player++)
                    {
                        if (players[player].active)
                        {
                            drawCameraGamePlayBlur(player);

                        }
                    }
                    break;

                case GameState.exit:
                    if (accessingStorage)
                    {
                        titleScreen.extras.catalog.drawExiting(spriteBatch);
                    }
                    break;
            }

            // The full viewport is restored so the save icon sits against the whole screen rather
            // than the last player's view.
            GraphicsDevice.Viewport = standardSizeViewport;
            drawDisc(spriteBatch);

            base.Draw(gameTime);
        }
        
        /// <summary>
        /// Particles come first, then the screens, the year cycle and the floating text, each once
        /// per frame.
        /// </summary>
        public void updateWorld(GameTime gameTime)
        {
            particleList.update(gameTime, gameWorld);

            screenRects.update(gameTime);
            yearCycle.updateYearCycle(gameTime);
            textParticles.update(gameTime);
        }

        /// <summary>
        /// The world is made square. groundLevel is recomputed as 400 × 2 = 800, and every camera
        /// clamps again to the new world bounds.
        /// </summary>
        public static void modifyWorldStats(int ScreensWide)
        {
            screensWide = ScreensWide;
            screensHigh = ScreensWide;

            groundLevel = screenHeight * iUndergroundStart;

            for (int player = 0; player < players.Length; player++)
            {
                cameraArray[player].setCameraClamp();
            }
        }

        /// <summary>
        /// Drops every player except player 0 and resets the year cycle and title before showing
        /// the title screen.
        /// </summary>
        public static void backToTitle()
        {
            for (int player = 0; player < players.Length; player++)
            {
                players[player].active = player == 0;
            }
            
            yearCycle.reset();
            titleScreen.resetTitle();
            gameState = GameState.title;
        }

        /// <summary>
        /// Runs on the worker thread, pinned to hardware thread 3. The world must exist before
        /// characters spawn in it, and the flag is cleared only after everything is ready.
        /// </summary>
        private void startGame()
        {
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });
            createWorld();
            createCharacter();
            screenRects.setUpScreensMultiplayer();

            backgroundThreadOccupiedProcessor3 = false;
        }

        private void createWorld()
        {
            if (titleScreen.newWorld)
            {
                // Both sizes give 100, so a new world is 100 screens wide.
                gameWorld.createNewWorld(0, worldSize == WorldSize.small? 100: 100); 
                yearCycle.reset();
            }
            else
            {
                // Loading a saved world shows the save-disc icon while storage reads it.
                displayDisc();
                storage.DoLoadWorld();
            }
        }

  
        /// <summary>
        /// Recounts the active players and resizes every active camera's viewport for split screen.
        /// Each camera gets a 1-based position among the active players. Blur offsets are then
        /// recomputed from that camera's render-target size.
        /// </summary>
        public static void resetPlayerCameras()
        {
            // Cleared before the viewports are reassigned, so the layout starts fresh each time.
            Camera.leftBottomTaken = false;
            int playersActive = 0;
            for (int player = 0; player < players.Length; player++)
            {
                if (players[player].active)
                {
                    playersActive++;
                    players[player].setUpPlayerLocators();
                }
            }

            // playerPosition counts only active players, starting at 1. With players 0 and 2 active,
            // they get positions 1 and 2 out of 2.
            int playerPosition = 1;

            for (int camera = 0; camera < cameraArray.Length; camera++)
            {
                if (players[camera].active)
                {
                    cameraArray[camera].setViewportSize(playersActive, playerPosition);

                    // Offsets are in texture coordinates, one texel apart. A 640-pixel-wide target
                    // gives dx = 1/640.
                    SetBlurEffectParameters(camera, 1.0f / cameraArray[camera].renderTarget.Width, 1.0f / cameraArray[camera].renderTarget.Height);

                    playerPosition++;
                }
            }
        }

        /// <summary>
        /// Cameras are sized before spawning, so setPosition places each camera using its final
        /// split-screen viewport.
        /// </summary>
        private void createCharacter()
        {
            int playersInGame = 0;

            resetPlayerCameras();

            for(int player = 0; player < players.Length; player++)
            {
                if (players[player].active)
                {
                    playersInGame++;
                    players[player].spawnPlayer();
                    cameraArray[player].setPosition(player);
                }
            }

            // Locators are set up again after every player has spawned, since the call inside
            // resetPlayerCameras ran before spawning.
            for(int player = 0; player < players.Length; player++)
            {
                if(players[player].active)
                {
                    players[player].setUpPlayerLocators();
                }               
            }

            // Only a brand-new world opens the help menu, and it puts each active player into the
            // inMenu state.
            if (titleScreen.newWorld)
            {
                for (int player = 0; player < players.Length; player++)
                {
                    if (players[player].active)
                    {
                        players[player].inventory.pauseMenu.openInitialHelp();
                        players[player].state = Player.SkeletonState.inMenu;
                    }
                }
            
            }

        }

        /// <summary>
        /// Shuffles the array in place by drawing the values one at a time, at random and without
        /// replacement, from a copy. It returns the same array. For example, with [1, 2, 3],
        /// drawing index 1 first writes 2, leaving [1, 3] to draw from. An empty array comes back
        /// unchanged.
        /// </summary>
        public static int[] randomiseIntArray(int[] numbers)
        {
            List<int> randomList = new List<int>();

            for (int n = 0; n < numbers.Length; n++)
            {
                randomList.Add(numbers[n]);
            }

            for (int n = 0; n < numbers.Length; n++)
            {
                int randomIndex = random.Next(0, randomList.Count());

                numbers[n] = randomList[randomIndex];

                randomList.RemoveAt(randomIndex);

            }
            return numbers;
        }

        /// <summary>
        /// Load content taking place in background thread.
        /// </summary>
        protected void loadTextures()
        {
            // Runs on the worker thread, pinned to hardware thread 3. Block, player and inventory
            // textures load before the objects that draw with them are built. The flag is cleared
            // last, so the title screen never starts with half-built state.
            Thread.CurrentThread.SetProcessorAffinity(new int[] { 3 });
            ActiveScreen.loadContent(Content);
            FrontBlock.loadTextures(Content);
            ItemBlock.loadTextures(Content);
            BackgroundBlock.loadTextures(Content);
            MechanicBlock.loadTextures(Content);
            background = new Background(Content);
            Particle.loadContent(Content);
            screenRects = new ScreenManager(Content);
            LocatingPointer.load(Content);
            Armour.loadTextures(Content);

            smallBox = Content.Load<Texture2D>("activeInventoryBox2");
            largeBox = Content.Load<Texture2D>("activeInventoryBackground2");

            Inventory.loadContent(Content);
            InventoryItem.loadTextures(Content);
            PauseMenu.load(Content);
            ActionGuide.loadTexture(Content);

            Player.loadTextures(Content);

            // All four players are created here, but only player 0 starts active.
            for (int i = 0; i < players.Length; i++)
            {
                players[i] = new Player(i);

                if (i == 0)
                {
                    players[i].active = true;
                }
            }

            yearCycle = new YearCycle(Content);
            GenericWeapon.loadTextures(Content);
            particleList = new ParticleList();

            // Uses the spriteBatch that LoadContent created before starting this thread.
            textParticles = new TextParticleEngine(font, spriteBatch);

            backgroundThreadOccupiedProcessor3 = false;
        }

        /// <summary>
        /// Returns a point on the unit circle whose angle is the elapsed seconds × speed, in
        /// radians. With speed 1, one full turn takes about 6.28 seconds.
        /// </summary>
        private static Vector2 MoveInCircle(GameTime gameTime, float speed)
        {
            double time = gameTime.TotalGameTime.TotalSeconds * speed;

            float x = (float)Math.Cos(time);
            float y = (float)Math.Sin(time);

            return new Vector2(x, y);
        }

        /// <summary>
        /// The caller must already have begun spriteBatch, because the weather and background are
        /// drawn into that open batch before it is ended. The rest goes to whatever target and
        /// viewport the caller has set.
        /// </summary>
        public static void drawCameraGamePlay(int player)
        {
            yearCycle.drawWeather(spriteBatch, screenRects, screenRects.cloudY[player]);
            screenRects.drawCosmeticBackground(spriteBatch, yearCycle, player);
            spriteBatch.End();

            // World layers are drawn with the camera transform, and Immediate mode draws them in
            // exactly the order called.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null,
                cameraArray[player].transform);

            screenRects.drawBackgroundAndItemLayer(spriteBatch, gameWorld, player);

            for (int playerDraw = 0; playerDraw < players.Length; playerDraw++)
            {
                // Only players whose bounds overlap this camera's visible area are drawn.
                if (players[playerDraw].active && players[playerDraw].boundingRect.Intersects(cameraArray[player].getCameraArea))
                {
                    players[playerDraw].draw(spriteBatch, font);
                }
            }

            screenRects.drawForeground(spriteBatch, gameWorld, player);

            if (players[player].mechanics)
            {
                screenRects.drawMechanic(spriteBatch, gameWorld, player);
            }

            particleList.draw(spriteBatch, player);

            screenRects.drawLighting(player);
            players[player].drawActivatedBlock();

            textParticles.draw(player);

            spriteBatch.End();
            // A plain batch without the camera transform draws the player locators in screen
            // space.
            spriteBatch.Begin();
            players[player].drawPlayerLocations(player);

            spriteBatch.End();
            // drawInventory is called with no batch open.
            players[player].inventory.drawInventory(spriteBatch);

        }

        /// <summary>
        /// Renders only the lighting layer into this player's render target, cleared to
        /// transparent. drawCameraGamePlayBlur later lays it over the scene through the blur.
        /// </summary>
        public void drawLighting(int player)
        {
            graphics.GraphicsDevice.SetRenderTarget(cameraArray[player].renderTarget);
            graphics.GraphicsDevice.Clear(Color.Transparent);

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null,
            cameraArray[player].transform);

            screenRects.drawLighting(player);

            spriteBatch.End();

        }

        public static void drawCameraGamePlayBlur(int player)
        {

            // Each player draws into its own split-screen viewport, so all later coordinates are
            // relative to that region.
            graphics.GraphicsDevice.Viewport = cameraArray[player].viewport;
          
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null);

            yearCycle.drawWeather(spriteBatch, screenRects, screenRects.cloudY[player]);
            screenRects.drawCosmeticBackground(spriteBatch, yearCycle, player);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null,
                cameraArray[player].transform);

            screenRects.drawBackgroundAndItemLayer(spriteBatch, gameWorld, player);
            // The rear foreground goes before the players and the front foreground after them,
            // which places the characters between the two layers.
            screenRects.drawRearForeground(spriteBatch, gameWorld, player);

            for (int playerDraw = 0; playerDraw < players.Length; playerDraw++)
            {
                if (players[playerDraw].active && players[playerDraw].boundingRect.Intersects(cameraArray[player].getCameraArea))
                {
                    players[playerDraw].draw(spriteBatch, font);
                }
            }

            screenRects.drawForeground(spriteBatch, gameWorld, player);

            if (players[player].mechanics)
            {
                screenRects.drawMechanic(spriteBatch, gameWorld, player);
            }

            particleList.draw(spriteBatch, player);

            spriteBatch.End();
            
            // The lighting target is drawn at the viewport origin through this player's Gaussian
            // blur. The activated block and text particles are drawn afterwards, so they stay
            // sharp.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, blurEffect[player]);

            spriteBatch.Draw(cameraArray[player].renderTarget, Vector2.Zero, Color.White);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null,
                cameraArray[player].transform);

            players[player].drawActivatedBlock();

            textParticles.draw(player);

            spriteBatch.End();

            spriteBatch.Begin();
            players[player].drawPlayerLocations(player);

            spriteBatch.End();
            players[player].inventory.drawInventory(spriteBatch);
        }

        /// <summary>
        /// Fills the blur's weights and offsets: one centre tap plus symmetric pairs of taps. For
        /// example, with 15 samples there are 7 pairs, at 1.5, 3.5 … 13.5 texels from the centre.
        /// </summary>
        static void SetBlurEffectParameters(int player, float dx, float dy)
        {
            // Look up the sample weight and offset effect parameters.
            EffectParameter weightsParameter, offsetsParameter;

            // These names must match the parameters in the GaussianBlur shader.
            weightsParameter = blurEffect[player].Parameters["SampleWeights"];
            offsetsParameter = blurEffect[player].Parameters["SampleOffsets"];

            // Look up how many samples our gaussian blur effect supports.
            int sampleCount = weightsParameter.Elements.Count;

            // Create temporary arrays for computing our filter settings.
            float[] sampleWeights = new float[sampleCount];
            Vector2[] sampleOffsets = new Vector2[sampleCount];

            // The first sample always has a zero offset.
            sampleWeights[0] = ComputeGaussian(0);
            sampleOffsets[0] = new Vector2(0);

            // Maintain a sum of all the weighting values.
            float totalWeights = sampleWeights[0];

            // Add pairs of additional sample taps, positioned
            // along a line in both directions from the center.
            for (int i = 0; i < sampleCount / 2; i++)
            {
                // Store weights for the positive and negative taps.
                float weight = ComputeGaussian(i + 1);

                // Pair i uses indices 2i+1 and 2i+2. With an even sampleCount, i * 2 + 2 would go
                // past the end of the array.
                sampleWeights[i * 2 + 1] = weight;
                sampleWeights[i * 2 + 2] = weight;

                totalWeights += weight * 2;

                // To get the maximum amount of blurring from a limited number of
                // pixel shader samples, we take advantage of the bilinear filtering
                // hardware inside the texture fetch unit. If we position our texture
                // coordinates exactly halfway between two texels, the filtering unit
                // will average them for us, giving two samples for the price of one.
                // This allows us to step in units of two texels per sample, rather
                // than just one at a time. The 1.5 offset kicks things off by
                // positioning us nicely in between two texels.
                float sampleOffset = i * 2 + 1.5f;

                // Both dx and dy are set, so the taps run diagonally across the image rather than
                // along one axis.
                Vector2 delta = new Vector2(dx, dy) * sampleOffset;

                // Store texture coordinate offsets for the positive and negative taps.
                sampleOffsets[i * 2 + 1] = delta;
                sampleOffsets[i * 2 + 2] = -delta;
            }

            // Normalize the list of sample weightings, so they will always sum to one.
            for (int i = 0; i < sampleWeights.Length; i++)
            {
                // Weights that sum to one keep a flat area at the same brightness after blurring.
                sampleWeights[i] /= totalWeights;
            }

            // Tell the effect about our new filter settings.
            weightsParameter.SetValue(sampleWeights);
            offsetsParameter.SetValue(sampleOffsets);
        }

        /// <summary>
        /// Gaussian with theta = 10 as the spread. n = 0 gives about 0.126, and n = 1 gives about
        /// 0.1255, so nearby taps weigh almost the same. The constant factor cancels out when the
        /// weights are normalized.
        /// </summary>
        static float ComputeGaussian(float n)
        {
            float theta = 10.0f;

            return (float)((1.0 / Math.Sqrt(2 * Math.PI * theta)) *
                           Math.Exp(-(n * n) / (2 * theta * theta)));
        }

        /// <summary>
        /// The caller must have a batch open and a render target set; the scene is drawn into that
        /// target. The device then switches to the back buffer, and this player's render target is
        /// stretched over the whole viewport through refractionEffect.
        /// </summary>
        public static void drawDistortedCameraGamePlay(int player)
        {
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null);

            yearCycle.drawWeather(spriteBatch, screenRects, screenRects.cloudY[player]);
            screenRects.drawCosmeticBackground(spriteBatch, yearCycle, player);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null,
           cameraArray[player].transform);

            screenRects.drawBackgroundAndItemLayer(spriteBatch, gameWorld, player);

            for (int playerDraw = 0; playerDraw < players.Length; playerDraw++)
            {
                if (players[playerDraw].active && players[playerDraw].boundingRect.Intersects(cameraArray[player].getCameraArea))
                {
                    players[playerDraw].draw(spriteBatch, font);
                }
            }

            screenRects.drawForeground(spriteBatch, gameWorld, player);

            if (players[player].mechanics)
            {
                screenRects.drawMechanic(spriteBatch, gameWorld, player);
            }

            particleList.draw(spriteBatch, player);

            screenRects.drawLighting(player);
            players[player].drawActivatedBlock();
            textParticles.draw(player);
            spriteBatch.End();

            graphics.GraphicsDevice.SetRenderTarget(null);

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, refractionEffect);
            spriteBatch.Draw(cameraArray[player].renderTarget, graphics.GraphicsDevice.Viewport.Bounds, Color.White);

            players[player].drawPlayerLocations(player);

            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null,
                cameraArray[player].spriteScale);

            spriteBatch.End();
            players[player].inventory.drawInventory(spriteBatch);
        }

        /// <summary>
        /// Places the save icon with its lower-right corner at 90% across and 80% down the screen.
        /// On 1280×720 that corner sits at 1152, 576.
        /// </summary>
        void loadDisc(ContentManager Content)
        {
            disc = Content.Load<Texture2D>("saveIcon");

            discVect = new Vector2(graphics.GraphicsDevice.Viewport.Width * 0.9f - disc.Width, graphics.GraphicsDevice.Viewport.Height * 0.8f - disc.Height);
        }
        /// <summary>
        /// Static and only sets a flag, so it can be called from the world-loading worker thread;
        /// the fade itself runs in Update.
        /// </summary>
        static public void displayDisc()
        {
            fadeIn = true;
        }
        /// <summary>
        /// Moves one step per frame. R, G, B and A rise together, so reaching 125 takes 125 frames,
        /// about 2 seconds at 60 frames per second, and fading out takes as long. The limit checks
        /// keep the byte values from wrapping.
        /// </summary>
        void updateDisc()
        {
            if(fadeIn)
            {
                if(discColor.A < maxDiscColor)
                {
                    // Keeping R, G and B equal to A gives a premultiplied white tint, so under
                    // AlphaBlend the icon shows unchanged at partial opacity.
                    discColor.R += 1;
                    discColor.G += 1;
                    discColor.B += 1;
                    discColor.A += 1;
                }
                else
                {
                    // The icon stays at full strength until storage access ends, then fades out.
                    if (!accessingStorage)
                    {
                        fadeIn = false;
                    }
                }
            }
            else
            {
                if(discColor.A > 0)
                {
                    discColor.R -= 1;
                    discColor.G -= 1;
                    discColor.B -= 1;
                    discColor.A -= 1;
                }
            }
        }

        /// <summary>
        /// Nothing is drawn while the icon is fully transparent, which skips a batch on most
        /// frames.
        /// </summary>
        void drawDisc(SpriteBatch spriteBatch)
        {
            if(discColor.A > 0)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(disc, discVect, discColor);
                spriteBatch.End();
            }
        }

        /// <summary>
        /// Opens the purchase prompt only when no Guide screen is showing and no earlier prompt is
        /// pending. Button 0 is "BUY NOW". A Guide exception leaves waitingResult false, so the
        /// game carries on.
        /// </summary>
        public static void setUpPush()
        {
            if (!Guide.IsVisible && !waitingResult)
            {
                try
                {
                    result = Guide.BeginShowMessageBox("UNLOCK FULL GAME?",
                                                   "Purchase the full game now to load saved worlds and let your creativity run wild.",
                                                   new string[] { "BUY NOW", "CANCEL" }, 0, MessageBoxIcon.Alert, null, null);
                    waitingResult = true;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// EndShowMessageBox returns the chosen button, or null if the box was dismissed. Choosing
        /// 0 keeps waitingResult set and moves on to waitToShowMarketPlace. Any other result
        /// resumes the game.
        /// </summary>
        private void waitingForResult()
        {
            if (result.IsCompleted)
            {
                int? returnValue = Guide.EndShowMessageBox(result);
                switch (returnValue)
                {
                    case 0:
                        showMarketPlace = true;
                        break;

                    default:
                        waitingResult = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Waits until the message box has closed, because the Guide shows one screen at a time.
        /// The first controlling player's pad index chooses the profile. The marketplace opens only
        /// for a signed-in gamer allowed to buy content; otherwise a sign-in notice is shown.
        /// </summary>
        private void waitToShowMarketPlace()
        {
            if (!Guide.IsVisible)
            {
                // Both flags are cleared before opening anything, so the game resumes on the next
                // frame whatever the outcome.
                waitingResult = false;
                showMarketPlace = false;
                SignedInGamer gamer = Gamer.SignedInGamers[controllingPlayers.returnControllingPlayer[0]];
                if (gamer != null && gamer.Privileges.AllowPurchaseContent)
                {
                    try
                    {
                        Guide.ShowMarketplace(controllingPlayers.returnControllingPlayer[0]);
                    }
                    catch (Exception exc)
                    {
                        exc.Message.ToString();
                    }
                }
                else
                {
                    try
                    {
                        Guide.BeginShowMessageBox("XBOX LIVE PROFILE REQUIRED",
                                              "You need to sign in with an appropriate Xbox Live profile in order to purchase.",
                                              new string[] { "OK" }, 0, MessageBoxIcon.Alert, null, null);
                    }
                    catch (Exception exc)
                    {
                        exc.Message.ToString();
                    }
                }
            }
        }
    }
}
