/*
 * Models one local player in a block world where each player has their own camera. Each frame,
 * updatePlayer runs a state machine on the state field: it reads the controller, moves the body
 * through HandleCollisionsWorld, picks nearby interactive items, places blocks or swings weapons
 * in useItem, animates the limbs, and tracks oxygen, death and teleporting. Positions are world
 * pixels, turned into a four-part cell address (screen row i, screen column j, block row k, block
 * column l) whenever the world grid is read or written. The body is a set of rectangles and pivot
 * vectors rebuilt from position by updatePosition or updateArmourRects, adjusted by the animation
 * methods, then painted in layers by drawNormal or drawAlt. Steps share fields within a frame, so
 * the call order in updatePlayer matters, and loadTextures must run before any Player is built.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace New_World_Creation
{
    /// <summary>
    /// The player character.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Named value for the pause state. updatePlayer and draw still compare state against bare
        /// numbers, where 3 is this same pause state, so the two must stay in step.
        /// </summary>
        public static class State { public const int paused = 3; }
        public static class SkeletonState { public const int inMenu = 3; }

        #region Player variables
        //Player animation variables
        //========================================================================
        //General animation variables
        protected SpriteEffects flip = 0;
        protected Color color = Color.White;
        /// <summary>
        /// Torso pose, chosen each frame by playerInputAnimationSelection. It is kept apart from
        /// legAnimationType so the arms can act or stay in a pose while the legs walk, stand or
        /// jump.
        /// </summary>
        public AnimationType animationType = AnimationType.stationary;

        /// <summary>
        /// Other players' locator code reads this through Game1.players, so only active players get
        /// a pointer updated or drawn.
        /// </summary>
        public bool active;

        /// <summary>
        /// Starting value for torsoCount only; leg frames are timed by getAnimationSpeed instead.
        /// </summary>
        protected const float torsoAnimationSpeed = 60;

        //Standard sounds
        protected SoundEffectInstance jumpSound;
        protected SoundEffectInstance hitSound;
        protected SoundEffectInstance placingItemSound;
        protected SoundEffectInstance talkSound;
        protected SoundEffectInstance movementSound;
        protected SoundEffectInstance liquidSound;

        //Physics variables
        //========================================================================
        public int state; //0 dead, 1 normal, 2 inventory, 3 pause, 4 alt sprite, 5 transportation

        //Main movement variables
        public Vector2 position;
        /// <summary>
        /// Horizontal input speed with a reversed sign: a negative X means moving right, because
        /// updatePosition subtracts X from position. Y only records gravity minus jumpPower while
        /// airborne and does not move the body.
        /// </summary>
        public Vector2 movementVect;
        /// <summary>
        /// Cleared at the start of every collision pass and set again by any floor, platform or
        /// slope contact found in that pass. Jumping and applyGravity both read it.
        /// </summary>
        public bool isOnFloor = false;
        public bool isInWater = false;
        /// <summary>
        /// Last frame's isInWater, kept so the splash particles and liquid sound fire only on the
        /// first frame the body overlaps water.
        /// </summary>
        public bool wasInWater = false;
        /// <summary>
        /// While true, updatePosition pushes the player knockBackStrength pixels every frame, in
        /// the direction chosen by knockBackLeft. spawnPlayer clears it.
        /// </summary>
        public bool knockBack = false;
        protected bool knockBackLeft = false;
        protected int knockBackStrength = 4;
        /// <summary>
        /// Request to drop through a platform. updatePlayer sets it from the left stick, and the
        /// end of the next HandleCollisionsWorld always clears it, whether or not a platform was
        /// under the player.
        /// </summary>
        public bool jumpDown = false;


        //Main collision variables
        //========================================================================
        public const int arraySize = 9; //5x5 screen array region
        /// <summary>
        /// Together with j, k and l this is the cell address of the top of the body.
        /// HandleCollisionsWorld writes all four, and updateWorldItemSelect later rewrites i and k
        /// from head height, so any reader sees whichever of the two ran last.
        /// </summary>
        public int iScreenCoordinate; //Active screen collision variables, used by player in collision and level handler for updatescreen
        public int jScreenCoordinate;
        public int kBlockCoordinate; 
        public int lBlockCoordinate;

        //Rectangles for collision, and for the level handler to know when to update the screen
        public Rectangle boundingRect; //Body of player - general collision
        /// <summary>
        /// One pixel tall and lying just below boundingRect, so it touches the block the body
        /// stands on without overlapping the body itself.
        /// </summary>
        public Rectangle floorRect; //Floor of player - floor collision 
        /// <summary>
        /// Only true for platforms that the floor strip touches but the body does not; jumpDown
        /// needs it to let the player drop through.
        /// </summary>
        public bool floorRectIntersectPlatform = false; //Secondary floor collision to glue player to platforms
        /// <summary>
        /// Bottom of the body at the end of the previous collision pass. A block only counts as
        /// landed on if this is at or above the block's top, which stops platforms from catching a
        /// player who is rising through them.
        /// </summary>
        protected float previousBottom;
        /// <summary>
        /// The next updatePosition applies it first, then the collision scan zeroes and rebuilds
        /// it, so each correction takes effect one frame after it is found.
        /// </summary>
        public Vector2 actualCollisionDistance = Vector2.Zero; //The eventual amount the player needs to move after all collisions, no slop
        protected int blocksRight; //Number of blocks the player will need to check to their right in collision check
        protected int blocksDown; //Number of blocks the player will need to check downwards in collision check

        /// <summary>
        /// Counts frames spent falling at maxGravity; applyGravity resets it to 0 on landing or in
        /// water.
        /// </summary>
        protected int fallDamage = 0;
        public int fallCount = 0;

        /// <summary>
        /// spawnPlayer copies this into jumpPower on every respawn.
        /// </summary>
        public int uniqueJumpStrength = 5; //Character's unique personal gravity assigned on body choice  
        /// <summary>
        /// Subtracted from gravity to form movementVect.Y while airborne; the jump impulse itself
        /// comes from jumpStrength.
        /// </summary>
        public int jumpPower = 5; //Actual jump strength through momentum of the player

        //Walking speeds
        protected float baseWalkingSpeed = 5;
        /// <summary>
        /// Replaces baseWalkingSpeed at the top of each normal-state update while isInWater is set,
        /// halving movement from 5 to 2.5 pixels a frame.
        /// </summary>
        protected float waterBaseWalkingSpeed = 2.5f;
        protected float baseRunningSpeed = 10;
        /// <summary>
        /// Recomputed every normal-state frame from the water flag and zeroed when the stick is
        /// neutral; updatePerks also resets it to the base value.
        /// </summary>
        public float walkingSpeed = 5;
        private bool running = false;

        //Health and Oxygen variables
        //========================================================================
        protected int maxHealth;
        public int health;

        public int maxO2 = 50; // length of time player can spend underwater
        public int currentO2 = 50;
        public float waterConst = 1000; //Length player can be underwater without losing O2
        protected float waterTime = 1000; //time player has been underwater
        /// <summary>
        /// Milliseconds between oxygen steps underwater. updatePerks resets it to waterConst
        /// (1000), so without breathing gear the player loses one point a second and a full 100
        /// points lasts about 100 seconds.
        /// </summary>
        public float playerWaterConst = 200;
        /// <summary>
        /// Read only in playerUnderWater. When true the underwater countdown and bubbles still run,
        /// but currentO2 is not reduced. updatePerks sets it back to false.
        /// </summary>
        public bool canBreathUnderWater = true; //Must wear scuba
        public bool dontTakefallDamage = true; //Boot upgrade

        public bool noKnockBack = false; //Heavy armor, boss minions
        protected bool opensDoors = false;

        /// <summary>
        /// Sum of the four worn armour pieces' defence values, recomputed in updateDefence each
        /// time the body rectangles are rebuilt.
        /// </summary>
        protected int defence = 0; //Updated on armour selection change

        //Lighting and particles
        protected byte lightRadius = 0;
        protected Color lightColor = Color.Black;
        protected bool dropsParticles = false;
        protected int particleType = 0;

        //Cool downs and action flags
        protected int deflectCoolDownTime = 2500;
        protected int regularCoolDownTime = 500;
        public bool useChain = false;
        /// <summary>
        /// Latched true after a trigger press that did not place a block, so holding the trigger
        /// does not repeat the action. useItem clears it only once both triggers are released and
        /// no arm swing is running.
        /// </summary>
        public bool disableAction = false;


        //Graphical variables
        //========================================================================
        //Head rectangles and graphics, head rotation and facing direction
        public Rectangle headRect;
        /// <summary>
        /// Rotation origin for drawing the head: centred horizontally and headSourceCentreMod below
        /// the texture centre, so the head turns about a point near the neck rather than its
        /// middle.
        /// </summary>
        public Vector2 headOriginVect;
        public float headRotation;
        /// <summary>
        /// Facing used for the head, torso and arms, driven by aim in rotateHead. The separate flip
        /// field holds the facing of the legs and pelvis, driven by the left stick, so a player can
        /// walk one way while looking the other.
        /// </summary>
        public SpriteEffects headFlip = 0;
        /// <summary>
        /// Head armour has its own rectangle and origin because its texture can differ in size from
        /// the bare head; updateArmourRects and updatePosition centre it on headRect.
        /// </summary>
        private Rectangle headArmourRect;
        private Vector2 headArmourSource;
        /// <summary>
        /// Three eighths of the head texture height, computed with integer division, e.g. (64 / 8)
        /// * 3 = 24 for a 64-pixel head.
        /// </summary>
        private int headSourceCentreMod;

        //Torso rectangles and graphics
        public Rectangle torsoRect;
        protected float torsoRotation = 0;
        protected float torsoCount = torsoAnimationSpeed;

        //Arms rectangles and graphics, weapons and held items
        public Vector2 armVect;
        /// <summary>
        /// Pivot of the arm drawn behind the body; it trades sides with armVect whenever headFlip
        /// changes.
        /// </summary>
        public Vector2 rearArmVect;
        public int armRotationPointDistance;
        protected Vector2 relativeArmVect = Vector2.Zero; //Stores the relative arm vector of arm wielding item, for use in drawing vector 2 positions prior to rotation
        /// <summary>
        /// Radians. The torso animation writes it every frame. During a non-weapon action, useItem
        /// seeds it at ±3 and updateTorsoAnimation then steps it by 0.25 a frame until the swing
        /// ends.
        /// </summary>
        public float armRotation;
        public float rearArmRotation;

        //Colors
        public Color skinColor;

        //Leg graphics - rectangles and rotations
        public Vector2 bootVect;
        public Vector2 rearBootVect;
        /// <summary>
        /// Vertical middle of the viewport. Only the constructor uses it, to lay out the body
        /// before the first updatePosition moves it into the world.
        /// </summary>
        private float baseYCoordinate;
        /// <summary>
        /// Milliseconds left before the next leg frame; refilled from getAnimationSpeed when it
        /// drops below zero.
        /// </summary>
        public float legCount;
        public float legRotation;
        public float rearLegRotation;

        //Graphical animation variables
        public int torsoFrame;
        public int legFrame;
        protected AnimationType legAnimationType = AnimationType.stationary;

        //Body parts
        private GenericArmour baseHead = new GenericArmour();
        private GenericArmour baseTorso = new GenericArmour();
        /// <summary>
        /// Fallback reference for the torso slot when it holds 0.
        /// </summary>
        private int baseTorsoRef = ID.baseTorso;
        private GenericArmour legArmour = new GenericArmour();
        /// <summary>
        /// Fallback for both the pelvis slot and the boot slot in selectPelvisArmour and
        /// selectBootArmour.
        /// </summary>
        private int baseLegRef = ID.basePelvis;
        private GenericArmour basePelvis = new GenericArmour();
        private GenericArmour baseBoots = new GenericArmour();

        /// <summary>
        /// Worn pieces chosen from inventory slots. Armour is only drawn when its reference differs
        /// from the bare head's, or is above the bare torso, pelvis or boots reference.
        /// </summary>
        private GenericArmour headArmour = new GenericArmour();
        public GenericArmour torsoArmour = new GenericArmour();
        // legArmour is also used for player's selected pelvis armour
        private GenericArmour bootArmour = new GenericArmour();
        private bool drawBoots = false;

        //Distance from transport particle position to block position
        public Vector2 playerDistance;

        //Collision variable is private
        private bool wallContactLeft = false;
        private bool wallContactRight = false;
        /// <summary>
        /// Set by a slope contact this frame. It clears the wall flag on the same side, so a slope
        /// block is not treated as a wall.
        /// </summary>
        private bool slopeLeft = false;
        private bool slopeRight = false;
        private Rectangle wallRect = new Rectangle();
        /// <summary>
        /// Pixels that wallRect extends past each side of boundingRect, so walls are felt before
        /// the body overlaps them.
        /// </summary>
        private int wallRectGap = 5;

        //Item selection variables
        //========================================================================
        //Item box ref
        protected int activeItem = 0;
        //Item graphic
        protected InventoryItem placingItemLeft = new InventoryItem();
        /// <summary>
        /// Items drawn in each hand when that hand holds no weapon. Their draw positions come from
        /// the arm pivots and rotations.
        /// </summary>
        protected InventoryItem placingItemRight = new InventoryItem();
        protected Vector2 placingItemLeftVect = new Vector2();
        protected Vector2 placingItemRightVect = new Vector2();

        //Action Guide and block interaction
        protected ActionGuide actionGuide;
        /// <summary>
        /// Scratch block, reallocated for each item-layer cell during collision and placement
        /// checks; nothing relies on its value between uses.
        /// </summary>
        public ItemBlock itemCollisionBlock = new ItemBlock();
        /// <summary>
        /// Also scratch during item selection and placement. During transport it holds the
        /// destination transporter, and nothing else rewrites it while state is 5, since neither
        /// selection nor item use runs in that state.
        /// </summary>
        public ItemBlock itemPlacementBlock = new ItemBlock();
        /// <summary>
        /// Refers to the selected block object held by a loaded screen, which is shared, not
        /// copied. It is set to null at the start of each selection pass. It stays set through the
        /// sitting and transport states, which read it for the seat or transporter rectangle.
        /// </summary>
        private ItemBlock itemInteractionBlock = new ItemBlock();
        /// <summary>
        /// Selection searches three columns ahead of the player and three rows up from the chosen
        /// start row.
        /// </summary>
        private int itemInteractionReachX = 3;
        private int itemInteractionReachY = 3;
        public bool mechanics = false;

        //Inventory and inventory items
        public Inventory inventory;
        /// <summary>
        /// Weapon object for each hand. A reference of 0 means the hand holds no weapon, and its
        /// carried item is placed and drawn instead.
        /// </summary>
        protected GenericWeapon activeWeaponLeft;
        protected GenericWeapon activeWeaponRight;

        //Tool Guide and stuff
        public Rectangle activeRect;

        //Eyes
        private static Texture2D eyes;
        private static int eyesFrameWidth;
        private Rectangle eyesSource;
        private int eyeAnimation = 0;
        private float eyeCount = 0;

        //Item interaction variables
        public int itemI = 0;
        public int itemJ = 0;
        public int itemK = 0;
        public int itemL = 0;

        //Physics and collisions
        //========================================================================
        private float gravity = 0; //Amount of downwards movement, changed through grav or jumping
        private int jumpStrength = 10; //Jump applied upwards on jump
        private int waterJumpStrength = 10;

        /// <summary>
        /// Once this cap is reached, every further falling frame counts toward fallDamage.
        /// </summary>
        private float maxGravity = 20; //Max downward movement
        /// <summary>
        /// Cap in water, so sinking is never faster than 2 pixels a frame.
        /// </summary>
        private float maxWaterGravity = 2;

        //Grid snapping and inventory placement
        private InventoryItem tempItem = new InventoryItem();

        //Player animations make a sound, so need pitch up and down
        private bool movementPitchUP = false;

        //Limits on placing walls with the ability to make blocks rotation
        private bool placingBlock = false;

        //Arm rotation limiter in nonWeaponAction
        protected int hypotenuse = 0;
        //Player states
        private int deathState = 0;

        public bool weaponEquipped;
        public bool usingLeftWeapon;
        /// <summary>
        /// True during the one-shot arm swing played when a trigger is pressed with no weapon
        /// active; updateTorsoAnimation clears it when the swing ends.
        /// </summary>
        private bool nonWeaponAction = false;
        /// <summary>
        /// Records which trigger started the swing, so the right arm and carried item are animated.
        /// </summary>
        private bool nonWeaponActionLeftHand = false;
        /// <summary>
        /// Only one trigger is active at a time. Whichever was pressed first blocks the other in
        /// getActiveItem until both drop below half pressure.
        /// </summary>
        public bool leftTriggerActive = false;
        public bool rightTriggerActive = false;

        //Player index based upon order in current game.players array
        public int multiplayerindex = 0;

        //Active screens and the targeted block
        public ActiveScreenLog[] activeScreenLog = new ActiveScreenLog[arraySize];
        /// <summary>
        /// Targeted cell, stored as screen row, screen column, block row and block column in
        /// entries 0 to 3; useItem and addBlockArray read it for placement.
        /// </summary>
        public int[] activeBlockRef = new int[5];

        //Used for locating other players - offscreen player light placeholders
        public LocatingPointer[] playerLocations = new LocatingPointer[4];

        //Configure which outfit is loaded
        public int outfit = 0;

        //Right stick help arrow
        private static Texture2D rightStickHelp;
        private Vector2 rightStickHelpVect;
        private bool drawHelp;
        /// <summary>
        /// Bob offset in pixels, stepping between -3 and 3.
        /// </summary>
        private float interactionYMod;
        private bool floatUp;
        private float interactionFloatTimer;
        private float maxYMod = 3;

        //Transport variables
        private int transportState;
        /// <summary>
        /// Counts down in whole milliseconds per phase, usually from 1000.
        /// </summary>
        private float transportTimer;
        /// <summary>
        /// Toggled during the flicker phases; draw only paints the player in phases 1 and 3 while
        /// it is true.
        /// </summary>
        private bool drawTransport;
        /// <summary>
        /// True while any current in the pool is still travelling.
        /// </summary>
        private bool transportCurrent;
        /// <summary>
        /// Fixed pool of 20; newCurrent takes the first inactive entry.
        /// </summary>
        private TransportCurrent[] transportCurrents = new TransportCurrent[20];
        protected static Random randomColorSelection = new Random();
        #endregion
        #region Properties and getters
        public int getMaxHealth
        {
            get { return maxHealth; }
            set { maxHealth = value; }
        }

        public ActionGuide getActionGuide
        {
            get { return actionGuide; }
        }

        public GenericWeapon getLeftWeapon
        {
            get { return activeWeaponLeft; }
        }

        public GenericWeapon getRightWeapon
        {
            get { return activeWeaponRight; }
        }

        public SpriteEffects getHeadFlip
        {
            get { return headFlip; }
        }
        #endregion
        #region Methods - Inventory, other
        /// <summary>
        /// Rebuilds the object the left hand carries from a reference, with a count of 1. This
        /// object is only positioned and drawn; it is not the inventory's own count.
        /// </summary>
        public void changeLeftItem(int reference)
        {
            placingItemLeft.reallocateInventoryItem(reference, 1);
        }

        public void changeRightItem(int reference)
        {
            placingItemRight.reallocateInventoryItem(reference, 1);
        }

        

        /// <summary>
        /// Value type, so resetActiveScreenLog writes its fields in place through the array index.
        /// </summary>
        public struct ActiveScreenLog
        {
            public int i;
            public int j;
            public bool active;
        };

        /// <summary>
        /// Marks every slot empty with i and j of -1, which cannot match a screen index because
        /// screen rows and columns are never negative.
        /// </summary>
        public void resetActiveScreenLog()
        {
            for (int n = 0; n < activeScreenLog.Length; n++)
            {
                activeScreenLog[n].i = -1;
                activeScreenLog[n].j = -1;
                activeScreenLog[n].active = false;
            }
        }

        /// <summary>
        /// Matches each pointer slot to the outfit of an active player. It indexes Game1.players
        /// once per pointer slot, so Game1.players must hold at least four entries.
        /// </summary>
        public void setUpPlayerLocators()
        {
            for (int n = 0; n < playerLocations.Length; n++)
            {
                if (Game1.players[n].active)
                    playerLocations[n].reallocateLocatingPointer(Game1.players[n].outfit);
            }
        }

        /// <summary>
        /// Runs on every update whatever the state. It indexes playerLocations once per player, so
        /// there can be at most four players. This player's own slot is updated too but
        /// drawPlayerLocations never draws it.
        /// </summary>
        public void updatePlayerLocations()
        {
            for (int n = 0; n < Game1.players.Length; n++)
            {
                if (Game1.players[n].active)
                    playerLocations[n].update(position, Game1.players[n].position, multiplayerindex);
            }
        }

        /// <summary>
        /// Draws a pointer for each other active player whose body lies outside this player's
        /// camera area. playersIndex picks both the camera and the slot to skip.
        /// </summary>
        public void drawPlayerLocations(int playersIndex)
        {
            for (int n = 0; n < Game1.players.Length; n++)
            {
                if (n != playersIndex && Game1.players[n].active && !Game1.players[n].boundingRect.Intersects(Game1.cameraArray[playersIndex].getCameraArea))
                    playerLocations[n].draw(Game1.spriteBatch);
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Needs loadTextures to have run, because the eye source rectangle reads the shared eye
        /// texture. The body is first laid out around the viewport centre; these positions only fix
        /// sizes and offsets until updatePosition places the player in the world. Armour is loaded
        /// into the inventory before updateDefence, so the first defence sum includes it.
        /// </summary>
        public Player(int index)
        {
            multiplayerindex = index;
            //Eyes
            eyesSource = new Rectangle(0, 0, eyesFrameWidth, eyes.Height);
            
            activeRect = new Rectangle(0, 0, Game1.blockX, Game1.blockY);
            
            for (int n = 0; n < activeBlockRef.Length; n++)
            {
                activeBlockRef[n] = 0;
            }

            //Inventory creation, initialising and adding player armour
            inventory = new Inventory(index);

            //Body part initialisation
            baseHead.reallocateArmour(ID.baseHeadMan);
            baseTorso.reallocateArmour(baseTorsoRef);
            basePelvis.reallocateArmour(baseLegRef);
            baseBoots.reallocateArmour(ID.baseBoots);
            // Must follow the four base-part reallocations, since the armour and rectangle code
            // below reads those textures.
            inventory.initialisePlayerArmour(this);
            updateDefence();
            
            baseYCoordinate = (Game1.graphics.GraphicsDevice.Viewport.Height / 2);

            //Head rectangle and graphics variables
            torsoRect = new Rectangle(Game1.graphics.GraphicsDevice.Viewport.Width / 2 - torsoArmour.frameWidth / 2, (int)baseYCoordinate, torsoArmour.frameWidth, torsoArmour.texture.Height);
            armVect = new Vector2(torsoRect.Center.X, torsoRect.Y);
            armRotationPointDistance = (int)Math.Abs(torsoRect.Y - armVect.Y);
            // Centres the head on the torso and raises it so its middle sits an eighth of its
            // height above the torso top. For a 64-pixel head, Y = torso top - 32 - 8.
            headRect = new Rectangle(torsoRect.Center.X - baseHead.texture.Width / 2, torsoRect.Y - baseHead.texture.Height / 2 - (baseHead.texture.Height / 8), baseHead.texture.Width, baseHead.texture.Height);
            headSourceCentreMod = (baseHead.texture.Height / 8) * 3;
            headOriginVect = new Vector2(baseHead.texture.Width / 2, (baseHead.texture.Height / 2) + headSourceCentreMod);
            headArmourSource = new Vector2(baseHead.texture.Width / 2, (baseHead.texture.Height / 2) + headSourceCentreMod);

            //Collision rectangles
            boundingRect = new Rectangle(torsoRect.X + (torsoRect.Width / 4), headRect.Y, torsoRect.Width / 2, torsoRect.Bottom - headRect.Y);
            // Here the floor strip is half the body width and centred; updatePosition later widens
            // it to the full body width.
            floorRect = new Rectangle(boundingRect.X + (boundingRect.Width / 4), boundingRect.Y + boundingRect.Height, boundingRect.Width / 2, 1);
            // The body widened by wallRectGap on each side, e.g. a 20-pixel body gives a 30-pixel
            // wall strip.
            wallRect = new Rectangle(boundingRect.X - wallRectGap, boundingRect.Y, boundingRect.Width + (wallRectGap * 2), boundingRect.Height);

            actionGuide = new ActionGuide(boundingRect, index);

            //Item and weapon creation
            activeWeaponLeft = new GenericWeapon(true);
            activeWeaponRight = new GenericWeapon(false);

            // A new Player starts at 100 health; createPlayer later sets the maximum to 50 before
            // refilling.
            maxHealth = 100;
            health = maxHealth;
            maxO2 = 100;
            currentO2 = maxO2;

            //Sounds
            movementSound = GameSoundEffects.playerMovement;
            // Footstep and jump share one sound instance, and createPlayer assigns them the same
            // way for every outfit.
            jumpSound = GameSoundEffects.playerMovement;
            hitSound = GameSoundEffects.hit;
            talkSound = GameSoundEffects.talk;
            liquidSound = GameSoundEffects.playerLiquid;

            for (int n = 0; n < playerLocations.Length; n++)
            {
                playerLocations[n] = new LocatingPointer();
            }

            // Pools are filled once here, so later code can reuse entries without creating or
            // null-checking them.
            for (int n = 0; n < transportCurrents.Length; n++)
            {
                transportCurrents[n] = new TransportCurrent(multiplayerindex);
            }
        }

        /// <summary>
        /// Must run before the first constructor call. The eye sheet is split into ten equal
        /// frames, so a 400-pixel-wide texture gives 40-pixel frames.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            eyes = Content.Load<Texture2D>("eyes");
            eyesFrameWidth = eyes.Width / 10;
            rightStickHelp = Content.Load<Texture2D>("rightStickArrow");
        }
        #endregion
        #region Update Methods - overall and sections
        /// <summary>
        /// Runs once per frame per player. Each state decides which of input, physics, selection,
        /// item use, animation and oxygen run. States 2 and 3 keep physics and animation going, so
        /// the player still falls and lands while a menu is open.
        /// </summary>
        public void updatePlayer(ScreenManager screenRects, GameTime gameTime, World world)
        {
            switch (state)
            {
                case 0:
                    playerDies(gameTime);
                    break;

                //Normal runtime/movement state
                case 1:
                    // Pressing Start, the system guide overlay being shown, or a lost controller
                    // all move the player to the pause state.
                    if(Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || !Game1.controllingPlayers.current[multiplayerindex].IsConnected)
                    {
                        GameSoundEffects.select.Play();
                        inventory.pauseMenu.reset();
                        state = 3;
                    }
                    //Check controls for inventory
                    if (inventory.updateInventoryNavigation() == true)
                    {
                        // Opening the inventory stops horizontal movement at once, so the player
                        // does not keep sliding under the menu.
                        state = 2;
                        movementVect.X = 0;
                    }
                    else
                    {
                        // Speed for this frame only; it is zeroed below when the stick is neutral
                        // and rebuilt here next frame.
                        walkingSpeed = isInWater == true ? waterBaseWalkingSpeed : baseWalkingSpeed;

                        
                        
                        if (Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickRight))
                        {
                            // Negative means right because updatePosition subtracts
                            // movementVect.X; a value of -5 here moves the player 5 pixels right.
                            movementVect.X = -walkingSpeed;
                        }
                        else if (Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickLeft))
                        {
                            movementVect.X = walkingSpeed;
                        }
                        else
                        {
                            movementVect.X = 0;
                            running = false;
                            walkingSpeed = 0;
                        }

                        //Run to end on jump check
                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.A))
                        {
                            // A jump needs ground contact, but in water A works at any time, so
                            // repeated presses act as swim strokes.
                            if (isOnFloor == true || isInWater == true)
                            {
                                //Set jump specifically
                                if (isInWater == false)
                                {
                                    // Negative gravity moves the body up. With jumpStrength 10 and
                                    // 0.5 added per frame, the rise lasts 20 frames.
                                    gravity = -jumpStrength;
                                    changeEyeAnimation(4, 2000);
                                    jumpSound.Play();
                                }
                                else
                                {
                                    // A swim stroke sets the same upward speed but plays no sound
                                    // and changes no eye frame; applyGravity then caps sinking at
                                    // maxWaterGravity.
                                    gravity = -waterJumpStrength;
                                }
                            }
                        }
                        else
                        {
                            if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                            {
                            }
                            else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Y))
                            {
                                //Popup a lcd screen and orientate the player
                                if (inventory.getActiveSlotLeft != 0)
                                {
                                    // The info view only opens when the left active slot holds an
                                    // item.
                                    GameSoundEffects.select.Play();
                                    inventory.openInfo();
                                    state = 6;
                                }
                            }
                        }

                        //Fall through platforms checks. Needs to be out here because its independent of anything that can prevent the state being in normal update during jump press check
                        if (isOnFloor == true && Game1.controllingPlayers.current[multiplayerindex].ThumbSticks.Left.Y < -0.5)
                        {
                            // Holding the stick more than half down while grounded asks to drop.
                            // The collision pass only acts on it when the floor underfoot is a
                            // platform.
                            jumpDown = true;
                        }

                        //Handle Collisions with the game world
                        HandleCollisionsWorld(screenRects, world, Game1.particleList);

                        //Draw correct animation frames
                        updateWorldItemSelect(gameTime);
                        // Order matters here. Collision has already refreshed position, floor and
                        // water flags and the block coordinates that selection uses. Animation
                        // then sets the arm rotations that item use and held-item placement read.
                        PlayerAnimation(gameTime);
                        useItem(screenRects, world, Game1.particleList);
                        updateWeaponsAndHeldItems(gameTime);
                        // The action guide follows the body rectangle that collision just rebuilt.
                        actionGuide.update(boundingRect, gameTime);

                        // Oxygen is only tracked in the normal state; the inventory, pause and
                        // other states leave it where it was.
                        playerUnderWater(gameTime, screenRects, world);
                        if (drawHelp)
                            updateRightStickHelp(gameTime);
                    }
                    break;

                // Inventory state. updateInventoryNavigation returning false means the inventory
                // closed, which returns the player to normal play.
                case 2:
                    //Inventory menu state
                    //Player cannot move
                    if(Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || !Game1.controllingPlayers.current[multiplayerindex].IsConnected)
                    {
                        inventory.pauseMenu.reset();
                        state = 3;
                    }

                    if(!inventory.updateInventoryNavigation())
                    {
                        state = 1;
                    }
                    else
                    {
                        HandleCollisionsWorld(screenRects, world, Game1.particleList);
                        PlayerAnimation(gameTime);
                        updateWeaponsAndHeldItems(gameTime);
                    }
                    break;

                // Pause state. When the menu reports it is done, play returns to the inventory if
                // it was open, otherwise to normal play.
                case 3:
                    if (inventory.pauseMenu.update())
                    {
                        state = inventory.getInventoryActive ? 2 : 1;
                    }
                    HandleCollisionsWorld(screenRects, world, Game1.particleList);
                    PlayerAnimation(gameTime);
                    updateWeaponsAndHeldItems(gameTime);
                    break;

                // Sitting state. No physics runs, so the player stays where updateSitting puts
                // them; A or B stands them up.
                case 4:
                    //Sitting state
                    if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || !Game1.controllingPlayers.current[multiplayerindex].IsConnected)
                    {
                        inventory.pauseMenu.reset();
                        state = 3;
                    }
                    else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.A) || Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                    {
                        //Jump up player animations. Animations should really be a method, but I'm lazy
                        state = inventory.getInventoryActive ? 2 : 1;
                    }
                    else
                    { 
                        updateEyeAnimation(gameTime);
                        updateSitting();
                    }
                    break;

                // Transport state; all movement comes from updateTransport.
                case 5:
                    //Transporting states - movement is slipped.
                    updateTransport(gameTime);
                    break;
                    
                // Item info view; updateOptions returning true closes it.
                case 6:
                    //This is the status view state, basically select an item you want to see stats of, then go to this state, where you can use input to see the requirements to switch the item
                    if(inventory.updateOptions())
                    {
                        state = 1;
                    }
                    break;

                // Waits for Start to pause, or A or B to leave. No physics, animation or input
                // handling runs otherwise.
                case 7:
                    if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.Start) || Guide.IsVisible || !Game1.controllingPlayers.current[multiplayerindex].IsConnected)
                    {
                        inventory.pauseMenu.reset();
                        state = 3;
                    }
                    else if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.A) || Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                    {
                        state = inventory.getInventoryActive ? 2 : 1;
                    }
                    break;

            }

            // Runs for every state, including death and transport.
            updatePlayerLocations();
        }
        #endregion
        #region Create and change outfit and upgrade methods
        /// <summary>
        /// Cycles 0, 1, 2, 3 and back to 0, returning the new value.
        /// </summary>
        public int changeOutfit()
        {
            outfit++;

            if(outfit >= 4)
                outfit = 0;

            return outfit;
        }

        /// <summary>
        /// Builds a fresh character for the current outfit. It empties the inventory, fills the
        /// head, torso, pelvis and boot slots with that outfit's cosmetic set, and picks matching
        /// movement sounds. It then lets the inventory apply the armour and refills health and
        /// oxygen.
        /// </summary>
        public void createPlayer()
        {
            //It needs to get rid of all items in the inventory
            skinColor = new Color (255, 223, 196);
            headArmour.reallocateArmour(ID.baseHeadMan);

            // A new character's maximum health is 50, set before the refill below.
            maxHealth = 50;
            inventory.resetInventory();

            switch (outfit)
            {
                case 0:
                    inventory.armourItems[0].reallocateInventoryItem(ID.setCosmeticHat1, 1);
                    inventory.armourItems[1].reallocateInventoryItem(ID.setCosmeticTorso1, 1);
                    inventory.armourItems[2].reallocateInventoryItem(ID.setCosmeticPelvis1, 1);
                    inventory.armourItems[3].reallocateInventoryItem(ID.setCosmeticBoots1, 1);
                    movementSound = GameSoundEffects.playerMovement;
                    jumpSound = GameSoundEffects.playerMovement;
                    break;

                case 1:
                    inventory.armourItems[0].reallocateInventoryItem(ID.setCosmeticHat2, 1);
                    inventory.armourItems[1].reallocateInventoryItem(ID.setCosmeticTorso2, 1);
                    inventory.armourItems[2].reallocateInventoryItem(ID.setCosmeticPelvis2, 1);
                    inventory.armourItems[3].reallocateInventoryItem(ID.setCosmeticBoots2, 1);
                    movementSound = GameSoundEffects.knightMove;
                    jumpSound = GameSoundEffects.knightMove;
                    break;

                case 2:
                    inventory.armourItems[0].reallocateInventoryItem(ID.setCosmeticHat3, 1);
                    inventory.armourItems[1].reallocateInventoryItem(ID.setCosmeticTorso3, 1);
                    inventory.armourItems[2].reallocateInventoryItem(ID.setCosmeticPelvis3, 1);
                    inventory.armourItems[3].reallocateInventoryItem(ID.setCosmeticBoots3, 1);
                    movementSound = GameSoundEffects.playerMovement;
                    jumpSound = GameSoundEffects.playerMovement;
                    break;

                case 3:
                    inventory.armourItems[0].reallocateInventoryItem(ID.setCosmeticHat4, 1);
                    inventory.armourItems[1].reallocateInventoryItem(ID.setCosmeticTorso4, 1);
                    inventory.armourItems[2].reallocateInventoryItem(ID.setCosmeticPelvis4, 1);
                    inventory.armourItems[3].reallocateInventoryItem(ID.setCosmeticBoots4, 1);
                    movementSound = GameSoundEffects.robotMove;
                    jumpSound = GameSoundEffects.robotMove;
                    break;
            }

            // Must come after the slots are filled, so the worn armour matches them.
            inventory.initialisePlayerArmour(this);

            health = maxHealth;
            maxO2 = 100;
            currentO2 = maxO2;

            // Rebuilds the body rectangles for the new armour and recomputes defence and perks.
            updateArmourRects();
        }

        /// <summary>
        /// Resets the light, then gives a radius of 10 cells if the left active item is one of the
        /// four lamp items. Any other item leaves the player unlit, and the colour always stays
        /// black.
        /// </summary>
        public void changeLightStrength()
        {
            lightColor = Color.Black;
            lightRadius = 0;
            //Based upon active inventory item, set lights
            switch(inventory.getActiveItemLeft().getReference)
            {
                    //Lamps
                case ID.set1LightOff:
                case ID.set2LightOff:
                case ID.set3LightOff:
                case ID.set4LightOff:
                    lightRadius = 10;
                    break;
            }
        }
        #endregion 
        #region Physics Methods - Gravity, collisions
        /// <summary>
        /// Updates the player's position based on the collision distance and gravity, along with a fake 'look goal' state if player is cancelling movement or knocked back somehow
        /// </summary>
        public void updatePosition()
        {
            // Stick movement toward a touching wall is skipped. With movementVect.X = -5 (moving
            // right) and wallContactRight set, position.X does not change from input; the
            // collision correction still applies below.
            if ((movementVect.X < 0 && wallContactRight == false) || (movementVect.X > 0 && wallContactLeft == false)) //If not pressing towards a wall, go ahead and move the player
                position.X -= movementVect.X;
            position.X += actualCollisionDistance.X; //Uses the collision check player position to correct themselves and slide perpendicular to a given surface
            position.Y += actualCollisionDistance.Y;

            relativeArmVect.X = armVect.X;
            relativeArmVect.Y = armVect.Y;

            // A positive vertical correction pushes the body down, which means it hit something
            // above. Any upward speed is cancelled, so the player starts falling instead of
            // sticking to the ceiling.
            if (actualCollisionDistance.Y > 0)
            {
                if (gravity < 0)
                {
                    gravity = 0;
                }
            }

            // Gravity moves the body after the correction, so a grounded player with gravity 0
            // stays at the corrected height.
            position.Y += gravity;

            //Player knockback - dictated by items/weapons/enemies
            if (knockBack == true)
            {
                position.X += knockBackLeft == true ? knockBackStrength : -knockBackStrength;
            }

            //Apply movement if player cannot be applied gravity
            if (isOnFloor == false)
            {
                movementVect.Y = gravity - jumpPower;
            }

            //Player clamping to prevent them leaving level until mechanics in place
            clampPlayer();

            // Rebuilds the body rectangles from the new position. Position is the bottom-left
            // corner of the torso, so torsoRect sits above it.
            torsoRect.X = (int)position.X;
            torsoRect.Y = (int)(position.Y - torsoRect.Height);
            headRect.X = torsoRect.Center.X - baseHead.texture.Width / 2;
            // Lines up the head centre with the torso top; a 64-pixel head starts 32 pixels above
            // it.
            headRect.Y = (int)(torsoRect.Y - baseHead.texture.Height*0.5f);
            headArmourRect.X = headRect.Center.X - headArmour.texture.Width / 2;
            headArmourRect.Y = headRect.Center.Y - headArmour.texture.Height / 2;
            // The body box starts a quarter plus a twentieth of the torso width in; for a 40-pixel
            // torso that is 10 + 2 = 12 pixels.
            boundingRect.X = torsoRect.X + (torsoRect.Width / 4) + (torsoRect.Width / 20);
            boundingRect.Y = headRect.Y;
            wallRect.X = boundingRect.X - wallRectGap;
            wallRect.Y = boundingRect.Y;
            // Unlike the constructor and updateArmourRects, this step makes the floor strip span
            // the full body width.
            floorRect.X = boundingRect.X;
            floorRect.Width = boundingRect.Width;
            floorRect.Y = boundingRect.Bottom;
        }


        //A scalable checker for the game world - iterate

        /// <summary>
        /// Casts the player's collision square against different rects in the world level data, checking for collisions based on position each cycle. Has a check prior for a jump cancel, which sets floorRect slightly below
        /// in order to get an intersection with the floor, but only moves the Y +1 to be glued to that surface. Checks end with gravity being applied
        /// </summary>
        public void HandleCollisionsWorld(ScreenManager screenRects, World world, ParticleList particleList)
        {
            // Applies last frame's correction and gravity first. The scans below then measure
            // overlaps at the new position and store a fresh correction for the next frame.
            updatePosition();
            actualCollisionDistance = Vector2.Zero;
            // Keeps last frame's water flag before clearing it, so entering water can be detected
            // below.
            wasInWater = isInWater;
            isOnFloor = false;
            isInWater = false;
            floorRectIntersectPlatform = false;
            wallContactLeft = false;
            slopeLeft = false;
            wallContactRight = false;
            slopeRight = false;

            //Compressed these coordinates by (iScreenCoordinate*400) and /40
            iScreenCoordinate = (int)(position.Y - boundingRect.Height) / Game1.screenHeight;
            // The body top becomes a screen row; with 720-pixel screens, a top at y 1500 is screen
            // row 2. Outside the world the scan stops with every flag still cleared, so the player
            // is treated as airborne and gravity is not updated.
            if (iScreenCoordinate < 0 || iScreenCoordinate > Game1.screensHigh - 1)
            {
                return;
            }
            // Screen column from the torso's left edge.
            jScreenCoordinate = (int)(position.X) / Game1.screenWidth;
            if (jScreenCoordinate < 0 || jScreenCoordinate > Game1.screensWide - 1)
            {
                return;
            }
            // Block row inside that screen: with 40-pixel blocks, y 1500 on screen row 2 gives
            // (1500 - 1440) / 40 = 1.
            kBlockCoordinate = (int)(position.Y - boundingRect.Height - Game1.screenHeight * iScreenCoordinate) / Game1.blockY;
            lBlockCoordinate = (int)(position.X - Game1.screenWidth * jScreenCoordinate) / Game1.blockX;

            // Columns and rows to scan, rounded up with spare room. A 20-pixel-wide body gives
            // (int)(0.5 + 2.99) = 3 columns, and an 81-pixel span gives (int)(2.025 + 2.99) = 5
            // rows.
            blocksRight = (int)((boundingRect.Width / 40f) + 2.99);
            blocksDown = (int)(((floorRect.Bottom - boundingRect.Top) / 40f) + 2.99);

            int blocksDownRef = blocksDown;
            int kCoordinate = kBlockCoordinate; //takes way less work than calling up kBlockCoordinate everytime, as does the i and j assignations
            int iCoordinate = iScreenCoordinate;

            //Macro/micro encapsulated collision checking. One layer is corresponding blocks, the next causes only interactions with visible surfaces, another causes interaction with invisible ones
            //which stop items from being placed but not the player from passing through
            Rectangle tempRect = new Rectangle();
            //First, check the ambient lighting - update the lighting effect about the player if they have a light strength
            if (lightRadius > 0)
            {
                // The light is centred on the body centre, which may lie in a different cell from
                // the scan's starting cell.
                int tempIScreen = boundingRect.Center.Y / Game1.screenHeight;
                int tempJScreen = boundingRect.Center.X / Game1.screenWidth;
                int tempKBlock = (boundingRect.Center.Y - (Game1.screenHeight * tempIScreen)) / Game1.blockY;
                int tempLBlock = (boundingRect.Center.X - (Game1.screenWidth * tempJScreen)) / Game1.blockX;
                screenRects.applyMovingLight(tempIScreen, tempJScreen, tempKBlock, tempLBlock, lightRadius);
            }
            //micro - only front blocks (non-transparent) 
            while (blocksDownRef > 0)
            {
                // Each row restarts at the starting column and screen column.
                int blocksRightRef = blocksRight;
                int lCoordinate = lBlockCoordinate;
                int jCoordinate = jScreenCoordinate;
                // Rows past the bottom of a screen continue at row 0 of the screen below; columns
                // wrap the same way into the screen to the right.
                if (kCoordinate > Game1.blocksHigh - 1)
                {
                    iCoordinate++;
                    kCoordinate = 0;
                }
                while (blocksRightRef > 0)
                {
                    if (lCoordinate > Game1.blocksWide - 1)
                    {
                        jCoordinate++;
                        lCoordinate = 0;
                    }
                    // Front-layer codes handled here: 1 sets the water flag, 2 is solid, 5 is a
                    // one-way platform, 6 and 7 are slopes. 0, and any code not listed, is
                    // ignored.
                    int blockCollisionType = world.getFrontBlockCollisionType(iCoordinate, jCoordinate, kCoordinate, lCoordinate);
                    if (blockCollisionType > 0)
                    {
                        // World-pixel rectangle of this cell.
                        tempRect = new Rectangle(jCoordinate * Game1.screenWidth + (lCoordinate * Game1.blockX), iCoordinate * Game1.screenHeight + (kCoordinate * Game1.blockY), Game1.blockX, Game1.blockY);
                        if (blockCollisionType == 2 || blockCollisionType == 5)
                        {
                            // Only the deepest overlap found so far can replace the correction, so
                            // one push is kept per frame rather than the sum over every touching
                            // block.
                            Vector2 tempDistance = RectangleExtensions.GetIntersectionDepth(boundingRect, tempRect);
                            if (tempDistance.Length() > actualCollisionDistance.Length())
                            {
                                float x = Math.Abs(tempDistance.X);
                                float y = Math.Abs(tempDistance.Y);
                                // A shallow vertical overlap, or any platform, resolves
                                // vertically; otherwise a solid block resolves horizontally.
                                if (y < x || blockCollisionType == 5) //in the case of a platform, check if the player is intersecting on an upwards trajectory, or statically - Y intersection is less than X
                                {
                                    // Landing only counts if the body bottom was at or above the
                                    // block top last frame, so rising through a platform does not
                                    // snap onto it.
                                    if (previousBottom <= tempRect.Y)
                                    {
                                        isOnFloor = true;
                                    }
                                    // Platforms only push up when landed on, while solid blocks
                                    // always push.
                                    if (blockCollisionType == 2 || isOnFloor == true)
                                    {
                                        actualCollisionDistance.Y = tempDistance.Y;
                                    }
                                }
                                else if (blockCollisionType == 2)
                                {
                                    actualCollisionDistance.X = tempDistance.X;
                                }
                            }
                        }



                        // Touch tests are separate from the push, so floor contact allows jumping
                        // and wall contact blocks stick movement even when the overlap depth is
                        // zero.
                        if (blockCollisionType == 2)
                        {
                            if (tempRect.Intersects(floorRect) == true) //For jumpability
                            {
                                isOnFloor = true;
                            }
                            if (tempRect.Intersects(wallRect) == true)
                            {
                                // A block whose left edge is to the right of the wall strip's left
                                // edge counts as a wall on the right.
                                if (wallRect.X < tempRect.X)
                                    wallContactRight = true;
                                else
                                    wallContactLeft = true;
                            }
                        }
                        else if (blockCollisionType == 5)
                        {
                            // A platform counts as floor only when the floor strip touches it and
                            // the body does not, so a player passing through a platform is not
                            // grounded by it.
                            if (tempRect.Intersects(floorRect) == true && tempRect.Intersects(boundingRect) == false) //For jumpability
                            {
                                isOnFloor = true;
                                floorRectIntersectPlatform = true;
                            }
                        }
                        else if (blockCollisionType == 1)
                        {
                            // Any overlap between the body and a water cell marks the player as in
                            // water for this frame.
                            if (tempRect.Intersects(boundingRect))
                            {
                                if (isInWater == false)
                                {
                                    isInWater = true;
                                    if (blockCollisionType >= 1 && blockCollisionType <= 10)
                                    {
                                        // The splash and sound happen only on the first frame in
                                        // water.
                                        if (wasInWater == false)
                                        {
                                            for (int n = 0; n < 10; n++)
                                            {
                                                // Ten particles of kind 3, with a random X speed
                                                // from -5 to 5 and an upward Y speed from -3 to -1.
                                                particleList.addParticle(3, new Vector2(Game1.random.Next(-5, 6), Game1.random.Next(-3, 0)), 0.5f, position);
                                            }
                                            // Pan and volume fall off with horizontal distance:
                                            // 500 pixels away gives volume 0.5, and pan -0.5 for a
                                            // positive offset.
                                            if (liquidSound.State != SoundState.Playing && Math.Abs(playerDistance.X) <= 1000)
                                            {
                                                liquidSound.Pan = -playerDistance.X / 1000;
                                                liquidSound.Volume = 1 - Math.Abs(playerDistance.X / 1000);
                                                liquidSound.Play();
                                            }
                                        }
                                    }
                                }
                            }
                            
                        }
                        else if (blockCollisionType == 6)
                        {
                            if (tempRect.Intersects(boundingRect))
                            {
                                // The triangle helper measures the slope overlap; the true flag
                                // here and false for code 7 select the slope's direction.
                                Vector2 tRectDistance = RectangleExtensions.GetIntersectionDepthTriangle(boundingRect, tempRect, true);
                                // Keeps the deeper slope push. The stored value is the negated
                                // depth moved one pixel toward zero, so a depth of 5 gives -4, an
                                // upward push of 4 pixels.
                                if (Math.Abs(tRectDistance.Y) > Math.Abs(actualCollisionDistance.Y))
                                {
                                    actualCollisionDistance.Y = -(tRectDistance.Y - 1);
                                    slopeLeft = true;
                                    isOnFloor = true;
                                }
                            }
                        }
                        else if (blockCollisionType == 7)
                        {
                            if (tempRect.Intersects(boundingRect))
                            {
                                Vector2 tRectDistance = RectangleExtensions.GetIntersectionDepthTriangle(boundingRect, tempRect, false);
                                if (Math.Abs(tRectDistance.Y) > Math.Abs(actualCollisionDistance.Y))
                                {
                                    actualCollisionDistance.Y = -(tRectDistance.Y - 1);
                                    slopeRight = true;
                                    isOnFloor = true;
                                }
                            }
                        }
                    }
                    lCoordinate++;
                    blocksRightRef--;
                }

                blocksDownRef--;
                kCoordinate++;
            }

            //More micro collision - item layer blocks
            if (slopeLeft == true)
            {
                // Slope contact overrides the wall flag on that side, so walking up a slope is not
                // blocked as if it were a wall.
                wallContactLeft = false;
            }
            if (slopeRight == true)
            {
                wallContactRight = false;
            }
            // The item-layer pass covers one more row and starts one column further left. Item
            // rectangles can span several cells, so an item stored in a neighbouring cell can
            // still reach the body.
            blocksDownRef = blocksDown + 1;
            kCoordinate = kBlockCoordinate;
            iCoordinate = iScreenCoordinate;
            while (blocksDownRef > 0)
            {
                int blocksRightRef = blocksRight;
                int lCoordinate = lBlockCoordinate - 1;
                int jCoordinate = jScreenCoordinate;
                if (kCoordinate > Game1.blocksHigh - 1)
                {
                    iCoordinate++;
                    kCoordinate = 0;
                }
                while (blocksRightRef > 0)
                {
                    if (lCoordinate > Game1.blocksWide - 1)
                    {
                        jCoordinate++;
                        lCoordinate = 0;
                    }
                    // Loads layer 1 of the cell into the scratch block; only platform and solid
                    // items take part in collision.
                    itemCollisionBlock.reallocate(world.getBlockReference(iCoordinate, jCoordinate, kCoordinate, lCoordinate, 1), iCoordinate, jCoordinate, kCoordinate, lCoordinate);
                    if (itemCollisionBlock.type == ItemBlock.BlockType.platform || itemCollisionBlock.type == ItemBlock.BlockType.solid)
                    {
                        tempRect = itemCollisionBlock.getRect;
                        Vector2 tempDistance = RectangleExtensions.GetIntersectionDepth(boundingRect, tempRect);
                        if (tempDistance.Length() > actualCollisionDistance.Length())
                        {
                            float x = Math.Abs(tempDistance.X);
                            float y = Math.Abs(tempDistance.Y);
                            if (y < x || itemCollisionBlock.type == ItemBlock.BlockType.platform) //in the case of a platform, check if the player is intersecting on an upwards trajectory, or statically - Y intersection is less than X
                            {
                                // An item platform sets the vertical push only when landed on from
                                // above, while a solid item sets it always.
                                if (previousBottom <= tempRect.Y)
                                {
                                    actualCollisionDistance.Y = tempDistance.Y;
                                    isOnFloor = true;
                                }
                                if (itemCollisionBlock.type == ItemBlock.BlockType.solid)
                                {
                                    actualCollisionDistance.Y = tempDistance.Y;
                                }
                            }
                            else if (itemCollisionBlock.type == ItemBlock.BlockType.solid)
                            {
                                actualCollisionDistance.X = tempDistance.X;
                            }
                        }
                        if (itemCollisionBlock.type == ItemBlock.BlockType.solid)
                        {
                            if (tempRect.Intersects(floorRect) == true) //For jumpability
                            {
                                isOnFloor = true;
                            }
                            if (tempRect.Intersects(wallRect) == true)
                            {
                                if (wallRect.X < tempRect.X)
                                    wallContactRight = true;
                                else
                                    wallContactLeft = true;
                            }
                        }
                        else if (itemCollisionBlock.type == ItemBlock.BlockType.platform)
                        {
                            if (tempRect.Intersects(floorRect) == true && tempRect.Intersects(boundingRect) == false) //For jumpability
                            {
                                isOnFloor = true;
                                floorRectIntersectPlatform = true;
                            }
                        }
                    }
                    lCoordinate++;
                    blocksRightRef--;
                }

                blocksDownRef--;
                kCoordinate++;
            }

            // Remembers this frame's body bottom for the landing test in the next pass.
            previousBottom = boundingRect.Bottom;
            if (jumpDown == true)
            {
                // Moving down one pixel and recording the lower bottom makes the next pass see the
                // body below the platform top, so the platform no longer counts as landed on and
                // the player falls through.
                if (floorRectIntersectPlatform == true)
                {
                    position.Y += 1;
                    previousBottom += 1;
                    jumpDown = false;
                }
                else
                {
                    jumpDown = false; //If the player goes and lands on floor without going through a platform, then stop trying to go through it when it appears (no jumping different direction and them jumping through it)
                }
            }

            // Gravity is updated last, once the floor and water flags for this frame are final.
            applyGravity();
        }

        /// <summary>
        /// stationary, walking and jumping drive the limb cycles; action keeps the legs planted and
        /// lets the torso show a weapon or a swing.
        /// </summary>
        public enum AnimationType { stationary, walking, jumping, action }
        #endregion
        #region  Item update method
        /// <summary>
        /// Looks for the first interactive item within reach in the facing direction. If that
        /// item's screen is loaded, it highlights the item, shows the button prompts and runs its
        /// actions on X, and on B when it has a second action. It reuses jScreenCoordinate and
        /// lBlockCoordinate from the collision pass earlier in the frame, and overwrites i and k
        /// with head-based values.
        /// </summary>
        private void updateWorldItemSelect(GameTime gameTime)
        {
            // Stays null until an item is found. The sitting and transport states read it later,
            // and they skip this method, so the chosen item stays set while they run.
            itemInteractionBlock = null;
            //- 20 for top of head
            iScreenCoordinate = (int)(position.Y - 20) / Game1.screenHeight;
            if (iScreenCoordinate < 0 || iScreenCoordinate > Game1.screensHigh - 1)
            {
                return;
            }
            // The start row is the cell 20 pixels above position; stick down moves it two rows
            // lower and stick up two rows higher.
            kBlockCoordinate = (int)(position.Y - 20 - Game1.screenHeight * iScreenCoordinate) / Game1.blockY;
            
            if(Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickDown))
            {
                kBlockCoordinate += 2;
            }
            else if(Game1.controllingPlayers.buttonHeld(multiplayerindex, Buttons.LeftThumbstickUp))
            {
                kBlockCoordinate -= 2;
            }
            
            int lCoordinate;
            int kCoordinate;
            // Facing right scans the three columns after the player's column; facing left scans
            // the player's column and the two to its left.
            if (headFlip == SpriteEffects.None)
            {
                for (lCoordinate = lBlockCoordinate + 1; lCoordinate < lBlockCoordinate + itemInteractionReachX+1; lCoordinate++)
                {
                    // Rows from the start row up to two above it; the first interactive hit ends
                    // the search in that column.
                    for (kCoordinate = kBlockCoordinate; kCoordinate > kBlockCoordinate - itemInteractionReachY; kCoordinate--)
                    {
                        // Reads the cell's layer 1 into the scratch placement block to test
                        // whether it can be interacted with.
                        itemPlacementBlock.reallocate(Game1.gameWorld.getBlockReference(iScreenCoordinate, jScreenCoordinate,kCoordinate, lCoordinate, 1), iScreenCoordinate, jScreenCoordinate, kCoordinate, lCoordinate);
                        if (itemPlacementBlock.interactableItem)
                        {
                            itemI = iScreenCoordinate;
                            itemJ = jScreenCoordinate;
                            itemK = kCoordinate;
                            itemL = lCoordinate;
                            // Carries out-of-range rows and columns into the neighbouring screen,
                            // e.g. row -1 on screen row 2 becomes the last row of screen row 1. At
                            // the world's outer edge the index is left unchanged.
                            if (itemK < 0 && itemI > 0)
                            {
                                itemK += Game1.blocksHigh;
                                itemI--;
                            }
                            if (itemK >= Game1.blocksHigh && itemI < Game1.screensHigh - 1)
                            {
                                itemK -= Game1.blocksHigh;
                                itemI++;
                            }
                            if (itemL < 0 && itemJ > 0)
                            {
                                itemL += Game1.blocksWide;
                                itemJ--;
                            }
                            if (itemL >= Game1.blocksWide && itemJ < Game1.screensWide - 1)
                            {
                                itemL -= Game1.blocksWide;
                                itemJ++;
                            }
                            // Only loaded screens hold block objects to select. The stored object
                            // is marked selected for this player, so it can be highlighted.
                            for (int n = 0; n < Game1.screenRects.activeScreenArray.Length; n++)
                            {
                                if (itemI == Game1.screenRects.activeScreenArray[n].i && itemJ == Game1.screenRects.activeScreenArray[n].j)
                                {
                                    itemInteractionBlock = Game1.screenRects.activeScreenArray[n].itemLayerBlocks[itemK, itemL];
                                    itemInteractionBlock.selected[multiplayerindex] = true;
                                    actionGuide.updateInteractinoButton(gameTime, itemInteractionBlock.getRect);
                                    if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.X))
                                    {
                                        itemInteractionBlock.interact(this);
                                    }
                                    if (itemInteractionBlock.secondaryInteraction)
                                    {
                                        actionGuide.updateInteractinoButton2(itemInteractionBlock.getRect);
                                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                                        {
                                            itemInteractionBlock.interact2(this);
                                        }
                                    }
                                    // Stops at the first item found on a loaded screen, so only
                                    // one item is ever selected per frame.
                                    return;
                                }
                            }
                            // The item's screen is not loaded, so this column's row search ends
                            // and the next column is tried.
                            break;
                        }
                    }
                }
            }
            else
            {
                // Same search mirrored for a left-facing head, counting columns downward.
                for (lCoordinate = lBlockCoordinate; lCoordinate > lBlockCoordinate - itemInteractionReachX; lCoordinate--)
                {
                    for (kCoordinate = kBlockCoordinate; kCoordinate > kBlockCoordinate - itemInteractionReachY; kCoordinate--)
                    {
                        itemPlacementBlock.reallocate(Game1.gameWorld.getBlockReference(iScreenCoordinate, jScreenCoordinate, kCoordinate, lCoordinate, 1), iScreenCoordinate, jScreenCoordinate, kCoordinate, lCoordinate);
                        if (itemPlacementBlock.interactableItem)
                        {
                            itemI = iScreenCoordinate;
                            itemJ = jScreenCoordinate;
                            itemK = kCoordinate;
                            itemL = lCoordinate;
                            if (itemK < 0 && itemI > 0)
                            {
                                itemK += Game1.blocksHigh;
                                itemI--;
                            }
                            if (itemK >= Game1.blocksHigh && itemI < Game1.screensHigh - 1)
                            {
                                itemK -= Game1.blocksHigh;
                                itemI++;
                            }
                            if (itemL < 0 && itemJ > 0)
                            {
                                itemL += Game1.blocksWide;
                                itemJ--;
                            }
                            if (itemL >= Game1.blocksWide && itemJ < Game1.screensWide - 1)
                            {
                                itemL -= Game1.blocksWide;
                                itemJ++;
                            }
                            for (int n = 0; n < Game1.screenRects.activeScreenArray.Length; n++)
                            {
                                if (itemI == Game1.screenRects.activeScreenArray[n].i && itemJ == Game1.screenRects.activeScreenArray[n].j)
                                {
                                    itemInteractionBlock = Game1.screenRects.activeScreenArray[n].itemLayerBlocks[itemK, itemL];
                                    itemInteractionBlock.selected[multiplayerindex] = true;
                                    actionGuide.updateInteractinoButton(gameTime, itemInteractionBlock.getRect);
                                    if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.X))
                                    {
                                        itemInteractionBlock.interact(this);
                                    }
                                    if (itemInteractionBlock.secondaryInteraction)
                                    {
                                        actionGuide.updateInteractinoButton2(itemInteractionBlock.getRect);
                                        if (Game1.controllingPlayers.buttonPressed(multiplayerindex, Buttons.B))
                                        {
                                            itemInteractionBlock.interact2(this);
                                        }
                                    }
                                    return;
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
        #endregion
        #region Update physics and collisions methods
        /// <summary>
        /// Keeps the player inside the world horizontally and below its top edge; falling past the
        /// world bottom kills instead of clamping. The right limit uses the body width, so in a
        /// world 3 screens of 1280 pixels wide a 20-pixel body stops position.X at 3820.
        /// </summary>
        private void clampPlayer()
        {
            if (position.X < 0)
                position.X = 0;
            else if (position.X + boundingRect.Width > Game1.screensWide * Game1.screenWidth)
                position.X = (Game1.screensWide * Game1.screenWidth) - boundingRect.Width;
            if (position.Y - boundingRect.Height < 0)
                position.Y = boundingRect.Height;
            else if (position.Y - boundingRect.Height > Game1.screensHigh * Game1.screenHeight)
                killPlayer();

        }

        /// <summary>
        /// Three cases. In air, gravity grows by 0.5 a frame up to 20, and every later frame at the
        /// cap adds to fallDamage. In water, it grows to at most 2. On a floor it is 0. From a jump
        /// at -10 the player reaches the cap after 60 frames.
        /// </summary>
        public void applyGravity()
        {
            if (isOnFloor == false && isInWater == false)
            {
                if (gravity < maxGravity)
                {
                    gravity += 0.5f;
                }
                else
                {
                    fallDamage++;
                }
            }
            else if (isInWater == true && isOnFloor == false)
            {
                //Swimming physics
                if (gravity < maxWaterGravity)
                {
                    gravity += 0.5f;
                }
                else
                {
                    // The clamp also catches a faster fall entering water, e.g. gravity 20 drops
                    // to 2 in one frame.
                    gravity = maxWaterGravity;
                }
                fallDamage = 0;
            }
            else
            {
                gravity = 0;
                fallDamage = 0;
            }
        }
        #endregion
        #region Player Health and death
        /// <summary>
        /// Adds a signed amount and clamps the result: above maxHealth is trimmed, and below zero
        /// becomes 0 and kills. Health 10 with -15 gives 0 and death.
        /// </summary>
        public void updateHealth(int amount)
        {
            health += amount;
            if (health > maxHealth)
            {
                health = maxHealth;
            }
            else if (health < 0)
            {
                health = 0;
                killPlayer();
            }
        }

        /// <summary>
        /// Checks if the player's head is under water, and depletes 'oxygen'. if not, recovers. When oxygen bar is at 0, starts taking damage
        /// </summary>
        /// <param name="gametime"></param>
        /// <param name="world"></param>
        public void playerUnderWater(GameTime gametime, ScreenManager screenRects, World world)
        {
            if (isInWater == true)
            {
                // The head cell comes from headRect's top-left corner. The cell to its right is
                // also tested, so a head straddling two cells counts as submerged if either is
                // water.
                int tempI = headRect.Y / Game1.screenHeight;
                if (tempI < 0 || tempI > Game1.screensHigh - 1)
                {
                    return;
                }
                int tempJ = headRect.X / Game1.screenWidth;
                if (tempJ < 0 || tempJ > Game1.screensWide - 1)
                {
                    return;
                }
                int tempK = (Math.Abs(Game1.screenHeight * tempI - headRect.Y)) / Game1.blockY;
                int tempL = (Math.Abs(Game1.screenWidth * tempJ - headRect.X)) / Game1.blockX;

                if (world.getFrontBlockCollisionType(tempI, tempJ, tempK, tempL) == 1 || world.getFrontBlockCollisionType(tempI, tempJ, tempK, tempL + 1) == 1)
                {
                    // Counts down real time. Each time it runs out, one oxygen point may be lost
                    // and the timer restarts at playerWaterConst.
                    waterTime -= gametime.ElapsedGameTime.Milliseconds;
                    if (waterTime <= 0) //Underwater count down 
                    {
                        if (canBreathUnderWater == false)
                        {
                            currentO2 -= 1;
                        }
                        // Random.Next(1, 10) returns 1 to 9, so a bubble appears on about one
                        // countdown in nine.
                        if (Game1.random.Next(1, 10) == 1)
                        {
                            Game1.particleList.addParticle(16, new Vector2(0, -1), 0.75f, new Vector2(headRect.Center.X, headRect.Center.Y));
                        }
                        waterTime = playerWaterConst; //React call time
                    }
                }
                else
                {
                    // Head above water while the body is in: one point is regained per frame, and
                    // the countdown restarts, so the next dive waits a full interval before
                    // draining.
                    if (currentO2 < maxO2)
                    {
                        currentO2 += 1;
                    }
                    waterTime = playerWaterConst; //If not in the water, dont have Id's the timer elapsing without check if they are
                }
            }
            else
            {
                // Out of water, oxygen refills one point per frame, so 100 points return in 100
                // frames.
                if (currentO2 < maxO2)
                {
                    currentO2 += 1;
                }
            }

            // Drowning closes the inventory before switching to the dead state.
            if (currentO2 <= 0)
            {
                inventory.getInventoryActive = false;
                killPlayer();
                //Switch to death state - throw up a screen 'over world'
            }
        }

        /// <summary>
        /// Only switches state; cleanup happens in playerDies on the following updates.
        /// </summary>
        public void killPlayer()
        {
            state = 0;

            deathState = 0;
        }

        /// <summary>
        /// Death runs over two updates: the first clears item selection, the inventory and both
        /// weapons, and the second respawns. spawnPlayer changes state, so the idle step is never
        /// reached from here.
        /// </summary>
        public void playerDies(GameTime gameTime)
        {
            switch (deathState)
            {
                case 0: //Set procedure
                    if (inventory.getItemSelected == true)
                    {
                        inventory.getItemSelected = false;
                    }
                    inventory.getInventoryActive = false;
                    activeWeaponLeft.getWeaponActive = false;
                    activeWeaponRight.getWeaponActive = false;
                    deathState++;
                    break;

                case 1: //Respawn
                    spawnPlayer();
                    break;

                case 2: //Idle state
                    break;
            }
        }

        /// <summary>
        /// Restores health, oxygen and jump power, rebuilds the body rectangles and resets weapons.
        /// It then moves the player to the world spawn cell, recentres the camera and parallax, and
        /// starts the arrival part of the transport sequence.
        /// </summary>
        public void spawnPlayer()
        {
            state = 1;
            knockBack = false;
            activeWeaponLeft.getWeaponActive = false;
            activeWeaponRight.getWeaponActive = false;
            jumpPower = uniqueJumpStrength;
            health = getMaxHealth;
            currentO2 = maxO2;
            updateArmourRects();
            inventory.resetWeapons();
            loadSetSpawnPoint(Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, Game1.gameWorld.spawnK, Game1.gameWorld.spawnL);
            Game1.cameraArray[multiplayerindex].update(multiplayerindex);
            Game1.screenRects.setParallaxScrolling(multiplayerindex);
            // Sets state 5, so the player appears through the transport flicker instead of
            // instantly.
            setSpawnTransport();
        }

        /// <summary>
        /// Uses itemPlacementBlock as the arrival transporter at the spawn cell. It clears solid
        /// front blocks in the three rows above the spawn cell across two columns (6 cells), so the
        /// player has room to stand. Entering phase 1 with the timer at 0 moves the player onto the
        /// transporter on the next update.
        /// </summary>
        private void setSpawnTransport()
        {
            itemPlacementBlock.reallocate(ID.transporter, Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, Game1.gameWorld.spawnK, Game1.gameWorld.spawnL);
            for (int n = Game1.gameWorld.spawnK - 3; n < Game1.gameWorld.spawnK; n++)
                for (int j = Game1.gameWorld.spawnL; j < Game1.gameWorld.spawnL + 2; j++)
                {
                    if (Game1.gameWorld.getFrontBlockCollisionType(Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, n, j) == 2)
                    {
                        Game1.gameWorld.changeBlockRef(Game1.gameWorld.spawnI, Game1.gameWorld.spawnJ, n, j, 0, 0);
                    }
                }
            state = 5;
            transportState = 1;
            transportTimer = 0;
        }
        #endregion
        #region Player loading Spawning methods
        /// <summary>
        /// Loads player with a spawn point based on world procedure or set world spawns
        /// </summary>    
        public void loadSetSpawnPoint(int i, int j, int k, int l)
        {
            // Position marks the feet, so one block is added and the player stands on the bottom
            // edge of the spawn cell. With 720-pixel screens and 40-pixel blocks, i 1 and k 5 give
            // Y = 720 + 200 + 40 = 960.
            position.X = (Game1.screenWidth * j) + (Game1.blockX * l); //Spawn at worldcoordinates, left outer wall
            position.Y = (Game1.screenHeight * i) + (Game1.blockY * k) + Game1.blockY; //Spawn at worldcoordinates, top outer wall
        }
        #endregion
        #region Armour and armour rectangle methods
        /// <summary>
        /// Rebuilds every body rectangle and limb pivot from position, using the base-part sizes,
        /// then recomputes defence and perks. It is called after outfit, armour or position changes
        /// made outside the normal collision update.
        /// </summary>
        public void updateArmourRects()
        {
            torsoRect = new Rectangle((int)position.X, (int)(position.Y - torsoRect.Height), baseTorso.frameWidth, baseTorso.texture.Height);
            // Facing right, the front arm pivot is one arm width left of the torso centre plus 4;
            // facing left, it is 3 left of centre. The rear arm takes the other position.
            armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4 : torsoRect.Center.X - 3;
            armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
            rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 3 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4;
            rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
            headRect = new Rectangle(torsoRect.Center.X - baseHead.texture.Width / 2, (int)(torsoRect.Y - baseHead.texture.Height * 0.5f), baseHead.texture.Width, baseHead.texture.Height);
            headArmourRect = new Rectangle(headRect.Center.X - headArmour.texture.Width / 2, headRect.Center.Y - headArmour.texture.Height / 2, headArmour.texture.Width, headArmour.texture.Height);
            headArmourSource.X = headArmour.texture.Width / 2;
            headArmourSource.Y = (headArmour.texture.Height / 2) + headSourceCentreMod;
            boundingRect = new Rectangle(torsoRect.X + (torsoRect.Width / 4) + (torsoRect.Width / 20), headRect.Y, torsoRect.Width / 2, torsoRect.Bottom - headRect.Y);
            floorRect = new Rectangle(boundingRect.X + (boundingRect.Width / 4), boundingRect.Y + boundingRect.Height, boundingRect.Width / 2, 1);
            wallRect = new Rectangle(boundingRect.X - wallRectGap, boundingRect.Y, boundingRect.Width + (wallRectGap * 2), boundingRect.Height);
            // The boots straddle the torso centre: one starts three quarters of a boot width left
            // of it and the other a quarter, and they swap when flip mirrors the legs.
            bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.75f) : torsoRect.Center.X - baseBoots.texture.Width * 0.25f;
            bootVect.Y = position.Y - baseBoots.texture.Height;
            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.25f : (torsoRect.Center.X - baseBoots.texture.Width * 0.75f);
            rearBootVect.Y = bootVect.Y;
            drawBoots = bootArmour.reference != baseLegRef ? true : false;
            // updateDefence also resets perks and the carried light.
            updateDefence();
        }

        /// <summary>
        /// Reallocates players body armours according to reference - switches between real items of the array at inventoryArmor, and base pulls - eg: head as hair. body as underwear etc
        /// </summary>
        /// <param name="Armour">Inventory array armour cells</param>
        public void selectHeadArmour(InventoryItem Armour)
        {
            if (Armour.getReference == 0)
            {
                headArmour.reallocateArmour(ID.baseHeadMan);
            }
            else
            {
                headArmour.reallocateArmour(Armour.getReference);
            }
        }

        /// <summary>
        /// An empty torso slot falls back to the bare torso reference.
        /// </summary>
        public void selectTorsoArmour(InventoryItem Armour)
        {
            if (Armour.getReference == 0)
            {
                torsoArmour.reallocateArmour(baseTorsoRef);
            }
            else
            {
                torsoArmour.reallocateArmour(Armour.getReference);
            }
        }

        public void selectPelvisArmour(InventoryItem Armour)
        {
            if (Armour.getReference == 0)
            {
                legArmour.reallocateArmour(baseLegRef);
            }
            else
            {
                legArmour.reallocateArmour(Armour.getReference);
            }
        }

        /// <summary>
        /// An empty boot slot falls back to baseLegRef, the same reference used for an empty
        /// pelvis.
        /// </summary>
        public void selectBootArmour(InventoryItem Armour)
        {
            if (Armour.getReference == 0)
            {
                bootArmour.reallocateArmour(baseLegRef);
            }
            else
            {
                bootArmour.reallocateArmour(Armour.getReference);
            }
        }

        /// <summary>
        /// Resets perks first, then adds up the four worn pieces.
        /// </summary>
        public void updateDefence()
        {
            updatePerks();
            defence = headArmour.defence + torsoArmour.defence + legArmour.defence + bootArmour.defence;
        }

        /// <summary>
        /// Puts every perk back to its default and re-derives the light from the held item;
        /// anything granting a perk must set it after this call.
        /// </summary>
        public void updatePerks()
        {
            canBreathUnderWater = false;
            playerWaterConst = waterConst;
            noKnockBack = false;
            dontTakefallDamage = false;
            walkingSpeed = baseWalkingSpeed;
            changeLightStrength();
        }
        #endregion
        #region Block picking and placement
        /// <summary>
        /// Adds 'setBlocks' into the world level data structure
        /// </summary>
        private void addBlockArray(ScreenManager screenRects, Inventory inventory, World world)
        {
            //Special case for WORLD id item, have distinguish between WORLD type items
            int layer = activeItem < ID.emptyItemLayer ? 0 : activeItem < ID.emptyBackgroundLayer ? 1 : activeItem < ID.emptyMechanicLayer ? 2 : 3;
            // The layer comes from the reference range: below emptyItemLayer is the front layer
            // (0), then the item layer (1), background (2), and anything higher the mechanic layer
            // (3). Water goes through its own change call, and placing a transporter also moves
            // the world spawn point to it.
            if (activeItem == ID.water10)
            {
                world.changeBlockRefWater(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], layer, (byte)activeItem);
            }
            else
            {
                world.changeBlockRef(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], layer, (byte)activeItem);
                if(activeItem == ID.transporter)
                {
                    world.updateSpawnPoint(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3]);
                }
            }
            GameSoundEffects.place.Play();
            //Set placingBlock bool
            if (layer == 1)
            {
                placingBlock = false;
            }
            else
            {
                // Water also activates the water screen at the target's screen address.
                // placingBlock stays true only for front, background and mechanic placements.
                if (activeItem == ID.water10)
                {
                    placingBlock = false;
                    Game1.screenRects.activateWaterScreen(activeBlockRef[0], activeBlockRef[1]);
                }
                else
                    placingBlock = true; // An item was Placed, THEREFORE You are placing blocks and need an arm to be raised
            }
        }
        #endregion
        #region Weapon, item update and position methods
        /// <summary>
        /// Each hand either runs its weapon's action or, with no weapon, places its carried item at
        /// the end of the arm. Facing right, the left-hand item follows the front arm and the
        /// right-hand item the rear arm; facing left they swap.
        /// </summary>
        private void updateWeaponsAndHeldItems(GameTime gameTime)
        {


            if (activeWeaponLeft.reference != 0)
            {
                activeWeaponLeft.weaponAction(gameTime, this);
            }
            else if (placingItemLeft.getReference != 0)
            {
                // Both branches below replace this first value. The value actually used is
                // negative, e.g. a 30-pixel arm gives -24, which flips the offset to the far end
                // of the arm.
                hypotenuse = torsoArmour.appendageTexture.Height;
                if (headFlip == SpriteEffects.None)
                {                    
                    hypotenuse = (-torsoArmour.appendageTexture.Height + 6);
                    // The offset's X and Y are swapped here, and the 40-pixel shifts move the
                    // item's top-left up and left of the hand.
                    Vector2 bufferedSetOffset = new Vector2((float)Math.Cos(armRotation) * hypotenuse, (float)Math.Sin(armRotation) * hypotenuse);
                    placingItemLeftVect.X = armVect.X + bufferedSetOffset.Y - 40 + (baseTorso.appendageTexture.Width / 2);
                    placingItemLeftVect.Y = armVect.Y - bufferedSetOffset.X - 40;

                }
                else
                {
                    hypotenuse = (-torsoArmour.appendageTexture.Height + 6);
                    Vector2 bufferedSetOffset = new Vector2((float)Math.Cos(rearArmRotation) * hypotenuse, (float)Math.Sin(rearArmRotation) * hypotenuse);
                    placingItemLeftVect.X = rearArmVect.X + bufferedSetOffset.Y - 40 + (baseTorso.appendageTexture.Width / 2);
                    placingItemLeftVect.Y = rearArmVect.Y - bufferedSetOffset.X - 40;
                }
            }

            if (activeWeaponRight.reference != 0)
            {
                activeWeaponRight.weaponAction(gameTime, this);
            }
            else if (placingItemRight.getReference != 0)
            {
                hypotenuse = torsoArmour.appendageTexture.Height;
                if (headFlip == SpriteEffects.None)
                {
                    hypotenuse = (-torsoArmour.appendageTexture.Height + 6);
                    Vector2 bufferedSetOffset = new Vector2((float)Math.Cos(rearArmRotation) * hypotenuse, (float)Math.Sin(rearArmRotation) * hypotenuse);
                    placingItemRightVect.X = rearArmVect.X + bufferedSetOffset.Y - 40 + (baseTorso.appendageTexture.Width / 2);
                    placingItemRightVect.Y = rearArmVect.Y - bufferedSetOffset.X - 40;

                }
                else
                {
                    hypotenuse = (-torsoArmour.appendageTexture.Height + 6);
                    Vector2 bufferedSetOffset = new Vector2((float)Math.Cos(armRotation) * hypotenuse, (float)Math.Sin(armRotation) * hypotenuse);
                    placingItemRightVect.X = armVect.X + bufferedSetOffset.Y - 40 + (baseTorso.appendageTexture.Width / 2);
                    placingItemRightVect.Y = armVect.Y - bufferedSetOffset.X - 40;
                }
            }
        }

        /// <summary>
        /// Same placement as the no-weapon branches of updateWeaponsAndHeldItems, without running
        /// weapon actions; transport uses it to re-snap held items after moving the player.
        /// </summary>
        private void positionHeldItems()
        {
            if (placingItemLeft.getReference != 0)
            {
                hypotenuse = torsoArmour.appendageTexture.Height;
                if (headFlip == SpriteEffects.None)
                {
                    hypotenuse = (-torsoArmour.appendageTexture.Height + 6);
                    Vector2 bufferedSetOffset = new Vector2((float)Math.Cos(armRotation) * hypotenuse, (float)Math.Sin(armRotation) * hypotenuse);
                    placingItemLeftVect.X = armVect.X + bufferedSetOffset.Y - 40 + (baseTorso.appendageTexture.Width / 2);
                    placingItemLeftVect.Y = armVect.Y - bufferedSetOffset.X - 40;

                }
                else
                {
                    hypotenuse = (-torsoArmour.appendageTexture.Height + 6);
                    Vector2 bufferedSetOffset = new Vector2((float)Math.Cos(rearArmRotation) * hypotenuse, (float)Math.Sin(rearArmRotation) * hypotenuse);
                    placingItemLeftVect.X = rearArmVect.X + bufferedSetOffset.Y - 40 + (baseTorso.appendageTexture.Width / 2);
                    placingItemLeftVect.Y = rearArmVect.Y - bufferedSetOffset.X - 40;
                }
            }

            if (placingItemRight.getReference != 0)
            {
                hypotenuse = torsoArmour.appendageTexture.Height;
                if (headFlip == SpriteEffects.None)
                {
                    hypotenuse = (-torsoArmour.appendageTexture.Height + 6);
                    Vector2 bufferedSetOffset = new Vector2((float)Math.Cos(rearArmRotation) * hypotenuse, (float)Math.Sin(rearArmRotation) * hypotenuse);
                    placingItemRightVect.X = rearArmVect.X + bufferedSetOffset.Y - 40 + (baseTorso.appendageTexture.Width / 2);
                    placingItemRightVect.Y = rearArmVect.Y - bufferedSetOffset.X - 40;

                }
                else
                {
                    hypotenuse = (-torsoArmour.appendageTexture.Height + 6);
                    Vector2 bufferedSetOffset = new Vector2((float)Math.Cos(armRotation) * hypotenuse, (float)Math.Sin(armRotation) * hypotenuse);
                    placingItemRightVect.X = armVect.X + bufferedSetOffset.Y - 40 + (baseTorso.appendageTexture.Width / 2);
                    placingItemRightVect.Y = armVect.Y - bufferedSetOffset.X - 40;
                }
            }
        }
        #endregion
        #region Use Item, switch weapons, rotate player body methods
        /// <summary>
        /// Picks the item for the trigger held past half pressure. A trigger only takes over while
        /// the other is not active, so the first one pressed keeps control until both are released,
        /// which also resets activeItem to 0.
        /// </summary>
        private void getActiveItem()
        {
            if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Left > 0.5 && rightTriggerActive == false)
            {
                leftTriggerActive = true;
                activeItem = inventory.getActiveItemLeft().getReference;
            }
            else if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Right > 0.5 && leftTriggerActive == false)
            {
                rightTriggerActive = true;
                activeItem = inventory.getActiveItemRight().getReference;
            }
            else
            {
                rightTriggerActive = false;
                leftTriggerActive = false;
                activeItem = 0;
            }
        }

        /// <summary>
        /// Runs the held item's action according to its reference range. Front blocks, item-layer
        /// objects, background and mechanic pieces are placed at the action guide's target cell
        /// after their checks pass. Weapons swing and may hit the targeted block. A trigger press
        /// with no weapon running also starts a short arm swing, and unless a block was placed the
        /// action then locks until both triggers are released.
        /// </summary>
        private void useItem(ScreenManager screenRects, World world, ParticleList particleList)
        {
            // Unlocks only when nothing is held and no swing is running.
            if (rightTriggerActive == false && leftTriggerActive == false && nonWeaponAction == false)
            {
                disableAction = false;
                placingBlock = false;
            }
            getActiveItem();

            //An item isn't in transition from inventory movements and screen is on screen, and weapons arent active
            if (disableAction == false)
            {
                if (activeItem > 0)
                {
                    // Front-layer block: placement needs a target from the action guide, otherwise
                    // the stick hint is shown.
                    if (activeItem < ID.emptyItemLayer)
                    {
                        if (actionGuide.active == true)
                        {
                            for (int n = 0; n < screenRects.activeScreenArray.Length; n++)
                            {
                                // Finds the loaded screen that holds the target cell.
                                if (screenRects.activeScreenArray[n].i == activeBlockRef[0] && screenRects.activeScreenArray[n].j == activeBlockRef[1])
                                {
                                    // Never places a block over the player's own body.
                                    if (boundingRect.Intersects(screenRects.activeScreenArray[n].screenBlockRects[activeBlockRef[2], activeBlockRef[3]]) == false)
                                    {
                                        //If the world block is already a float block or not air, return
                                        if (world.getScreenRef(activeBlockRef[0], activeBlockRef[1]) == ID.nonInteractableScreen || world.getBlockTypePlayerHit(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 0) != 0)
                                        {
                                            return;
                                        }

                                        // Refuses placement if an item in the target cell, or up
                                        // to two rows below and two columns left, overlaps the
                                        // target cell. Large items reach over cells they are not
                                        // stored in.
                                        for (int k = 0; k <= 2; k++)
                                        {
                                            for (int l = 0; l >= -2; l--)
                                            {
                                                int temp = world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] + l, 1);
                                                if (temp > 0)
                                                {
                                                    itemCollisionBlock.reallocate(temp, activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] + l);
                                                    if (itemCollisionBlock.getRect.Intersects(screenRects.activeScreenArray[n].screenBlockRects[activeBlockRef[2], activeBlockRef[3]]))
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                        }


                                        // Set before addBlockArray, so a held trigger stays
                                        // unlocked and keeps placing.
                                        placingBlock = true;
                                        addBlockArray(screenRects, inventory, world);

                                        if (activeItem > 10) //placeholder for transparent set blocks
                                        {
                                            Game1.screenRects.updateAmbientLightingSingleBlock(this, n);
                                        }


                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            drawHelp = true;
                        }
                    }
                    else if (activeItem < ID.emptyBackgroundLayer)
                    {
                        //Arrange blocks
                        if (actionGuide.active == true)
                        {
                            for (int n = 0; n < screenRects.activeScreenArray.Length; n++)
                            {
                                if (screenRects.activeScreenArray[n].i == activeBlockRef[0] && screenRects.activeScreenArray[n].j == activeBlockRef[1])
                                {
                                    // Loads the item into the scratch block at the target to get
                                    // its real rectangle and connection rule.
                                    itemPlacementBlock.reallocate(activeItem, activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3]);

                                    // Size in cells: heightMod counts extra rows upward and
                                    // widthMod the columns to the right, so an 80 by 120 item with
                                    // 40-pixel blocks gives 2 and 2. The target is the item's
                                    // bottom-left cell, so it covers rows k - heightMod to k.
                                    int itemHeightMod = (itemPlacementBlock.getRect.Height / Game1.blockY) - 1;
                                    if (itemHeightMod < 0)
                                        itemHeightMod = 0;
                                    int itemWidthMod = (itemPlacementBlock.getRect.Width / Game1.blockX);
                                    if (itemWidthMod == 0)
                                        itemWidthMod = 1;

                                    //3 blocks in which you are checking if their are blocks in the way - set
                                    for (int k = -itemHeightMod; k < 1; k++)
                                    {

                                        for (int l = 0; l < itemWidthMod; l++)
                                        {
                                            // Every cell the item covers must have an empty front
                                            // layer.
                                            if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] + l) != 0)
                                            {
                                                return;
                                            }
                                        }
                                    }

                                    //Check for connectivity based upon connection type for orientation and placement
                                    switch (itemPlacementBlock.connectionType)
                                    {
                                        // A standing item needs an item platform flush under it
                                        // or, failing that, a front collision code of 2 or more
                                        // under every column.
                                        case ItemBlock.ConnectionType.floor:
                                            //if not a platform, checking for support infrastructure
                                            if (checkForItemPlatform() == false)
                                            {
                                                for (int l = 0; l < itemWidthMod; l++)
                                                {
                                                    if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + 1, activeBlockRef[3] + l) < 2)
                                                        return;
                                                }
                                            }
                                            break;

                                        // Needs solid blocks along the item's full height in the
                                        // column to its left.
                                        case ItemBlock.ConnectionType.leftWall:
                                            for (int k = -itemHeightMod; k < 1; k++)
                                            {
                                                if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] - 1) != 2)
                                                {
                                                    return;
                                                }
                                            }
                                            break;

                                        // Checks the column at l + 1 along the item's full height.
                                        case ItemBlock.ConnectionType.rightWall:

                                            for (int k = -itemHeightMod; k < 1; k++)
                                            {
                                                if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] + 1) != 2)
                                                {
                                                    return;
                                                }
                                            }
                                            break;

                                        // Tries the left side first and falls back to the column
                                        // just past the item's width on the right.
                                        case ItemBlock.ConnectionType.eitherWall:
                                            bool leftOK = true;
                                            for (int k = -itemHeightMod; k < 1; k++)
                                            {
                                                if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] - 1) != 2)
                                                {
                                                    leftOK = false;
                                                }
                                            }
                                            if (leftOK == false)
                                            {
                                                for (int k = -itemHeightMod; k < 1; k++)
                                                {
                                                    if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] + itemWidthMod) != 2)
                                                    {
                                                        return;
                                                    }
                                                }
                                            }
                                            break;

                                        // Needs solid blocks in the row above every column.
                                        case ItemBlock.ConnectionType.ceiling:
                                            for (int l = 0; l < itemWidthMod; l++)
                                            {
                                                if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] - 1, activeBlockRef[3] + l) != 2)
                                                {
                                                    return;
                                                }
                                            }
                                            break;

                                        // Accepts, in this order, a platform under it, a floor, a
                                        // left wall, a right wall or a ceiling. If none of these
                                        // apply, it still accepts a background block behind the
                                        // cell, and refuses only when that is missing too.
                                        case ItemBlock.ConnectionType.all:
                                            //Platform above floor precedence
                                            bool allOK = checkForItemPlatform();
                                            //Floor
                                            if (allOK == false)
                                            {
                                                allOK = true;
                                                for (int l = 0; l < itemWidthMod; l++)
                                                {
                                                    if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + 1, activeBlockRef[3] + l) < 2)
                                                    {
                                                        allOK = false;
                                                    }
                                                }
                                                if (allOK == false)
                                                {
                                                    allOK = true;
                                                    for (int k = -itemHeightMod; k < 1; k++)
                                                    {
                                                        if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] - 1) != 2)
                                                        {
                                                            allOK = false;
                                                        }
                                                    }
                                                    if (allOK == false)
                                                    {
                                                        allOK = true;
                                                        for (int k = -itemHeightMod; k < 1; k++)
                                                        {
                                                            if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] + 1) != 2)
                                                            {
                                                                allOK = false;
                                                            }
                                                        }
                                                        if (allOK == false)
                                                        {
                                                            allOK = true;
                                                            for (int l = 0; l < itemWidthMod; l++)
                                                            {
                                                                if (world.getFrontBlockCollisionType(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] - 1, activeBlockRef[3] + l) != 2)
                                                                {
                                                                    allOK = false;
                                                                }
                                                            }
                                                            if (allOK == false)
                                                            {
                                                                allOK = true;
                                                                if (world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 2) == 0)
                                                                {
                                                                    return;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            break;

                                        // Needs a background block at the cell.
                                        case ItemBlock.ConnectionType.rear:
                                            if (world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 2) == 0)
                                            {
                                                return;
                                            }
                                            break;

                                        case ItemBlock.ConnectionType.none:
                                            break;
                                    }

                                    // Finally refuses if any existing item nearby overlaps the new
                                    // item's rectangle. The search spans heightMod rows above and
                                    // below and from four columns left to two past the width, so
                                    // columns l - 4 to l + 4 for a two-wide item.
                                    for (int k = -itemHeightMod; k <= itemHeightMod; k++)
                                    {

                                        for (int l = -4; l <= itemWidthMod+2; l++) 
                                        {
                                            int temp = world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] + l, 1);
                                            if (temp > 0)
                                            {
                                                itemCollisionBlock.reallocate(temp, activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + k, activeBlockRef[3] + l);
                                                if (itemCollisionBlock.getRect.Intersects(itemPlacementBlock.getRect))
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    placingBlock = true;
                                    addBlockArray(screenRects, inventory, world);
                                    // Item placement can change lighting, so static lighting is
                                    // rebuilt and the carried light is read again.
                                    Game1.screenRects.updateStaticLighting();
                                    changeLightStrength();
                                }
                            }

                        }
                        else
                        {
                            drawHelp = true;
                        }
                    }
                    else if (activeItem < ID.emptyMechanicLayer)
                    {
                        // Background pieces only go on interactable screens, into an empty
                        // background cell.
                        if (actionGuide.active == true)
                        {
                            //World type array addition
                            if (world.getScreenRef(activeBlockRef[0], activeBlockRef[1]) != ID.nonInteractableScreen && world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 2) == 0)
                            {
                                placingBlock = true;
                                addBlockArray(screenRects, inventory, world);
                            }
                        }
                        else
                        {
                            drawHelp = true;
                        }
                    }
                    else if (activeItem < 1024)
                    {
                        // Mechanic pieces use layer 3 and likewise need that cell empty on an
                        // interactable screen.
                        if (actionGuide.active == true)
                        {
                            //World type array addition
                            if (world.getScreenRef(activeBlockRef[0], activeBlockRef[1]) != ID.nonInteractableScreen && world.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2], activeBlockRef[3], 3) == 0)
                            {
                                placingBlock = true;
                                addBlockArray(screenRects, inventory, world);
                            }
                        }
                        else
                        {
                            drawHelp = true;
                        }
                    }
                    else if (activeItem <= ID.lastWeapon)
                    {
                        //Item
                        if (leftTriggerActive == true && activeWeaponRight.getWeaponActive == false)
                        {
                            // A swing in one hand is refused while the other hand's weapon is
                            // active; eye frame 2 shows for one second.
                            changeEyeAnimation(2, 1000);
                            activeWeaponLeft.useWeapon(this);
                            usingLeftWeapon = true; //Because useWeapon sets IsActive before can check which hand is on it
                            if (actionGuide.active == true)
                            {
                                // Hits the targeted block when a target exists, or the auto-aimed
                                // one when auto-aim is on.
                                screenRects.hitBlock(this, activeWeaponLeft);
                            }
                            else
                            {
                                if (actionGuide.autoAim == true)
                                {
                                    screenRects.hitBlock(this, activeWeaponLeft);
                                }
                            }
                        }
                        else if (rightTriggerActive == true && activeWeaponLeft.getWeaponActive == false)
                        {
                            changeEyeAnimation(2, 1000);
                            activeWeaponRight.useWeapon(this);
                            usingLeftWeapon = false; //Because useWeapon sets IsActive before can check which hand is on it
                            if (actionGuide.active == true)
                            {
                                screenRects.hitBlock(this, activeWeaponRight);
                            }
                            else
                            {
                                if (actionGuide.autoAim == true)
                                {
                                    screenRects.hitBlock(this, activeWeaponRight);
                                }
                            }
                        }
                    }
                }
            }

            //An exception, if no weapon is active and the player is holding a trigger for an item, but can't use it
            if ((rightTriggerActive == true || leftTriggerActive == true))
            {
                // Starts a swing only once per press: no weapon busy, no swing running and not
                // locked.
                if (activeWeaponLeft.getWeaponActive == false && activeWeaponRight.getWeaponActive == false && nonWeaponAction == false && disableAction == false)
                {
                    nonWeaponAction = true;
                    nonWeaponActionLeftHand = leftTriggerActive;
                    //Transition the weapon the and rotate it back and forth - shaking the hand
                    if (nonWeaponActionLeftHand == true)
                    {
                        if (headFlip == SpriteEffects.None)
                        {
                            // Starting angles of ±3 radians; updateTorsoAnimation then turns the
                            // arm 0.25 a frame until it reaches ±6 or 0, 12 frames in every case.
                            armRotation = 3;
                        }
                        else
                        {
                            rearArmRotation = -3;
                        }
                    }
                    else
                    {
                        if (headFlip == SpriteEffects.None)
                        {
                            rearArmRotation = -3;
                        }
                        else
                        {
                            armRotation = 3;
                        }
                    }
                    //Snaps the arm into setting position on presss
                    if (placingItemLeft.texture != null)
                    {
                        // Integer math, so a 30-pixel arm gives 30 / 5 * 4 = 24. A quarter turn
                        // (π/2) is added to the arm angle to point along the arm.
                        hypotenuse = torsoArmour.appendageTexture.Height / 5 * 4;
                        placingItemLeftVect.X = armVect.X + (float)(Math.Cos(armRotation + 1.57079633) * hypotenuse);
                        placingItemLeftVect.Y = armVect.Y + (float)(Math.Sin(armRotation + 1.57079633) * hypotenuse);
                    }
                }

                // A placed block leaves the action unlocked, so holding the trigger keeps placing;
                // any other press locks until the triggers are released.
                if (placingBlock == false)
                {
                    disableAction = true; //disable action is reset the left pull trigger is released
                }
            }
        }

        /// <summary>
        /// True when an item-layer platform lies flush under the item being placed and spans its
        /// full width. Here the outer variable l steps rows 1 to 4 below the target and k steps
        /// columns 0 to 4 to the left.
        /// </summary>
        private bool checkForItemPlatform()
        {
            for (int l = 1; l <= 4; l++)
            {
                for (int k = -4; k <= 0; k++)
                {
                    int temp = Game1.gameWorld.getBlockReference(activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + l, activeBlockRef[3] + k, 1);
                    if (temp > 0)
                    {
                        itemCollisionBlock.reallocate(temp, activeBlockRef[0], activeBlockRef[1], activeBlockRef[2] + l, activeBlockRef[3] + k);
                        if (itemCollisionBlock.type == ItemBlock.BlockType.platform)
                        {
                            if (itemCollisionBlock.getRect.Y == itemPlacementBlock.getRect.Bottom && itemCollisionBlock.getRect.X <= itemPlacementBlock.getRect.X && itemCollisionBlock.getRect.Right >= itemPlacementBlock.getRect.Right)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        #region Player Animations - movemnet and head aim, rotations
        /// <summary>
        /// Chooses poses, advances the leg, torso and eye cycles, then aims the head. It runs after
        /// collision, so the rectangles already match the new position.
        /// </summary>
        private void PlayerAnimation(GameTime gameTime)
        {
            playerInputAnimationSelection();
            animatePlayer(gameTime);
            rotateHead();
        }

        /// <summary>
        /// The legs follow motion and floor contact. The torso follows the legs unless both
        /// triggers are past half, and any active weapon or swing forces the action pose. Facing
        /// from the stick is applied last.
        /// </summary>
        public void playerInputAnimationSelection()
        {
            // Outside normal play the legs show standing still, even if movement was set earlier.
            if (state > 1)
                movementVect.X = 0;

            if (Math.Abs(movementVect.X) > 0.5 && isOnFloor == true)
            {
                legAnimationType = AnimationType.walking;

                // True unless both triggers are past half, so the torso keeps its previous pose
                // only while both are held.
                if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Left < 0.5 || Game1.controllingPlayers.current[multiplayerindex].Triggers.Right < 0.5)
                {
                    animationType = AnimationType.walking;
                }
            }
            else if (isOnFloor == false)
            {
                legAnimationType = AnimationType.jumping;
                if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Left < 0.5 || Game1.controllingPlayers.current[multiplayerindex].Triggers.Right < 0.5)
                {
                    animationType = AnimationType.jumping;
                }
            }
            else if (isOnFloor == true)
            {
                legAnimationType = AnimationType.stationary;

                if (Game1.controllingPlayers.current[multiplayerindex].Triggers.Left < 0.5 || Game1.controllingPlayers.current[multiplayerindex].Triggers.Right < 0.5)
                {
                    animationType = AnimationType.stationary;
                }
            }

            if (activeWeaponLeft.getWeaponActive == true || activeWeaponRight.getWeaponActive == true || nonWeaponAction == true)
            {
                animationType = AnimationType.action;
            }
            
            orientatePlayer();
        }

        public void animatePlayer(GameTime gameTime)
        {
            updateLegAnimation(gameTime);
            updateTorsoAnimation(gameTime);
            updateEyeAnimation(gameTime);
        }

        /// <summary>
        /// Milliseconds per leg frame: 48, so an eight-frame walk cycle lasts 384 ms.
        /// </summary>
        private float getAnimationSpeed()
        {
            return 48; //this is based upon blocks per second *8 frames(count of frames for sprite sheet) per block
        }

        /// <summary>
        /// Sets leg frame, leg rotations and boot positions for the leg pose. Walking advances one
        /// frame every 48 ms and bobs the head down by up to 4 pixels; updatePosition rebuilds the
        /// head rectangle each frame, so the bob does not build up. Swimming runs its own
        /// eight-frame kick with the rear leg out of phase.
        /// </summary>
        private void updateLegAnimation(GameTime gameTime)
        {
            switch (legAnimationType)
            {
                case AnimationType.stationary:
                    // Frame 8 is the standing pose.
                    legFrame = 8;
                    legRotation = 0;
                    rearLegRotation = 0;
                    bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.75f) : torsoRect.Center.X - baseBoots.texture.Width * 0.25f;
                    bootVect.Y = position.Y - baseBoots.texture.Height;
                    rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.25f : (torsoRect.Center.X - baseBoots.texture.Width * 0.75f);
                    rearBootVect.Y = bootVect.Y;
                    break;

                case AnimationType.walking:
                    legCount -= gameTime.ElapsedGameTime.Milliseconds;
                    if (legCount < 0)
                    {
                        legFrame += 1;
                        if (legFrame > 7)
                            legFrame = 0;
                        legCount = getAnimationSpeed();

                        // legRotation still holds the previous frame's pose here, and it is 0 in
                        // frames 2 and 6. A footstep therefore plays when leaving those frames,
                        // twice per cycle, and on the first step from standing.
                        if (legRotation == 0) //If the player is grounded, as the leg rotation will always hit 0 just before two floor cycles
                        {
                            movementSound.Pitch = (movementPitchUP == true ? 0 : 0.25f); //Peak the sound up and down, with a small base
                            movementPitchUP = !movementPitchUP; //Toggle bool
                            movementSound.Play();
                        }

                    }

                    // Resets a frame left out of range by another pose, such as frame 8 from
                    // standing.
                    if (legFrame < 0 || legFrame > 7)
                    {
                        legFrame = 0;
                        legCount = getAnimationSpeed();
                    }

                    if (legFrame == 0)
                    {
                        headRect.Y += 4;
                        headArmourRect.Y += 4;
                        // Rotations and boot offsets mirror with flip, so the stride looks the
                        // same in both directions.
                        legRotation = flip == 0 ? -0.5f : 0.5f;
                        //head up and forwards
                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.0f) : torsoRect.Center.X - baseBoots.texture.Width * 1.0f;
                        bootVect.Y = position.Y - baseBoots.texture.Height;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 1.0f : (torsoRect.Center.X - baseBoots.texture.Width * 0.0f);
                        rearBootVect.Y = position.Y - baseBoots.texture.Height - 3;
                    }
                    else if (legFrame == 1)
                    {
                        headRect.Y += 2;
                        headArmourRect.Y += 2;
                        legRotation = flip == 0 ? -0.25f : 0.25f;
                        //head up and forwards
                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.25f) : torsoRect.Center.X - baseBoots.texture.Width * 0.75f;
                        bootVect.Y = position.Y - baseBoots.texture.Height;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.75f : (torsoRect.Center.X - baseBoots.texture.Width * 0.25f);
                        rearBootVect.Y = position.Y - baseBoots.texture.Height - 6;
                    }
                    else if (legFrame == 2)
                    {
                        legRotation = flip == 0 ? 0.0f : 0.0f;
                        //head up and forwards
                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.5f) : torsoRect.Center.X - baseBoots.texture.Width * 0.5f;
                        bootVect.Y = position.Y - baseBoots.texture.Height;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.5f : (torsoRect.Center.X - baseBoots.texture.Width * 0.5f);
                        rearBootVect.Y = position.Y - baseBoots.texture.Height - 3;
                    }
                    else if (legFrame == 3)
                    {
                        headRect.Y += 2;
                        headArmourRect.Y += 2;
                        legRotation = flip == 0 ? 0.25f : -0.25f;

                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.75f) : torsoRect.Center.X - baseBoots.texture.Width * 0.25f;
                        bootVect.Y = position.Y - baseBoots.texture.Height;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.25f : (torsoRect.Center.X - baseBoots.texture.Width * 0.75f);
                        rearBootVect.Y = position.Y - baseBoots.texture.Height;
                    }
                    else if (legFrame == 4)
                    {
                        headRect.Y += 4;
                        headArmourRect.Y += 4;
                        legRotation = flip == 0 ? 0.5f : -0.5f;

                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 1.0f) : torsoRect.Center.X - baseBoots.texture.Width * 0.0f;
                        bootVect.Y = position.Y - baseBoots.texture.Height - 3;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.0f : (torsoRect.Center.X - baseBoots.texture.Width * 1.0f);
                        rearBootVect.Y = position.Y - baseBoots.texture.Height;
                    }
                    else if (legFrame == 5)
                    {
                        headRect.Y += 2;
                        headArmourRect.Y += 2;
                        legRotation = flip == 0 ? 0.25f : -0.25f;
                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.75f) : torsoRect.Center.X - baseBoots.texture.Width * 0.25f;
                        bootVect.Y = position.Y - baseBoots.texture.Height - 6;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.25f : (torsoRect.Center.X - baseBoots.texture.Width * 0.75f);
                        rearBootVect.Y = position.Y - baseBoots.texture.Height;
                    }
                    else if (legFrame == 6)
                    {
                        legRotation = flip == 0 ? 0.0f : 0.0f;
                        //head up and forwards
                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.5f) : torsoRect.Center.X - baseBoots.texture.Width * 0.5f;
                        bootVect.Y = position.Y - baseBoots.texture.Height - 3;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.5f : (torsoRect.Center.X - baseBoots.texture.Width * 0.5f);
                        rearBootVect.Y = position.Y - baseBoots.texture.Height;
                    }
                    else if (legFrame == 7)
                    {
                        headRect.Y += 2;
                        headArmourRect.Y += 2;
                        legRotation = flip == 0 ? -0.25f : 0.25f;
                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.25f) : torsoRect.Center.X - baseBoots.texture.Width * 0.75f;
                        bootVect.Y = position.Y - baseBoots.texture.Height;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.75f : (torsoRect.Center.X - baseBoots.texture.Width * 0.25f);
                        rearBootVect.Y = position.Y - baseBoots.texture.Height;
                    }
                    // The rear leg always mirrors the front leg during the walk.
                    rearLegRotation = -legRotation;
                    break;

                case AnimationType.jumping:
                    if (isInWater == false)
                    {
                        // Out of water, the legs hold one split pose in the air.
                        legFrame = 0;
                        legRotation = flip == 0 ? 0.25f : -0.25f;
                        rearLegRotation = -legRotation;
                        bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 1.0f) : torsoRect.Center.X - baseBoots.texture.Width * 0.0f;
                        bootVect.Y = position.Y - baseBoots.texture.Height;
                        rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.0f : (torsoRect.Center.X - baseBoots.texture.Width * 1.0f);
                        rearBootVect.Y = bootVect.Y;
                    }
                    else
                    {
                        //Make leg rotation oscillate back and forth faster and sloshier
                        legCount -= gameTime.ElapsedGameTime.Milliseconds;
                        if (legCount < 0)
                        {
                            legFrame += 1;
                            legCount = getAnimationSpeed();
                        }

                        if (legFrame < 0 || legFrame > 7)
                        {
                            legFrame = 0;
                            legCount = getAnimationSpeed();
                        }

                        if (legFrame < 0 || legFrame > 7)
                        {
                            legFrame = 0;
                            legCount = getAnimationSpeed();
                        }

                        if (legFrame == 0)
                        {
                            legRotation = flip == 0 ? 0.25f : -0.25f;
                            //head up and forwards
                            //changed to be relative to torssorect
                            bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.25f) : torsoRect.Center.X + baseBoots.texture.Width * 0.25f - baseBoots.texture.Width;
                            bootVect.Y = position.Y - baseBoots.texture.Height;
                            rearLegRotation = flip == 0 ? 1.25f : -1.25f;
                            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 1.25f : (torsoRect.Center.X + baseBoots.texture.Width * 1.25f - baseBoots.texture.Width);
                            rearBootVect.Y = position.Y - baseBoots.texture.Height - 6;
                        }
                        else if (legFrame == 1)
                        {
                            legRotation = flip == 0 ? 0.5f : -0.5f;
                            bootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.5f : torsoRect.Center.X + baseBoots.texture.Width * 0.5f - baseBoots.texture.Width;
                            bootVect.Y = position.Y - baseBoots.texture.Height;
                            rearLegRotation = flip == 0 ? 1.0f : -1.0f;
                            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 1.0f : torsoRect.Center.X + baseBoots.texture.Width * 1.0f - baseBoots.texture.Width;
                            rearBootVect.Y = position.Y - baseBoots.texture.Height - 3;
                        }
                        else if (legFrame == 2)
                        {
                            legRotation = flip == 0 ? 0.75f : -0.75f;

                            bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.75f) : torsoRect.Center.X + baseBoots.texture.Width * 0.75f - baseBoots.texture.Width;
                            bootVect.Y = position.Y - baseBoots.texture.Height;
                            rearLegRotation = flip == 0 ? 0.75f : -0.75f;
                            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.75f : (torsoRect.Center.X + baseBoots.texture.Width * 0.75f - baseBoots.texture.Width);
                            rearBootVect.Y = position.Y - baseBoots.texture.Height;
                        }
                        else if (legFrame == 3)
                        {
                            legRotation = flip == 0 ? 1.0f : -1.0f;

                            bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 1.0f) : torsoRect.Center.X + baseBoots.texture.Width * 1.0f - baseBoots.texture.Width;
                            bootVect.Y = position.Y - baseBoots.texture.Height - 3;
                            rearLegRotation = flip == 0 ? 0.5f : -0.5f;
                            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.5f : torsoRect.Center.X + baseBoots.texture.Width * 0.5f - baseBoots.texture.Width;
                            rearBootVect.Y = position.Y - baseBoots.texture.Height;
                        }
                        else if (legFrame == 4)
                        {
                            legRotation = flip == 0 ? 1.25f : -1.25f;

                            bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 1.25f) : torsoRect.Center.X + baseBoots.texture.Width * 1.25f - baseBoots.texture.Width;
                            bootVect.Y = position.Y - baseBoots.texture.Height - 6;
                            rearLegRotation = flip == 0 ? 0.25f : -0.25f;
                            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.25f : torsoRect.Center.X + baseBoots.texture.Width * 0.25f - baseBoots.texture.Width;
                            rearBootVect.Y = position.Y - baseBoots.texture.Height;
                        }
                        else if (legFrame == 5)
                        {
                            legRotation = flip == 0 ? 1.0f : -1.0f;

                            bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 1.0f) : torsoRect.Center.X + baseBoots.texture.Width * 1.0f - baseBoots.texture.Width;
                            bootVect.Y = position.Y - baseBoots.texture.Height - 3;
                            rearLegRotation = flip == 0 ? 0.5f : -0.5f;
                            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.5f : torsoRect.Center.X + baseBoots.texture.Width * 0.5f - baseBoots.texture.Width;
                            rearBootVect.Y = position.Y - baseBoots.texture.Height;
                        }
                        else if (legFrame == 6)
                        {
                            legRotation = flip == 0 ? 0.75f : -0.75f;

                            bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.75f) : torsoRect.Center.X + baseBoots.texture.Width * 0.75f - baseBoots.texture.Width;
                            bootVect.Y = position.Y - baseBoots.texture.Height;
                            rearLegRotation = flip == 0 ? 0.75f : -0.75f;
                            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.75f : torsoRect.Center.X + baseBoots.texture.Width * 0.75f - baseBoots.texture.Width;
                            rearBootVect.Y = position.Y - baseBoots.texture.Height;
                        }
                        else if (legFrame == 7)
                        {
                            legRotation = flip == 0 ? 0.5f : -0.5f;
                            bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.5f) : torsoRect.Center.X + baseBoots.texture.Width * 0.5f - baseBoots.texture.Width;
                            bootVect.Y = position.Y - baseBoots.texture.Height;
                            rearLegRotation = flip == 0 ? 1.0f : -1.0f;
                            rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 1.0f : torsoRect.Center.X + baseBoots.texture.Width * 1.0f - baseBoots.texture.Width;
                            rearBootVect.Y = position.Y - baseBoots.texture.Height - 3;
                        }
                    }
                    break;

                // The legs stay planted during an action.
                case AnimationType.action:
                    legFrame = 0;
                    bootVect.X = flip == 0 ? (torsoRect.Center.X - baseBoots.texture.Width * 0.75f) : torsoRect.Center.X - baseBoots.texture.Width * 0.25f;
                    bootVect.Y = position.Y - baseBoots.texture.Height;
                    rearBootVect.X = flip == 0 ? torsoRect.Center.X - baseBoots.texture.Width * 0.25f : (torsoRect.Center.X - baseBoots.texture.Width * 0.75f);
                    rearBootVect.Y = bootVect.Y;
                    break;
            }
        }

        /// <summary>
        /// Sets torso frame, arm rotations and arm pivots for the torso pose. Walking swings the
        /// arms opposite each other in step with legFrame and slides their pivots a few pixels.
        /// Swimming matches the kick. The action case advances and ends a non-weapon swing.
        /// </summary>
        private void updateTorsoAnimation(GameTime gameTime)
        {
            switch (animationType)
            {
                case AnimationType.stationary:
                    torsoFrame = 8;
                    armRotation = 0;
                    rearArmRotation = 0;
                    armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4 : torsoRect.Center.X - 3;
                    armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 3 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4;
                    rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    break;

                case AnimationType.walking:
                    // Reads legFrame, so updateLegAnimation must run first in the same frame.
                    torsoFrame = legFrame;
                    if (torsoFrame == 0)
                    {
                        armRotation = headFlip == 0 ? 0.5f : -0.5f;
                        rearArmRotation = headFlip == 0 ? -0.5f : 0.5f;
                        //different placement
                        armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4 : torsoRect.Center.X - 2;
                        armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                        rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 3 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4;
                        rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    }
                    else if (torsoFrame == 1)
                    {
                        armRotation = headFlip == 0 ? 0.25f : -0.25f;
                        rearArmRotation = headFlip == 0 ? -0.25f : 0.25f;
                        armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 6 : torsoRect.Center.X - 4;
                        armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                        rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 4 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 6;
                        rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    }
                    else if (torsoFrame == 2)
                    {
                        armRotation = headFlip == 0 ? 0 : 0;
                        rearArmRotation = headFlip == 0 ? 0 : 0;
                        armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 8 : torsoRect.Center.X - 6;
                        armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                        rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 5 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 8;
                        rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    }
                    else if (torsoFrame == 3)
                    {
                        armRotation = headFlip == 0 ? -0.25f : 0.25f;
                        rearArmRotation = headFlip == 0 ? 0.25f : -0.25f;
                        armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 10 : torsoRect.Center.X - 8;
                        armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                        rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 6 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 10;
                        rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    }
                    else if (torsoFrame == 4)
                    {
                        armRotation = headFlip == 0 ? -0.5f : 0.5f;
                        rearArmRotation = headFlip == 0 ? 0.5f : -0.5f;
                        armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 12 : torsoRect.Center.X - 10;
                        armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                        rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 7 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 12;
                        rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    }
                    else if (torsoFrame == 5)
                    {
                        armRotation = headFlip == 0 ? -0.25f : 0.25f;
                        rearArmRotation = headFlip == 0 ? 0.25f : -0.25f;
                        armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 10 : torsoRect.Center.X - 8;
                        armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                        rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 6 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 10;
                        rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    }
                    else if (torsoFrame == 6)
                    {
                        armRotation = headFlip == 0 ? 0 : 0;
                        rearArmRotation = headFlip == 0 ? 0 : 0;
                        armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 8 : torsoRect.Center.X - 6;
                        armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                        rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 5 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 8;
                        rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    }
                    else if (torsoFrame == 7)
                    {
                        armRotation = headFlip == 0 ? 0.25f : -0.25f;
                        rearArmRotation = headFlip == 0 ? -0.25f : 0.25f;
                        armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 6 : torsoRect.Center.X - 4;
                        armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                        rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 4 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 6;
                        rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    }
                    break;

                case AnimationType.jumping:
                    // Frame 9 is the airborne pose, with the arms raised to ±2 radians.
                    torsoFrame = 9;
                    if (isInWater == false)
                    {
                        armRotation = headFlip == 0 ? 2 : -2;
                        rearArmRotation = -armRotation;
                    }
                    else
                    {
                        // In water the arms follow the kick frame, sweeping between 1.0 and 1.5
                        // radians while the head bobs.
                        torsoFrame = legFrame;

                        if (torsoFrame == 0)
                        {
                            headRect.Y += 4;
                            headArmourRect.Y += 4;
                            armRotation = headFlip == 0 ? 1.5f : -1.5f;
                            rearArmRotation = headFlip == 0 ? -1.5f : 1.5f;
                        }
                        else if (torsoFrame == 1)
                        {
                            headRect.Y += 2;
                            headArmourRect.Y += 2;
                            armRotation = headFlip == 0 ? 1.375f : -1.375f;
                            rearArmRotation = headFlip == 0 ? -1.375f : 1.375f;
                        }
                        else if (torsoFrame == 2)
                        {
                            armRotation = headFlip == 0 ? 1.25f : -1.25f;
                            rearArmRotation = headFlip == 0 ? -1.25f : 1.25f;
                        }
                        else if (torsoFrame == 3)
                        {
                            headRect.Y += 2;
                            headArmourRect.Y += 2;
                            armRotation = headFlip == 0 ? 1.125f : -1.125f;
                            rearArmRotation = headFlip == 0 ? -1.125f : 1.125f;
                        }
                        else if (torsoFrame == 4)
                        {
                            headRect.Y += 4;
                            headArmourRect.Y += 4;
                            armRotation = headFlip == 0 ? 1.0f : -1.0f;
                            rearArmRotation = headFlip == 0 ? -1.0f : 1.0f;
                        }
                        else if (torsoFrame == 5)
                        {
                            headRect.Y += 2;
                            headArmourRect.Y += 2;
                            armRotation = headFlip == 0 ? 1.125f : -1.125f;
                            rearArmRotation = headFlip == 0 ? -1.125f : 1.125f;
                        }
                        else if (torsoFrame == 6)
                        {
                            armRotation = headFlip == 0 ? 1.25f : -1.25f;
                            rearArmRotation = headFlip == 0 ? -1.25f : 1.25f;

                        }
                        else if (torsoFrame == 7)
                        {
                            headRect.Y += 2;
                            headArmourRect.Y += 2;
                            armRotation = headFlip == 0 ? 1.375f : -1.375f;
                            rearArmRotation = headFlip == 0 ? -1.375f : 1.375f;
                        }
                    }
                    armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4 : torsoRect.Center.X - 3;
                    armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);

                    rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 3 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4;
                    rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    break;

                case AnimationType.action:
                    torsoFrame = legFrame;
                    if (nonWeaponAction == true)
                    {
                        if (nonWeaponActionLeftHand == true)
                        {
                            //headFlip facing right and set to left hand
                            if (headFlip == SpriteEffects.None)
                            {
                                armRotation += 0.25f;
                                placingItemLeftVect.X = armVect.X + (float)(Math.Cos(armRotation + 1.57079633) * hypotenuse);
                                placingItemLeftVect.Y = armVect.Y + (float)(Math.Sin(armRotation + 1.57079633) * hypotenuse);
                                // A left-hand swing facing right runs from 3 to 6 radians; the
                                // carried item follows the hand a quarter turn ahead of the arm.
                                if (armRotation >= 6)
                                {
                                    nonWeaponAction = false;
                                }
                            }
                            else
                            {
                                rearArmRotation -= 0.25f;
                                placingItemLeftVect.X = rearArmVect.X + (float)(Math.Cos(rearArmRotation + 1.57079633) * hypotenuse);
                                placingItemLeftVect.Y = rearArmVect.Y + (float)(Math.Sin(rearArmRotation + 1.57079633) * hypotenuse);
                                if (rearArmRotation <= -6)
                                {
                                    nonWeaponAction = false;
                                }
                            }
                        }
                        else
                        {
                            //headFlip faces right and using right hand
                            if (headFlip == SpriteEffects.None)
                            {
                                rearArmRotation += 0.25f;
                                placingItemRightVect.X = rearArmVect.X + (float)(Math.Cos(rearArmRotation + 1.57079633) * hypotenuse);
                                placingItemRightVect.Y = rearArmVect.Y + (float)(Math.Sin(rearArmRotation + 1.57079633) * hypotenuse);
                                // A right-hand swing facing right runs from -3 up to 0.
                                if (rearArmRotation >= 0)
                                {
                                    nonWeaponAction = false;
                                }
                            }
                            else
                            {
                                armRotation -= 0.25f;
                                placingItemRightVect.X = armVect.X + (float)(Math.Cos(armRotation + 1.57079633) * hypotenuse);
                                placingItemRightVect.Y = armVect.Y + (float)(Math.Sin(armRotation + 1.57079633) * hypotenuse);
                                if (armRotation <= -0)
                                {
                                    nonWeaponAction = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // During a weapon action both arms are reset to a rotation of 0.
                        armRotation = headFlip == 0 ? 0.0f : 0.0f;
                        rearArmRotation = -armRotation;
                    }

                    armVect.X = headFlip == 0 ? (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4 : torsoRect.Center.X - 3;
                    armVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);

                    rearArmVect.X = headFlip == 0 ? torsoRect.Center.X - 3 : (torsoRect.Center.X - baseTorso.appendageTexture.Width) + 4;
                    rearArmVect.Y = torsoRect.Y + (torsoRect.Height * 0.25f);
                    break;
            }
        }

        /// <summary>
        /// Alternates between frame 1, held 160 ms, and a mood frame held a random 160 to 2999 ms:
        /// 4 while placing blocks, 6 in water, otherwise 0. eyesSource moves to the frame's X
        /// offset, so frame 4 with 40-pixel frames starts at 160.
        /// </summary>
        private void updateEyeAnimation(GameTime gameTime)
        {
            eyeCount -= gameTime.ElapsedGameTime.Milliseconds;
            if (eyeCount <= 0)
            {
                if (eyeAnimation == 1)
                {
                    eyeCount = Game1.random.Next(160, 3000);
                    if (placingBlock == true)
                    {
                        eyeAnimation = 4;
                    }
                    else if (isInWater)
                    {
                        eyeAnimation = 6;
                    }
                    else
                    {
                        eyeAnimation = 0;
                    }
                }
                else
                {
                    eyeAnimation = 1;
                    eyeCount = 160;
                }
                eyesSource.X = eyesFrameWidth * eyeAnimation;
            }
        }

        /// <summary>
        /// Forces a frame for a given time. When it runs out the cycle shows frame 1, which then
        /// leads back to the normal mood frames.
        /// </summary>
        private void changeEyeAnimation(int animation, float time)
        {
            eyeCount = time;
            eyeAnimation = animation;
            eyesSource.X = eyesFrameWidth * eyeAnimation;
        }

        /// <summary>
        /// The left stick sets the leg facing, and a centred stick keeps the last one. Weapon
        /// facing follows the aim's horizontal sign, or the leg facing when that sign is zero.
        /// Nothing changes while the inventory is open.
        /// </summary>
        private void orientatePlayer()
        {
            //if the stick is more x based than y (whilst not in inventory)
            if (inventory.getInventoryActive == false)
            {
                if (Game1.controllingPlayers.current[multiplayerindex].ThumbSticks.Left.X < 0)
                {
                    flip = SpriteEffects.FlipHorizontally;
                }
                if (Game1.controllingPlayers.current[multiplayerindex].ThumbSticks.Left.X > 0)
                {
                    flip = SpriteEffects.None;
                }

                if (actionGuide.positionVect.X < 0)
                {
                    activeWeaponLeft.setOrientationLeft = true;
                    activeWeaponRight.setOrientationLeft = true;
                }
                else if (actionGuide.positionVect.X > 0)
                {
                    activeWeaponLeft.setOrientationLeft = false;
                    activeWeaponRight.setOrientationLeft = false;
                }
                else
                {
                    activeWeaponLeft.setOrientationLeft = flip == 0 ? false : true;
                    activeWeaponRight.setOrientationLeft = flip == 0 ? false : true;
                }
            }
        }

        /// <summary>
        /// Rotates the head, as well as checking if a weapon is active or not (not atm), based on the action guide position vector (can be aim vector), sets x bound limit for rotation on base weapon held
        /// </summary>
        private void rotateHead()
        {
            //Only when no weapon or action is in use
            if (inventory.getInventoryActive == false && activeWeaponLeft.getWeaponActive == false && activeWeaponRight.getWeaponActive == false && nonWeaponAction == false)
            {
                // Aim more than 0.5 to either side turns the head that way and tilts it toward the
                // aim; a mostly vertical aim levels the head and matches the leg facing. A zero
                // aim normalizes to NaN, fails both tests and also ends in the last branch.
                Vector2 tempVect = actionGuide.positionVect;
                tempVect.Normalize();
                if (tempVect.X > 0.5)
                {
                    headFlip = SpriteEffects.None;
                    // Screen Y grows downward, so Y is negated for an upward angle; aim (0.7,
                    // -0.7) gives atan2(0.7, 0.7) = π/4.
                    headRotation = (float)Math.Atan2(-tempVect.Y, tempVect.X);
                }
                else if (tempVect.X < -0.5)
                {
                    headFlip = SpriteEffects.FlipHorizontally;
                    headRotation = (float)Math.Atan2(tempVect.Y, -tempVect.X);
                }
                else
                {
                    headRotation = 0;
                    headFlip = flip;
                }
            }
        }

        /// <summary>
        /// Takes a raw direction in pixels. Beyond 20 to either side the head turns and tilts, an
        /// exact zero resets it, and anything in between keeps the previous head pose.
        /// </summary>
        public void weaponRotateHead(Vector2 direction)
        {
            if (direction.X > 20)
            {
                headFlip = SpriteEffects.None;
                headRotation = (float)Math.Atan2(direction.Y, direction.X);
            }
            else if (direction.X < -20)
            {
                headFlip = SpriteEffects.FlipHorizontally;
                headRotation = (float)Math.Atan2(-direction.Y, -direction.X);
            }
            else if (direction.X == 0 && direction.Y == 0)
            {
                headRotation = 0;
                headFlip = flip;
            }
        }
        #endregion
        #region Player Draw methods
        /// <summary>
        /// Draws player based upon active layer (equip or no)
        /// </summary>
        public void draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            // State 4 uses the sitting draw without held items, and state 5 follows the transport
            // phase. Any state not listed, such as 7, draws nothing here.
            switch (state)
            {
                case 0:
                    //Player is dead - draw the player normally, display death overlay state info
                    drawNormal(spriteBatch, font);
                    break;

                case 1:
                    //Draw normally, update according to input as well as inventory of items
                    drawNormal(spriteBatch, font);
                    break;

                case 2:
                    //Draw normally, do not update according to input but with a selection rectangle
                    drawNormal(spriteBatch, font);
                    break;

                case 3:
                    drawNormal(spriteBatch, font);
                    break;

                case 4:
                    //Draw the player's sitting animation appropriately
                    drawAlt(spriteBatch, font);
                    break;
                    
                case 5:
                    switch (transportState)
                    {
                        //Draw in the transport effect, the player is glowing, etc.
                        case 0:
                            drawNormal(spriteBatch, font);
                            break;
                        // Phases 1 and 3 flicker through drawTransport; phase 2 shows only the
                        // destination transporter, hiding the player.
                        case 1:
                            if (drawTransport)
                            {
                                drawNormal(spriteBatch, font);
                            }
                            break;
                        case 2:
                            itemPlacementBlock.draw(spriteBatch, Game1.cameraArray[multiplayerindex].getCameraArea, multiplayerindex);
                            break;
                        case 3:
                            itemPlacementBlock.draw(spriteBatch, Game1.cameraArray[multiplayerindex].getCameraArea, multiplayerindex);
                            if (drawTransport)
                            {
                                drawNormal(spriteBatch, font);
                            }
                            break;
                    }
                    break;

                //Status screen view draw method
                case 6:
                    drawNormal(spriteBatch, font);
                    break;
            }
        }

        /// <summary>
        /// Paints back to front: rear arm and its armour, the rear-hand weapon or item, rear boot,
        /// pelvis, front boot, torso, head with eyes and head armour, the front-hand weapon or
        /// item, then the front arm. Each rotated part's vector is shifted by half the sprite size,
        /// drawn, and shifted back, so the stored positions stay top-left between frames.
        /// </summary>
        public void drawNormal(SpriteBatch spriteBatch, SpriteFont font)
        {
            rearArmVect.X += baseTorso.appendageTexture.Width / 2;
            spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, skinColor, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            // The rear arm gets a second pass tinted with the shared shadow colour.
            spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, Game1.shadowColorA, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);

            // Armour is drawn only when its reference is above the bare part's.
            if (torsoArmour.reference > ID.baseTorso)
            {
                spriteBatch.Draw(torsoArmour.appendageTexture, rearArmVect, torsoArmour.appendageSourceRect, Game1.shadowColor, rearArmRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }

            rearArmVect.X -= baseTorso.appendageTexture.Width / 2;
            //Item draw
            if (headFlip == SpriteEffects.None)
            {
                // Facing right the right hand is behind the body, and facing left the left hand
                // is, so that hand's item is painted before the body.
                if (activeWeaponRight.reference != 0)
                {
                    activeWeaponRight.draw(spriteBatch, this);
                }
                else if (placingItemRight.getReference != 0)
                {
                    // The carried item's rotation is the arm angle plus a quarter turn, or minus
                    // one when the head is flipped.
                    placingItemRight.drawCarriedItem(spriteBatch, placingItemRightVect, Game1.shadowColor, rearArmRotation + (headFlip == 0 ? 1.57079633f : -1.57079633f), headFlip);
                }
            }
            else
            {
                if (activeWeaponLeft.reference != 0)
                {
                    activeWeaponLeft.draw(spriteBatch, this);
                }
                else if (placingItemLeft.getReference != 0)
                {
                    placingItemLeft.drawCarriedItem(spriteBatch, placingItemLeftVect, Game1.shadowColor, rearArmRotation + (headFlip == 0 ? 1.57079633f : -1.57079633f), headFlip);
                }
            }

            rearBootVect.X += baseBoots.texture.Width / 2;
            rearBootVect.Y += baseBoots.texture.Height / 2;
            spriteBatch.Draw(baseBoots.texture, rearBootVect, baseBoots.sourceRect, skinColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            spriteBatch.Draw(baseBoots.texture, rearBootVect, baseBoots.sourceRect, Game1.shadowColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);

            if (bootArmour.reference > ID.baseBoots)
            {
                spriteBatch.Draw(bootArmour.texture, rearBootVect, bootArmour.sourceRect, Game1.shadowColor, rearLegRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            rearBootVect.X -= baseBoots.texture.Width / 2;
            rearBootVect.Y -= baseBoots.texture.Height / 2;

            spriteBatch.Draw(basePelvis.texture, torsoRect, basePelvis.sourceRect, skinColor, 0, Vector2.Zero, flip, 0);

            if (legArmour.reference > ID.basePelvis)
            {
                spriteBatch.Draw(legArmour.texture, torsoRect, legArmour.sourceRect, Microsoft.Xna.Framework.Color.White, 0, Vector2.Zero, flip, 0);
            }

            bootVect.X += baseBoots.texture.Width / 2;
            bootVect.Y += baseBoots.texture.Height / 2;
            spriteBatch.Draw(baseBoots.texture, bootVect, baseBoots.sourceRect, skinColor, legRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > ID.baseBoots)
            {
                spriteBatch.Draw(bootArmour.texture, bootVect, bootArmour.sourceRect, Microsoft.Xna.Framework.Color.White, legRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            bootVect.X -= baseBoots.texture.Width / 2;
            bootVect.Y -= baseBoots.texture.Height / 2;

            spriteBatch.Draw(baseTorso.texture, torsoRect, baseTorso.sourceRect, skinColor, 0, Vector2.Zero, headFlip, 0);
            if (torsoArmour.reference > ID.baseTorso)//Reference used to signify whether armour selected or no
            {
                spriteBatch.Draw(torsoArmour.texture, torsoRect, torsoArmour.sourceRect, Microsoft.Xna.Framework.Color.White, 0, Vector2.Zero, headFlip, 0);
            }

            headRect.X += headRect.Width / 2;
            headRect.Y += headRect.Height / 2;
            // Head and eyes share rectangle, rotation and origin, so the eyes turn with the head.
            spriteBatch.Draw(baseHead.texture, headRect, null, skinColor, headRotation, headOriginVect, headFlip, 0);
            spriteBatch.Draw(eyes, headRect, eyesSource, skinColor, headRotation, headOriginVect, headFlip, 0);
            headRect.X -= headRect.Width / 2;
            headRect.Y -= headRect.Height / 2;
            if (headArmour.reference != ID.baseHeadMan)
            {
                headArmourRect.X += headArmourRect.Width / 2;
                headArmourRect.Y += headArmourRect.Height / 2;
                spriteBatch.Draw(headArmour.texture, headArmourRect, null, Color.White, headRotation, headArmourSource, headFlip, 0);
                headArmourRect.X -= headArmourRect.Width / 2;
                headArmourRect.Y -= headArmourRect.Height / 2;
            }

            //Item draw
            if (headFlip == SpriteEffects.None)
            {
                if (activeWeaponLeft.reference != 0)
                {
                    activeWeaponLeft.draw(spriteBatch, this);
                }
                else if (placingItemLeft.getReference != 0)
                {
                    placingItemLeft.drawCarriedItem(spriteBatch, placingItemLeftVect, Color.White, armRotation + (headFlip == 0 ? 1.57079633f : -1.57079633f), headFlip);
                }
            }
            else
            {
                if (activeWeaponRight.reference != 0)
                {
                    activeWeaponRight.draw(spriteBatch, this);
                }
                else if (placingItemRight.getReference != 0)
                {
                    placingItemRight.drawCarriedItem(spriteBatch, placingItemRightVect, Color.White, armRotation + (headFlip == 0 ? 1.57079633f : -1.57079633f), headFlip);
                }
            }

            armVect.X += baseTorso.appendageTexture.Width / 2;
            spriteBatch.Draw(baseTorso.appendageTexture, armVect, baseTorso.appendageSourceRect, skinColor, armRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > ID.baseTorso)
            {
                spriteBatch.Draw(torsoArmour.appendageTexture, armVect, torsoArmour.appendageSourceRect, Color.White, armRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            armVect.X -= baseTorso.appendageTexture.Width / 2;
        }

        /// <summary>
        /// Same painting as drawNormal, used for the sitting state, but with no weapons or carried
        /// items.
        /// </summary>
        public void drawAlt(SpriteBatch spriteBatch, SpriteFont font)
        {
            rearArmVect.X += baseTorso.appendageTexture.Width / 2;
            spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, skinColor, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            spriteBatch.Draw(baseTorso.appendageTexture, rearArmVect, baseTorso.appendageSourceRect, Game1.shadowColorA, rearArmRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);

            if (torsoArmour.reference > ID.baseTorso)
            {
                spriteBatch.Draw(torsoArmour.appendageTexture, rearArmVect, torsoArmour.appendageSourceRect, Game1.shadowColor, rearArmRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }

            rearArmVect.X -= baseTorso.appendageTexture.Width / 2;

            rearBootVect.X += baseBoots.texture.Width / 2;
            rearBootVect.Y += baseBoots.texture.Height / 2;
            spriteBatch.Draw(baseBoots.texture, rearBootVect, baseBoots.sourceRect, skinColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            spriteBatch.Draw(baseBoots.texture, rearBootVect, baseBoots.sourceRect, Game1.shadowColor, rearLegRotation, baseBoots.appendageRotationVect, 1, flip, 0);

            if (bootArmour.reference > ID.baseBoots)
            {
                spriteBatch.Draw(bootArmour.texture, rearBootVect, bootArmour.sourceRect, Game1.shadowColor, rearLegRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            rearBootVect.X -= baseBoots.texture.Width / 2;
            rearBootVect.Y -= baseBoots.texture.Height / 2;

            spriteBatch.Draw(basePelvis.texture, torsoRect, basePelvis.sourceRect, skinColor, 0, Vector2.Zero, flip, 0);

            if (legArmour.reference > ID.basePelvis)
            {
                spriteBatch.Draw(legArmour.texture, torsoRect, legArmour.sourceRect, Microsoft.Xna.Framework.Color.White, 0, Vector2.Zero, flip, 0);
            }

            bootVect.X += baseBoots.texture.Width / 2;
            bootVect.Y += baseBoots.texture.Height / 2;
            spriteBatch.Draw(baseBoots.texture, bootVect, baseBoots.sourceRect, skinColor, legRotation, baseBoots.appendageRotationVect, 1, flip, 0);
            if (bootArmour.reference > ID.baseBoots)
            {
                spriteBatch.Draw(bootArmour.texture, bootVect, bootArmour.sourceRect, Microsoft.Xna.Framework.Color.White, legRotation, bootArmour.appendageRotationVect, 1, flip, 0);
            }
            bootVect.X -= baseBoots.texture.Width / 2;
            bootVect.Y -= baseBoots.texture.Height / 2;

            spriteBatch.Draw(baseTorso.texture, torsoRect, baseTorso.sourceRect, skinColor, 0, Vector2.Zero, headFlip, 0);
            if (torsoArmour.reference > ID.baseTorso)//Reference used to signify whether armour selected or no
            {
                spriteBatch.Draw(torsoArmour.texture, torsoRect, torsoArmour.sourceRect, Microsoft.Xna.Framework.Color.White, 0, Vector2.Zero, headFlip, 0);
            }

            headRect.X += headRect.Width / 2;
            headRect.Y += headRect.Height / 2;
            spriteBatch.Draw(baseHead.texture, headRect, null, skinColor, headRotation, headOriginVect, headFlip, 0);
            spriteBatch.Draw(eyes, headRect, eyesSource, skinColor, headRotation, headOriginVect, headFlip, 0);
            headRect.X -= headRect.Width / 2;
            headRect.Y -= headRect.Height / 2;
            if (headArmour.reference != ID.baseHeadMan)
            {
                headArmourRect.X += headArmourRect.Width / 2;
                headArmourRect.Y += headArmourRect.Height / 2;
                spriteBatch.Draw(headArmour.texture, headArmourRect, null, Color.White, headRotation, headArmourSource, headFlip, 0);
                headArmourRect.X -= headArmourRect.Width / 2;
                headArmourRect.Y -= headArmourRect.Height / 2;
            }

            armVect.X += baseTorso.appendageTexture.Width / 2;
            spriteBatch.Draw(baseTorso.appendageTexture, armVect, baseTorso.appendageSourceRect, skinColor, armRotation, baseTorso.appendageRotationVect, 1, headFlip, 0);
            if (torsoArmour.reference > ID.baseTorso)
            {
                spriteBatch.Draw(torsoArmour.appendageTexture, armVect, torsoArmour.appendageSourceRect, Color.White, armRotation, torsoArmour.appendageRotationVect, 1, headFlip, 0);
            }
            armVect.X -= baseTorso.appendageTexture.Width / 2;
        }
        #endregion
        #region Active block and right stick help draw methods
        /// <summary>
        /// Draws the target cursor and hides the stick hint when a target exists, otherwise the
        /// auto-aim marker if auto-aim is on. The interaction prompt and stick hint are drawn
        /// after.
        /// </summary>
        public void drawActivatedBlock()
        {
            if (actionGuide.active == true)
            {
                actionGuide.draw(Game1.spriteBatch);
                drawHelp = false;
            }
            else if(actionGuide.autoAim == true)
            {
                actionGuide.drawAutoAim(Game1.spriteBatch, activeRect);
            }

            actionGuide.drawInteractionButton(Game1.spriteBatch);

            drawRightStickHelp(Game1.spriteBatch);
        }

        /// <summary>
        /// Moves the hint one pixel every 32 ms and reverses at ±3, so it bobs over a 12-step cycle
        /// of about 384 ms.
        /// </summary>
        private void updateRightStickHelp(GameTime gameTime)
        {
            interactionFloatTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (interactionFloatTimer <= 0)
            {
                // Adding instead of resetting keeps the rhythm when a frame overshoots the 32 ms
                // step.
                interactionFloatTimer += 32;
                interactionYMod += floatUp ? -1 : 1;
                if (Math.Abs(interactionYMod) >= maxYMod)
                    floatUp = !floatUp;
            }
        }

        /// <summary>
        /// Centred on the body, one and a half arrow heights above its top, plus the bob offset.
        /// </summary>
        private void drawRightStickHelp(SpriteBatch spriteBatch)
        {
            if (drawHelp)
            {
                rightStickHelpVect.X = boundingRect.Center.X - rightStickHelp.Width / 2;
                rightStickHelpVect.Y = boundingRect.Y - rightStickHelp.Height * 1.5f + interactionYMod;
                spriteBatch.Draw(rightStickHelp, rightStickHelpVect, Color.White);
            }
        }
        #endregion
        #region Update sit/lay method, transport and transport currents
        /// <summary>
        /// Runs each frame while seated. It rebuilds the body rectangles, drops the arms, then
        /// snaps position, facing, boots and legs for the seat's reference. L seats face left and R
        /// seats face right. Chairs, sofas and toilets differ only in the vertical drop and
        /// horizontal inset; a right-facing chair puts position 10 pixels right of the seat's left
        /// edge and 30 above its bottom. An unlisted reference keeps the standing layout.
        /// </summary>
        private void updateSitting()
        {
            updateArmourRects();
            armRotation = 0;
            rearArmRotation = 0;
            //Function breaks depending on which chair item you sit on, as rectangles overlap
            switch (itemInteractionBlock.reference)
            {
                case ID.set1ChairL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    // Left-facing seats measure from the seat's right edge minus twice the body
                    // width; a 20-pixel body and a seat edge at 400 give 400 - 40 - 10 = 350.
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 10;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set1ChairR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = (itemInteractionBlock.getRect.X) + 10;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set2ChairL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 20;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set2ChairR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.X) + 20;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set3ChairL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 10;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set3ChairR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = (itemInteractionBlock.getRect.X) + 10;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set4ChairL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 10;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set4ChairR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 30;
                    position.X = (itemInteractionBlock.getRect.X) + 10;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                //Couches - facing right = reference + 4
                case ID.set1SofaL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 30;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                //Couches - facing right = reference + 4
                case ID.set1SofaR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.X) + 30;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set2SofaL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 30;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set2SofaR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.X) + 30;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set3SofaL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 30;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set3SofaR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.X) + 30;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set4SofaL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 30;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set4SofaR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 20;
                    position.X = (itemInteractionBlock.getRect.X) + 30;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set1ToiletL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 36;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 15;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set1ToiletR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 36;
                    position.X = (itemInteractionBlock.getRect.X) + 15;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set2ToiletL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 36;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 20;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set2ToiletR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 36;
                    position.X = (itemInteractionBlock.getRect.X) + 20;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;

                case ID.set3ToiletL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 36;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 25;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set3ToiletR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 36;
                    position.X = (itemInteractionBlock.getRect.X) + 25;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;


                case ID.set4ToiletL:
                    flip = SpriteEffects.FlipHorizontally;
                    headFlip = SpriteEffects.FlipHorizontally;
                    position.Y = itemInteractionBlock.getRect.Bottom - 36;
                    position.X = (itemInteractionBlock.getRect.Right - boundingRect.Width * 2) - 25;

                    bootVect.X = torsoRect.X + 6;
                    bootVect.Y = torsoRect.Bottom - 23;
                    rearBootVect.X = torsoRect.X - 4;
                    rearBootVect.Y = torsoRect.Bottom - 23;
                    //kneel up to chair desk height
                    legRotation = 1.5f;
                    rearLegRotation = 1.5f;
                    break;

                case ID.set4ToiletR:
                    flip = SpriteEffects.None;
                    headFlip = SpriteEffects.None;
                    position.Y = itemInteractionBlock.getRect.Bottom - 36;
                    position.X = (itemInteractionBlock.getRect.X) + 25;

                    bootVect.X = torsoRect.X + 20;
                    bootVect.Y = torsoRect.Bottom - 22;
                    rearBootVect.X = torsoRect.X + 30;
                    rearBootVect.Y = torsoRect.Bottom - 22;
                    //kneel up to chair desk height
                    legRotation = -1.5f;
                    rearLegRotation = -1.5f;
                    break;
            }
        }

        /// <summary>
        /// Enters the sitting state; updateSitting then places the player on the item held in
        /// itemInteractionBlock.
        /// </summary>
        public void sit()
        {
            state = 4;
        }

        /// <summary>
        /// There is no lying pose, so the player rests in the middle of the bed, sunk into it as
        /// into a sofa, in the sitting state until A or B; updateSitting leaves them there.
        /// </summary>
        public void layDown()
        {
            state = 4;
            position.X = itemInteractionBlock.getRect.Center.X - torsoRect.Width / 2;
            position.Y = itemInteractionBlock.getRect.Bottom - 20;
        }

        /// <summary>
        /// Starts a teleport if the selected item's cell has red wire on the mechanic layer. It
        /// enters state 5, phase 0, with 1000 ms, sends a current along the wire and stands the
        /// player on the transporter.
        /// </summary>
        public void transport()
        {
            //Check if block is 769
            if (Game1.gameWorld.getBlockReference(itemI, itemJ, itemK, itemL, 3) == ID.redWire || Game1.gameWorld.getBlockReference(itemI, itemJ, itemK, itemL, 3) == ID.redWire2)
            {
                state = 5;
                transportState = 0;
                transportTimer = 1000;
                // transporterFound ends phase 0 early when a current reaches a transporter.
                newCurrent(itemI, itemJ, itemK, itemL, Game1.gameWorld.getBlockReference(itemI, itemJ, itemK, itemL, 3));
                position.X = itemInteractionBlock.getRect.Center.X - torsoRect.Width / 2;
                position.Y = itemInteractionBlock.getRect.Y;
                updateArmourRects();
                // Held items are re-snapped because the player moved without an animation pass.
                positionHeldItems();
                changeEyeAnimation(1, 500);
                drawTransport = true;
                GameSoundEffects.transporter.Play();
            }
        }

        /// <summary>
        /// Drives the four transport phases, each with its own countdown. Sparkles fire on frames
        /// where the remaining time is an exact multiple of 5 ms, and the player flickers on
        /// multiples of 10, so how often these happen depends on frame timing.
        /// </summary>
        private void updateTransport(GameTime gameTime)
        {
            GameSoundEffects.transporter.Play();
            switch (transportState)
            {
                case 0:
                    updateCurrent(gameTime);
                    transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (Math.Abs(transportTimer % 5) == 0)
                    {
                        int color = randomColorSelection.Next(0, 2);
                        Game1.particleList.addParticle(color == 0 ? Color.White : Color.Yellow, ID.magicDustParticle, new Vector2(0, -5), 0.5f, new Vector2(randomColorSelection.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                    }

                    itemInteractionBlock.updateTransporter(gameTime);
                    break;

                //State 1 - move the player, and wait for animations to end
                case 1:
                    // Phase 1 flickers at the start point until the timer runs out, then moves the
                    // player to the destination transporter and starts phase 2.
                    if (transportTimer <= 0)
                    {
                        //Set next state and start it
                        position.X = itemPlacementBlock.getRect.Center.X - torsoRect.Width / 2;
                        position.Y = itemPlacementBlock.getRect.Y;
                        updateArmourRects();
                        updateWeaponsAndHeldItems(gameTime);
                        transportTimer = 1000;
                        transportState = 2;
                    }
                    else
                    {
                        transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (Math.Abs(transportTimer % 5) == 0)
                        {
                            int color = randomColorSelection.Next(0, 2);
                            Game1.particleList.addParticle(color == 0 ? Color.White : Color.Yellow, ID.magicDustParticle, new Vector2(0, -5), 0.5f, new Vector2(randomColorSelection.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                        }
                        if (Math.Abs(transportTimer % 10) == 0)
                        {
                            drawTransport = !drawTransport;
                        }
                        itemInteractionBlock.updateTransporter(gameTime);
                    }
                    break;

                //Revert the player to appropriate transport, zoom back in.
                case 2:
                    //set next state and start it
                    if (transportTimer <= 0)
                    {
                        // Phase 2 keeps the player hidden for 1000 ms at the destination.
                        transportTimer = 1000;
                        transportState = 3;
                    }
                    else
                    {
                        transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (Math.Abs(transportTimer % 5) == 0)
                        {
                            int color = randomColorSelection.Next(0, 2);
                            Game1.particleList.addParticle(color == 0 ? Color.White : Color.Yellow, ID.magicDustParticle, new Vector2(0, -5), 0.5f, new Vector2(randomColorSelection.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                        }
                        itemPlacementBlock.updateTransporter(gameTime);
                    }
                    break;

                case 3:

                    if (transportTimer <= 0)
                    {
                        // Transport ends by returning to normal play; the sound restarted on every
                        // frame is stopped.
                        GameSoundEffects.transporter.Stop();
                        //Set next state
                        state = 1;
                    }
                    else
                    {
                        transportTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (Math.Abs(transportTimer % 5) == 0)
                        {
                            int color = randomColorSelection.Next(0, 2);
                            Game1.particleList.addParticle(color == 0 ? Color.White : Color.Yellow, ID.magicDustParticle, new Vector2(0, -5), 0.5f, new Vector2(randomColorSelection.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                        }
                        if (Math.Abs(transportTimer % 10) == 0)
                        {
                            drawTransport = !drawTransport;
                        }
                        itemPlacementBlock.updateTransporter(gameTime);
                    }
                    break;
            }
        }

        /// <summary>
        /// While any current is active, it advances each one and keeps the flag up. Once none
        /// remain and no destination was found, it waits for transportTimer to run out and returns
        /// the player to normal play where they stand.
        /// </summary>
        private void updateCurrent(GameTime gameTime)
        {
            if (transportCurrent == true)
            {
                transportCurrent = false;
                for (int n = 0; n < transportCurrents.Length; n++)
                {
                    if (transportCurrents[n].active == true)
                    {
                        transportCurrent = true;
                        transportCurrents[n].update();
                    }
                }
            }
            else
            {
                if (transportTimer <= 0)
                {
                    GameSoundEffects.transporter.Stop();
                    //Set next state
                    state = 1;
                }
                else
                {
                    // The timer is counted down in updateTransport.
                    if (Math.Abs(transportTimer % 5) == 0)
                    {
                        int color = randomColorSelection.Next(0, 2);
                        Game1.particleList.addParticle(color == 0 ? Color.White : Color.Yellow, ID.magicDustParticle, new Vector2(0, -5), 0.5f, new Vector2(randomColorSelection.Next(headRect.X, headRect.Right), boundingRect.Bottom));
                    }
                }
            }
        }

        /// <summary>
        /// Reuses the first inactive slot of 20. If every slot is busy no current starts, though
        /// the flag is still set; updateCurrent clears it on its next pass.
        /// </summary>
        public void newCurrent(int i, int j, int k, int l, int wireRef)
        {
            transportCurrent = true;
            for (int n = 0; n < transportCurrents.Length; n++)
            {
                if (transportCurrents[n].active == false)
                {
                    transportCurrents[n].reallocateCurrent(i, j, k, l, wireRef);
                    break;
                }
            }
        }

        /// <summary>
        /// Updated by the timing CurrentHandler class, if any current blocks from transporter have found it
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <param name="k"></param>
        /// <param name="l"></param>
        public void transporterFound(int i, int j, int k, int l)
        {
            // Points the destination at the found transporter, stops every current and begins
            // phase 1 with 1000 ms.
            itemPlacementBlock.reallocate(i, j, k, l);

            for(int n = 0; n < transportCurrents.Length; n++)
            {
                transportCurrents[n].active = false;
            }
            transportCurrent = false;
            transportState = 1;
            transportTimer = 1000;
        }
        #endregion
    }
}
