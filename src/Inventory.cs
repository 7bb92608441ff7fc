/*
 * Holds one player's hand bar, five-row item grid, armour slots, money and item menus, and turns
 * controller presses into hand-slot, block and tileset changes that it pushes to the player
 * object. Layout is static and built once by loadContent: element positions, textures and the
 * font. loadContent must run before any instance is constructed, because the constructor places
 * each grid item at the position of its static element. Each frame, updateInventoryNavigation
 * sends input to the closed hand bar or, while inventoryActive is set, to the open view, and
 * drawInventory picks the matching draw path from the same flag. Row 0 of the grid is the hand
 * bar: slots 0 to 4 belong to the left bumper and 5 to 9 to the right, and resetWeapons copies the
 * two active slots onto the player's weapons and held items. Block slots 1 to 4 index per-tileset
 * lists through blockSelection and tileSetSelection, which the D-pad steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace New_World_Creation // Class to hold inventory for player
{
    public partial class Inventory
    {
        /*Variables*/
        protected static int armourNumber = 4;
        /// <summary>
        /// Count of left-hand slots: the left bumper wraps activeSlotLeft back to 0 when it reaches
        /// this value, so the left hand cycles over slots 0 to 4.
        /// </summary>
        protected static int ArmWidth = 5;
        /// <summary>
        /// The grid is 10 columns by 5 rows, and every array here is indexed [column, row], so the
        /// hand bar is [i, 0].
        /// </summary>
        protected static int mainArrayLength = 10;
        protected static int mainArrayHeight = 5;
        /// <summary>
        /// Item carried by the cursor while moving, and the item shown by openInfo; selectItem and
        /// dropSelectedItem copy reference and quantity into and out of it.
        /// </summary>
        protected InventoryItem selectedItem = new InventoryItem();
        /// <summary>
        /// True while selectedItem holds a picked-up item; drawing uses it to choose between
        /// drawing selectedItem and the grid item under the cursor.
        /// </summary>
        protected bool itemSelected = false;
        /// <summary>
        /// Once the bumpers move them, activeSlotLeft stays in 0..4 and activeSlotRight in 5..9;
        /// activeSlotMainX and activeSlotMainY mark the open-grid cell that is drawn highlighted
        /// and last.
        /// </summary>
        protected int activeSlotLeft = 0,
                      activeSlotRight = 9,
                      activeSlotMainX = 0,
                      activeSlotMainY = 0;
        /// <summary>
        /// Index into armourItems and armourArray, 0 to 3 for armourNumber 4.
        /// </summary>
        public int activeSlotArmour = 0;
        /// <summary>
        /// Also set by openInfo and cleared by updateOptions; it selects both the update path and
        /// the draw path.
        /// </summary>
        protected bool inventoryActive = false; //holds value for whether inventory is showing
        /// <summary>
        /// mainArray is the only value, so updateOpenInventory and drawInventory each handle one
        /// case.
        /// </summary>
        protected Inventory.InventoryArea inventoryArea = InventoryArea.mainArray; // holds select area of inventory
        /// <summary>
        /// Copied from Game1.font in loadContent; the drawing code below reads Game1.font directly.
        /// </summary>
        static SpriteFont font;
        /// <summary>
        /// Created per player in the constructor; drawInventory draws it over everything else while
        /// the player is paused.
        /// </summary>
        public PauseMenu pauseMenu;

        /// <summary>
        /// Shared by every Inventory and loaded once in loadContent.
        /// </summary>
        static Texture2D handBorder,
                         selectedItemBorder, selectedItemBorderWithQuantity,
                         bumpersAndTriggers,
                         optionsBorder;
        /// <summary>
        /// Frames of the bumpersAndTriggers sheet, each a quarter of its width, in the order left
        /// bumper, right bumper, left trigger, right trigger.
        /// </summary>
        static Rectangle leftBumperSource, rightBumperSource, leftTriggerSource, rightTriggerSource;
        /// <summary>
        /// Bumper icons sit beside the ends of the closed bar and are set only in loadContent, so
        /// they are static.
        /// </summary>
        static Vector2 leftBumperVect, rightBumperVect;
        /// <summary>
        /// Trigger markers sit one element height above this player's active slots; they are per
        /// instance because each player's slots differ. setTriggerHUD and the bumper handling set
        /// them.
        /// </summary>
        Vector2 leftTriggerVect, rightTriggerVect;
        static Texture2D mainInventoryBorder, infoBorder, summaryBorder;
        /// <summary>
        /// Info panel rectangle, centred in the viewport by loadContent; openInfo lays the title
        /// and the wrapped description inside it.
        /// </summary>
        static Rectangle infoRect;
        /// <summary>
        /// Static screen positions of the grid cells; the constructor reads them, so they must
        /// exist before any Inventory is built.
        /// </summary>
        protected static InventoryElement[,] mainInventoryElementArray;// element holder for main inventory (10x5)
        /// <summary>
        /// Per-player grid contents; an empty slot is an item whose reference is 0, which
        /// selectItem and removeInventoryItemLeft test for.
        /// </summary>
        public InventoryItem[,] mainInventoryItems;// items holder
        // elements holding current on screen inventory items
        protected static InventoryElement[] closedInventoryElementArray;
        // armour components
        protected static InventoryElement[] armourArray;
        /// <summary>
        /// Four armour pieces in the order head, torso, pelvis, boots, which is the order
        /// initialisePlayerArmour passes them to the player.
        /// </summary>
        public InventoryItem[] armourItems;
        public InventoryItem[] getArmourItems { get { return armourItems; } }
        // rectangle holding active inventory items
        protected static Rectangle activeInventoryRect, // main inventory active
                                  craftRect, // craft active
                                  descriptRect, // description active
                                  attributeRect; // attribute active

        /*Money*/
        public int money;
        /// <summary>
        /// updateMoney first fills moneyStringVect with the measured text size, then overwrites it
        /// with the top-left corner that centres the text in the money border.
        /// </summary>
        static Vector2 moneyStringVect, moneyBorderVect;
        static Color moneyBorderColor = new Color(128, 128, 64);
        static Texture2D moneyBorder;
        /// <summary>
        /// Only updateMoney rebuilds this label, so it shows the old amount if money is assigned
        /// directly.
        /// </summary>
        String moneyString = "MONEY: $0";

        /// <summary>
        /// Access methods
        /// </summary>
        public InventoryItem getSelectedItem { get { return selectedItem; } }
        public bool getItemSelected { get { return itemSelected; } set { itemSelected = value; } }
        public int getActiveSlotLeft { get { return activeSlotLeft; } }
        public int getActiveSlotRight { get { return activeSlotRight; } }
        public bool getInventoryActive { get { return inventoryActive; } set { inventoryActive = value; } }
        public InventoryArea setInventoryArea { get { return inventoryArea; } set { inventoryArea = value; } }
        /// <summary>
        /// index chooses the operation: 0 sets money, 1 adds, 2 subtracts and clamps at 0. Any
        /// other value leaves money unchanged but still refreshes the label. moneyBorder must
        /// already be loaded by loadContent, because the centring reads its size.
        /// </summary>
        public void updateMoney(int index, int amount)
        {
            switch (index)
            {    // add amount
                case 0:
                    money = amount;
                    break;
                case 1:
                    money += amount;
                    break;
                case 2:
                    money -= amount;
                    // Only subtraction is clamped: 30 minus 50 gives -20, which becomes 0, while
                    // adding has no upper bound.
                    if (money < 0) money = 0;
                    break;
            }
            moneyString = "MONEY: $" + money;
            moneyStringVect = Game1.font.MeasureString(moneyString);
            // Centres the label in the border. With border x 40, border width 200 and text width
            // 100, x = 40 + 100 - 50 = 90. Width / 2 is integer division on the texture size.
            moneyStringVect.X = moneyBorderVect.X + moneyBorder.Width / 2 - moneyStringVect.X / 2;
            moneyStringVect.Y = moneyBorderVect.Y + moneyBorder.Height / 2 - moneyStringVect.Y / 2;
        }

        /*Item sell holders*/
        private State state = State.navigate;
        /// <summary>
        /// Static, so every Inventory shares it. openOptions and openSellOptions overwrite entries
        /// 0 to 2, and entry 3 is drawn only while optionsSpecial is set.
        /// </summary>
        private static string[] optionStrings = { "Move", "Info", "Dispose", "" };
        /// <summary>
        /// Per-instance positions below the selected item, half an element height apart.
        /// </summary>
        private Vector2[] optionStringVects = new Vector2[optionStrings.Length];
        /// <summary>
        /// openOptions sets this false for weapons, which hides "Dispose" in drawMainInventory.
        /// </summary>
        private bool allowDiscard = false;
        /// <summary>
        /// Set for armour, so drawMainInventory shows all four options including "Wear".
        /// </summary>
        private bool optionsSpecial = false;
        /// <summary>
        /// Index of the highlighted option, drawn yellow; reset to 0 whenever a menu opens.
        /// </summary>
        private int optionSelection = 0;
        private int sellQuantity;
        /// <summary>
        /// Always price times sellQuantity, recomputed by openSellOptions and
        /// updateQuantityAndPrice.
        /// </summary>
        private int sellValue;
        /// <summary>
        /// openInfo copies eight summary lines from selectedItem.attributes, so that array must
        /// have at least eight entries.
        /// </summary>
        private string[] summaryStrings = new string[8];
        private Vector2[] summaryStringVects = new Vector2[8];
        /// <summary>
        /// Entry 0 holds the item title and entry 1 its wrapped description.
        /// </summary>
        private string[] infoStrings = new string[2];
        private Vector2[] infoStringVects = new Vector2[2];

        /*Cycle of constructing and moving blocks*/
        private List<int>[] frontBlocks = new List<int>[6],       // blocks that are tilesets which can be attached behind and in front of the player
             itemBlocks = new List<int>[6],        // items
             backgroundBlocks = new List<int>[6];  // blocks that take on the colour of the background, unable to block sun
        /// <summary>
        /// One list serves every tileset, so switching tileset never changes slot 4.
        /// </summary>
        private int[] mechanicBlocks = new int[] { ID.redWire, ID.upChannel, ID.downChannel, ID.leftChannel, ID.rightChannel };  // mechanic blocks
        /// <summary>
        /// Indexed by hand slot: entries 1 to 4 hold the position within the list that slot 1
        /// (front), 2 (item), 3 (background) or 4 (mechanic) cycles through.
        /// </summary>
        private int[] blockSelection = new int[5];
        /// <summary>
        /// Row of frontBlocks, itemBlocks and backgroundBlocks in use, from 0 to 5; resetInventory
        /// starts it at 2.
        /// </summary>
        private int tileSetSelection = 0;
        /// <summary>
        /// Five labels, indexed by tileSetSelection in setUpTileSetStringVect.
        /// </summary>
        private string[] tileSetStrings = {"NATURAL TILESET",
                                           "SIMPLE TILESET",
                                           "MEDIEVAL TILESET",
                                           "CONTEMPORARY TILESET",
                                           "FUTURISTIC TILESET"};
        /// <summary>
        /// Text size measured by setUpTileSetStringVect.
        /// </summary>
        private Vector2 tileSetStringVect;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public Inventory(int index)
        {
            // playerIndex selects this inventory's entry in Game1.players,
            // Game1.controllingPlayers and Game1.cameraArray.
            playerIndex = index;
            pauseMenu = new PauseMenu(index);
            armourItems = new InventoryItem[armourNumber];
            mainInventoryItems = new InventoryItem[mainArrayLength, mainArrayHeight];

            /*Create all inventory items, using empty inventory element templates for each position*/
            for (int i = 0; i < armourNumber; i++)
            {
                armourItems[i] = new InventoryItem();
            }
            for (int i = 0; i < mainArrayLength; i++)
            {
                for (int j = 0; j < mainArrayHeight; j++)
                {
                    // Reads the static layout, so loadContent must have run first; before that
                    // mainInventoryElementArray is null and this line throws.
                    mainInventoryItems[i, j] = new InventoryItem(mainInventoryElementArray[i, j].getElementVect);
                }
            }
            // The block lists must exist before resetInventory reads row tileSetSelection of each.
            constructFrontBlockLists();
            constructItemBlockLists();
            constructBackgroundBlockLists();
        }
        // unique player index
        private int playerIndex;
        // non-static inventory variables
        int infoInset = 10;
        /// <summary>
        /// static function to load content of inventory
        /// </summary>
        public static void loadContent(ContentManager Content)
        {
            // Element textures load first because every position below is measured in
            // InventoryElement.texture sizes.
            InventoryElement.loadTextures(Content);
            font = Game1.font;
            mainInventoryElementArray = new InventoryElement[mainArrayLength, mainArrayHeight];

            /*Armour elements*/
            armourArray = new InventoryElement[armourNumber];
            // Armour cells stack downward near the right edge of the viewport, each 1.25 element
            // heights below the previous one, starting three element heights below the top tenth.
            for (int i = 0; i < armourNumber; i++)
            {
                armourArray[i] = new InventoryElement(new Vector2(Game1.graphics.GraphicsDevice.Viewport.Bounds.Right - Game1.graphics.GraphicsDevice.Viewport.Width / 10 - InventoryElement.texture.Width * 7,
                    Game1.graphics.GraphicsDevice.Viewport.Height / 10 + InventoryElement.texture.Height * 3 + (InventoryElement.texture.Height + InventoryElement.texture.Height / 4) * i)); // sets element vectors
            }
            /*Main array elements*/
            float xPos = Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - InventoryElement.texture.Width * mainArrayLength / 2,
                        yPos = Game1.graphics.GraphicsDevice.Viewport.Bounds.Height * 0.1f;
            // The grid is centred horizontally and starts at 10% of the viewport height. A
            // 1280-wide viewport with 64-pixel elements gives xPos = 640 - 64 * 10 / 2 = 320, so
            // the columns run from 320 to 896.
            for (int i = 0; i < mainArrayLength; i++)
            {
                for (int j = 0; j < mainArrayHeight; j++)
                {
                    mainInventoryElementArray[i, j] = new InventoryElement(new Vector2(xPos + InventoryElement.texture.Width * i, yPos + InventoryElement.texture.Height * j)); // sets element vectors
                }
            }

            /*closed array elements*/
            closedInventoryElementArray = new InventoryElement[mainArrayLength];
            // The closed bar reuses the grid's column positions, with its bottom at 90% of the
            // viewport height.
            for (int i = 0; i < closedInventoryElementArray.Length; i++)
            {
                closedInventoryElementArray[i] = new InventoryElement(new Vector2(xPos + InventoryElement.texture.Width * i,
                                                                                      Game1.graphics.GraphicsDevice.Viewport.Height * 0.9f - InventoryElement.texture.Height)); // sets element vectors
            }
            
            /*Textures*/
            handBorder = Content.Load<Texture2D>("Inventory/simpleHandBorderSingle");
            selectedItemBorder = Content.Load<Texture2D>("Inventory/handBorderSelection");
            selectedItemBorderWithQuantity = Content.Load<Texture2D>("Inventory/handBorderSelection2");
            bumpersAndTriggers = Content.Load<Texture2D>("Inventory/bumpersAndTriggers");
            // The sheet holds four equal frames side by side.
            int width = bumpersAndTriggers.Width / 4;
            // The left bumper sits one frame-width left of closed slot 0 and the right bumper one
            // frame-width right of slot 9's left edge, both level with the bar.
            leftBumperVect = new Vector2(closedInventoryElementArray[0].getElementVect.X - width,
                                   closedInventoryElementArray[0].getElementVect.Y);
            rightBumperVect = new Vector2(closedInventoryElementArray[mainArrayLength - 1].getElementVect.X + width,
                                   closedInventoryElementArray[0].getElementVect.Y);
            leftBumperSource = new Rectangle(0, 0, width, bumpersAndTriggers.Height);
            rightBumperSource = new Rectangle(width, 0, width, bumpersAndTriggers.Height);
            leftTriggerSource = new Rectangle(width * 2, 0, width, bumpersAndTriggers.Height);
            rightTriggerSource = new Rectangle(width * 3, 0, width, bumpersAndTriggers.Height);
            mainInventoryBorder = Content.Load<Texture2D>("Inventory/mainInventoryBorder1Row");
            optionsBorder = Content.Load<Texture2D>("Inventory/optionsBorder");
            summaryBorder = Content.Load<Texture2D>("Inventory/summaryBorder");
            infoBorder = Content.Load<Texture2D>("Inventory/infoBorder");
            // Centres the info border in the viewport at the border texture's own size.
            infoRect = new Rectangle(Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.X - infoBorder.Width / 2, Game1.graphics.GraphicsDevice.Viewport.Bounds.Center.Y - infoBorder.Height / 2, infoBorder.Width, infoBorder.Height);
            moneyBorder = Content.Load<Texture2D>("Inventory/moneyBorder");
            // The money border sits just below column 3 of the last grid row.
            moneyBorderVect.X = mainInventoryElementArray[3, mainArrayHeight - 1].getElementVect.X;
            moneyBorderVect.Y = mainInventoryElementArray[3, mainArrayHeight - 1].getElementVect.Y + InventoryElement.texture.Height;
        }
        /*Function to reset inventory and clear any items*/
        public void resetInventory()
        {
            // Closes the menu, empties every slot, zeroes money, then fills the hand bar with the
            // starting layout.
            inventoryActive = false;
            itemSelected = false;

            /*Clear armour*/
            for (int i = 0; i < armourItems.Length; i++)
            {
                armourItems[i].reallocateInventoryItem(0, 0);
            }
            /*Clear main inventory*/
            for (int i = 0; i < mainInventoryItems.GetLength(0); i++)
            {
                for (int j = 0; j < mainInventoryItems.GetLength(1); j++)
                {
                    mainInventoryItems[i, j].reallocateInventoryItem(0, 0);
                }
            }
            // Mode 0 sets money to 0 and also refreshes the label.
            updateMoney(0, 0);
            // Each selection restarts at the first entry of its list before slots 1 to 4 read them
            // below.
            for (int i = 0; i < blockSelection.Length; i++)
            {
                blockSelection[i] = 0;
            }
            // The left hand starts on the front-block slot and the right hand on slot 5.
            activeSlotLeft = 1;
            activeSlotRight = 5;
            // Must follow the slot assignments, since it places the trigger markers from
            // activeSlotLeft and activeSlotRight.
            setTriggerHUD();
            tileSetSelection = 2;
            mainInventoryItems[0, 0].reallocateInventoryItem(0, 0);
            // Slots 1 to 4 take the first entry of tileset 2's front, item and background lists
            // and the first mechanic block.
            mainInventoryItems[1, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[1]], 1);
            mainInventoryItems[2, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[2]], 1);
            mainInventoryItems[3, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[3]], 1);
            mainInventoryItems[4, 0].reallocateInventoryItem(mechanicBlocks[blockSelection[4]], 1);
            // Tells the action guide what the left hand holds; every handler that changes the left
            // slot repeats this.
            Game1.players[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
            /*Get Items*/
            mainInventoryItems[5, 0].reallocateInventoryItem(ID.pickAxe, 1);
            // Tools fill slots 5 to 8, and slot 9 is emptied.
            mainInventoryItems[6, 0].reallocateInventoryItem(ID.axe, 1);
            mainInventoryItems[7, 0].reallocateInventoryItem(ID.hammer, 1);
            mainInventoryItems[8, 0].reallocateInventoryItem(ID.wireCutters, 1);
            mainInventoryItems[9, 0].reallocateInventoryItem(0, 0);
        }
        /*Sets triggerHUD vectors*/
        private void setTriggerHUD()
        {
            // Each marker goes one element height above its active slot on the closed bar.
            leftTriggerVect.X = closedInventoryElementArray[activeSlotLeft].getElementVect.X;
            leftTriggerVect.Y = closedInventoryElementArray[activeSlotLeft].getElementVect.Y - InventoryElement.texture.Height;
            rightTriggerVect.X = closedInventoryElementArray[activeSlotRight].getElementVect.X;
            rightTriggerVect.Y = closedInventoryElementArray[activeSlotRight].getElementVect.Y - InventoryElement.texture.Height;
        }
        /*Function to initialise players armour (happens after inventory reset)*/
        public void initialisePlayerArmour(Player player)
        {
            /*Sort armour pieces*/
            player.selectHeadArmour(armourItems[0]);
            // Each call hands the player one armourItems entry, so indices 0 to 3 must stay in the
            // order head, torso, pelvis, boots.
            player.selectTorsoArmour(armourItems[1]);
            player.selectPelvisArmour(armourItems[2]);
            player.selectBootArmour(armourItems[3]);
        }
        /*Function to reset weapons - how weapons are accessed*/
        public void resetWeapons()
        {
            // Cleared first, so it ends true only when at least one hand holds a reference in the
            // weapon ranges tested below.
            Game1.players[playerIndex].weaponEquipped = false;

            // Left-hand references from 1024 to ID.lastWeapon inclusive count as weapons; anything
            // else reallocates the left weapon to 0.
            if (mainInventoryItems[activeSlotLeft, 0].getReference >= 1024 && mainInventoryItems[activeSlotLeft, 0].getReference <= ID.lastWeapon)
            {
                Game1.players[playerIndex].getLeftWeapon.reallocateWeapon(mainInventoryItems[activeSlotLeft, 0].getReference);
                Game1.players[playerIndex].weaponEquipped = true;
                Game1.players[playerIndex].usingLeftWeapon = true;
            }
            else
            {
                Game1.players[playerIndex].getLeftWeapon.reallocateWeapon(0);
            }
            // The right hand takes references from 1024 up to but not including ID.lastWeapon. It
            // is tested after the left, so when both hands hold weapons usingLeftWeapon ends
            // false.
            if (mainInventoryItems[activeSlotRight, 0].getReference >= 1024 && mainInventoryItems[activeSlotRight, 0].getReference < ID.lastWeapon)
            {
                Game1.players[playerIndex].getRightWeapon.reallocateWeapon(mainInventoryItems[activeSlotRight, 0].getReference);
                Game1.players[playerIndex].weaponEquipped = true;
                Game1.players[playerIndex].usingLeftWeapon = false;
            }
            else
            {
                Game1.players[playerIndex].getRightWeapon.reallocateWeapon(0);
            }

            // Held items go to the player whether or not they are weapons, and the light strength
            // is recomputed after both.
            Game1.players[playerIndex].changeLeftItem(mainInventoryItems[activeSlotLeft, 0].getReference);
            Game1.players[playerIndex].changeRightItem(mainInventoryItems[activeSlotRight, 0].getReference);
            Game1.players[playerIndex].changeLightStrength();
            // Slot 4 holds the mechanic blocks, so selecting it in the left hand turns on
            // mechanics mode, as do the wire cutters of slot 8 in the right hand.
            if (activeSlotLeft == 4 || activeSlotRight == 8)
            {
                Game1.players[playerIndex].mechanics = true;
            }
            else
            {
                Game1.players[playerIndex].mechanics = false;
            }
        }
        /// <summary>
        /// Function to return a boolean holding whether has entered inventory menu, highly iteractive
        /// </summary>

        public bool updateInventoryNavigation()
        {
            /*If inventory is active, update the components relating to the sub category*/
            if (inventoryActive)
            {
                // Returns the flag as it stands after the update, so the caller sees any change
                // made during this call.
                updateOpenInventory();
            }
            else
            {
                updateClosedInventory();  // Update closed inventory component
            }
            return inventoryActive;
        }
        /// <summary>
        /// Function to update open inventory - options include adjusting position of item and adding item to a craft array
        /// </summary>
        private void updateOpenInventory()
        {
            // Dispatches on the selected area; mainArray is the only value of InventoryArea.
            switch (inventoryArea)
            {
                case InventoryArea.mainArray:
                    updateMainInventory();
                    break;
            }
        }
        /*a constructor broken up into a function to make it easier to modify the classifications of the items within the inventory*/
        private void constructFrontBlockLists()
        {
            // Each row is one tileset in the order of tileSetStrings, plus a sixth row of extras.
            // Rows hold 3 to 8 entries, which is why the D-pad code wraps and clamps with each
            // list's own Count.
            frontBlocks[0] = new List<int> { ID.water10, ID.earth, ID.grass }; // natural
            frontBlocks[1] = new List<int> { ID.woodBrick, ID.woodBrickPlatform, ID.set1Shelf, ID.set1WindowFront, ID.set1RoofFront };// simple
            frontBlocks[2] = new List<int> { ID.stoneBrick, ID.stoneBrickPlatform, ID.set2Shelf, ID.set2WindowFront, ID.set2RoofFront, ID.set2StairsLeft, ID.set2StairsRight, ID.set2Banister }; // medieval
            frontBlocks[3] = new List<int> { ID.redBrick, ID.redBrickPlatform, ID.set3Shelf, ID.whiteGlassFront, ID.set3RoofFront, ID.set3StairsLeft, ID.set3StairsRight, ID.set3Banister}; // contemporary
            frontBlocks[4] = new List<int> { ID.futureBrick, ID.futureBrickPlatform, ID.set4Shelf, ID.redWindowFront, ID.set4RoofFront, ID.set4StairsLeft, ID.set4StairsRight, ID.set4Banister }; // futuristic
            frontBlocks[5] = new List<int> { ID.blueWindowFront, ID.redWindowFront, ID.yellowGlassFront, ID.greenGlassFront, ID.purpleGlassFront, ID.blackGlassFront, ID.whiteGlassFront, ID.turquiseGlassFront }; // object tiles, can be placed in front and derive dimensionality if necesary
        }
        /// <summary>
        /// Same row order as the front lists; these rows hold from 5 to 35 entries.
        /// </summary>
        private void constructItemBlockLists()
        {
            itemBlocks[0] = new List<int> { ID.wildGrass, ID.whiteFlower, ID.yellowFlower, ID.blueFlower, ID.pinkFlower}; // natural
            itemBlocks[1] = new List<int> { ID.set1DoorClosed, ID.set1TrapDoorClosed, ID.set1LightOff, ID.set1SwitchOff, ID.set1Table, ID.set1ChairL, ID.set1BedL, ID.ladderSolid, ID.set1CookerL, ID.set1FridgeL, ID.set1SinkL, ID.set1CabinetL, ID.set1DrawsL, ID.set1DresserL, ID.set1CoffeeTable, ID.set1SofaL, ID.set1BookcaseL, ID.set1BathL, ID.set1BathSinkL, ID.set1ToiletL }; // gold
            itemBlocks[2] = new List<int> { ID.set2DoorClosed, ID.set2TrapDoorClosed, ID.set2LightOff, ID.set2SwitchOff, ID.set2Table, ID.set2ChairL, ID.set2BedL, ID.drawBridgeSolid, ID.set2CookerL, ID.set2FridgeL, ID.set2SinkL, ID.set2CabinetL, ID.set2DrawsL, ID.set2DresserL, ID.set2CoffeeTable, ID.set2SofaL, ID.set2BookcaseL, ID.set2BathL, ID.set2BathSinkL, ID.set2ToiletL }; // bronze
            itemBlocks[3] = new List<int> { ID.set3DoorClosed, ID.set3TrapDoorClosed, ID.set3LightOff, ID.set3SwitchOff, ID.set3Table, ID.set3ChairL, ID.set3BedL, ID.blueCurtainsOpen, ID.set3CookerL, ID.set3FridgeL, ID.set3SinkL, ID.set3CabinetL, ID.set3DrawsL, ID.set3DresserL, ID.set3CoffeeTable, ID.set3SofaL, ID.set3BookcaseL, ID.set3BathL, ID.set3BathSinkL, ID.set3ToiletL, ID.tvLeft, ID.stereoLeft};//locked variations
            itemBlocks[4] = new List<int> { ID.set4DoorClosed, ID.set4TrapDoorClosed, ID.set4LightOff, ID.set4SwitchOff, ID.set4Table, ID.set4ChairL, ID.set4BedL, ID.transporter, ID.set4CookerL, ID.set4FridgeL, ID.set4SinkL, ID.set4CabinetL, ID.set4DrawsL, ID.set4DresserL, ID.set4CoffeeTable, ID.set4SofaL, ID.set4BookcaseL, ID.set4BathL, ID.set4BathSinkL, ID.set4ToiletL }; // stone
            itemBlocks[5] = new List<int> { ID.smallSquarePainting1, ID.smallSquarePainting2, ID.smallSquarePainting3, ID.smallRectPainting1, ID.largeRectPainting1, ID.largeRectPainting2, ID.largeSquarePainting1, ID.largeSquarePainting2,
                ID.wallClock, ID.photoFrame,
                ID.blueCurtainsOpen, ID.redCurtainsOpen, ID.yellowCurtainsOpen, ID.greenCurtainsOpen, ID.purpleCurtainsOpen, ID.blackCurtainsOpen, ID.whiteCurtainsOpen, ID.turquioseCurtainsOpen,
                ID.terracottaPlantPot, ID.blueVase, ID.redVase, ID.yellowVase, ID.figurine1, ID.figurine2, ID.figurine3, ID.figurine4, ID.sculpture1,
                ID.sculpture2, ID.sculpture3, ID.sculpture4, ID.blueFlag, ID.redFlag, ID.yellowFlag, ID.greenFlag,
                ID.grandfatherClockLeft}; // enemy, character and miscellaneous
        }
        /// <summary>
        /// Row 0 has a single entry, so on the natural tileset slot 3 has nothing to cycle through.
        /// </summary>
        private void constructBackgroundBlockLists()
        {
            backgroundBlocks[0] = new List<int> { ID.earthRear }; // natural
            backgroundBlocks[1] = new List<int> { ID.woodBrickRear, ID.set1GlassRear, ID.set1RoofRear }; // simple
            backgroundBlocks[2] = new List<int> { ID.stoneBrickRear, ID.set2GlassRear, ID.set2RoofRear }; // medieval
            backgroundBlocks[3] = new List<int> { ID.redBrickRear, ID.whiteGlassRear, ID.set3RoofRear }; // contemporary
            backgroundBlocks[4] = new List<int> { ID.futureBrickRear, ID.redGlassRear, ID.set4RoofRear }; // futuristic
            backgroundBlocks[5] = new List<int> { ID.blueGlassRear,  ID.redGlassRear,  ID.yellowGlassRear,  ID.greenGlassRear,  ID.purpleGlassRear,  ID.blackGlassRear,  ID.whiteGlassRear,  ID.turquioseGlassRear,  ID.blueWallPaper,  ID.redWallPaper,  ID.yellowWallPaper,  ID.greenWallPaper,  ID.purpleWallPaper,  ID.blackWallPaper,  ID.whiteWallPaper,  ID.turquioseWallPaper,  ID.orangeWallPaper,  ID.brownWallPaper,  ID.heartWallPaper,  ID.flowerWallPaper,  ID.leafWallPaper,  ID.rainbowWallPaper,  ID.starWallPaper,  ID.rocketWallPaper,  ID.stripeyWallPaper,  ID.embossedWallPaper,  ID.flower2WallPaper,  ID.stripe2WallPaper,  ID.whiteSkirtingBoard,  ID.woodSkirtingBoard}; // geometrics, can be placed in front and derive dimensionality if necesary
        }
        /// <summary>
        /// Measures the label for the current tileset.
        /// </summary>
        private void setUpTileSetStringVect()
        {
            tileSetStringVect = Game1.font.MeasureString(tileSetStrings[tileSetSelection]);
        }
        /// <summary>
        /// Function to update items of the closed inventory (only its triggers)
        /// </summary>
        private void updateClosedInventory()
        {
            // The left bumper and the D-pad directions form one else-if chain, so at most one of
            // them acts per frame. The right bumper is tested separately and can act in the same
            // frame.
            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.LeftShoulder))
            {
                // The slot moves only while the left weapon is not active; the marker update below
                // runs either way.
                if (!Game1.players[playerIndex].getLeftWeapon.getWeaponActive)
                {
                    activeSlotLeft++;
                    // Wraps around: from slot 4 the next press gives 5, which equals ArmWidth, so
                    // the slot returns to 0.
                    if (activeSlotLeft == ArmWidth)
                    {
                        activeSlotLeft = 0;
                    }
                    resetWeapons();
                    Game1.players[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
                }
                leftTriggerVect.X = closedInventoryElementArray[activeSlotLeft].getElementVect.X;
                leftTriggerVect.Y = closedInventoryElementArray[activeSlotLeft].getElementVect.Y - InventoryElement.texture.Height;
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadUp))
            {
                // switch the number selected in blocks
                switch (activeSlotLeft)
                {
                    // Up steps back through the active block slot's list, wrapping from index 0 to
                    // the last entry: on tileset 2 the 8 front blocks go from 0 to 7. Slots other
                    // than 1 to 4 change nothing here, but the refresh after the switch still
                    // runs.
                    case 1:  // frontTiles
                        blockSelection[activeSlotLeft]--;
                        if (blockSelection[activeSlotLeft] < 0)
                        {
                            blockSelection[activeSlotLeft] = frontBlocks[tileSetSelection].Count() - 1;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;
                    case 2: // item blocks
                        blockSelection[activeSlotLeft]--;
                        if (blockSelection[activeSlotLeft] < 0)
                        {
                            blockSelection[activeSlotLeft] = itemBlocks[tileSetSelection].Count() - 1;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;
                    case 3: // background blocks
                        blockSelection[activeSlotLeft]--;
                        if (blockSelection[activeSlotLeft] < 0)
                        {
                            blockSelection[activeSlotLeft] = backgroundBlocks[tileSetSelection].Count() - 1;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;
                    case 4: // mechanic blocks
                        blockSelection[activeSlotLeft]--;
                        if (blockSelection[activeSlotLeft] < 0)
                        {
                            blockSelection[activeSlotLeft] = mechanicBlocks.Length - 1;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(mechanicBlocks[blockSelection[activeSlotLeft]], 1);
                        break;
                }
                // Keeps the player's held item and the action guide in step with the new block.
                resetWeapons();
                Game1.players[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadDown))
            {
                // switch the number selected in blocks
                switch (activeSlotLeft)
                {
                    // Down steps forward and wraps to 0 when the index reaches the list's Count:
                    // index 4 on the 5-entry simple front list becomes 5, fails the test and
                    // becomes 0.
                    case 1:  // frontTiles
                        blockSelection[activeSlotLeft]++;
                        if (!(blockSelection[activeSlotLeft] < frontBlocks[tileSetSelection].Count()))
                        {
                            blockSelection[activeSlotLeft] = 0;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;
                    case 2: // item blocks
                        blockSelection[activeSlotLeft]++;
                        if (!(blockSelection[activeSlotLeft] < itemBlocks[tileSetSelection].Count()))
                        {
                            blockSelection[activeSlotLeft] = 0;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;
                    case 3: // background blocks
                        blockSelection[activeSlotLeft]++;
                        if (!(blockSelection[activeSlotLeft] < backgroundBlocks[tileSetSelection].Count()))
                        {
                            blockSelection[activeSlotLeft] = 0;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[activeSlotLeft]], 1);
                        break;
                    case 4: // mechanic blocks
                        blockSelection[activeSlotLeft]++;
                        if (!(blockSelection[activeSlotLeft] < mechanicBlocks.Length))
                        {
                            blockSelection[activeSlotLeft] = 0;
                        }
                        mainInventoryItems[activeSlotLeft, 0].reallocateInventoryItem(mechanicBlocks[blockSelection[activeSlotLeft]], 1);
                        break;
                }
                resetWeapons();
                Game1.players[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadLeft)) // tileset left
            {
                // switch themes
                if (tileSetSelection > 0)
                {
                    // Moving to the previous tileset keeps each slot's index where possible and
                    // clamps it to the new list's last entry otherwise. Item index 19 on tileset 1
                    // (20 items) becomes 4 on tileset 0 (5 items). On tileset 0 the press does
                    // nothing.
                    tileSetSelection--;
                    if (!(blockSelection[1] < frontBlocks[tileSetSelection].Count()))
                    {
                        blockSelection[1] = frontBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[1, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[1]], 1);
                    if (!(blockSelection[2] < itemBlocks[tileSetSelection].Count()))
                    {
                        blockSelection[2] = itemBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[2, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[2]], 1);
                    if (!(blockSelection[3] < backgroundBlocks[tileSetSelection].Count()))
                    {
                        blockSelection[3] = backgroundBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[3, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[3]], 1);
                    // Slot 4 is left alone because mechanic blocks do not depend on the tileset.
                    resetWeapons();
                    Game1.players[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
                }
            }
            else if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.DPadRight)) // tileset right
            {
                // switch themes
                if (tileSetSelection < frontBlocks.Count() - 1)
                {
                    // The upper limit is frontBlocks.Count() - 1 = 5, the extras row; clamping
                    // works as for the left press.
                    tileSetSelection++;
                    if (!(blockSelection[1] < frontBlocks[tileSetSelection].Count()))
                    {
                        blockSelection[1] = frontBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[1, 0].reallocateInventoryItem(frontBlocks[tileSetSelection][blockSelection[1]], 1);
                    if (!(blockSelection[2] < itemBlocks[tileSetSelection].Count()))
                    {
                        blockSelection[2] = itemBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[2, 0].reallocateInventoryItem(itemBlocks[tileSetSelection][blockSelection[2]], 1);
                    if (!(blockSelection[3] < backgroundBlocks[tileSetSelection].Count()))
                    {
                        blockSelection[3] = backgroundBlocks[tileSetSelection].Count() - 1;
                    }
                    mainInventoryItems[3, 0].reallocateInventoryItem(backgroundBlocks[tileSetSelection][blockSelection[3]], 1);
                    resetWeapons();
                    Game1.players[playerIndex].getActionGuide.setItemID = mainInventoryItems[activeSlotLeft, 0].getReference;
                }
            }
            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.RightShoulder))
            {
                // The slot moves only while the right weapon is not active; the marker is
                // repositioned either way.
                if (!Game1.players[playerIndex].getRightWeapon.getWeaponActive)
                {
                    activeSlotRight++;
                    // From slot 9 the press gives 10, which is not below mainArrayLength, so the
                    // slot returns to mainArrayLength / 2 = 5.
                    if (activeSlotRight >= mainArrayLength)
                    {
                        activeSlotRight = mainArrayLength / 2;
                    }
                    // The action guide is not updated here; in this code it always follows the
                    // left slot.
                    resetWeapons();
                }
                rightTriggerVect.X = closedInventoryElementArray[activeSlotRight].getElementVect.X;
                rightTriggerVect.Y = closedInventoryElementArray[activeSlotRight].getElementVect.Y - InventoryElement.texture.Height;
            }
        }
        private void openOptions()
        {
            // Builds the option menu for selectedItem, so selectedItem must be filled before this
            // call.
            optionSelection = 0;
            state = State.options;
            optionsSpecial = false;
            optionStrings[0] = "Move";
            optionStrings[1] = "Info";
            optionStrings[2] = "Dispose";
            // Weapon references block discarding, so drawMainInventory then shows only "Move" and
            // "Info".
            if (selectedItem.getReference >= 1024 && selectedItem.getReference <= ID.lastWeapon)
            {
                allowDiscard = false;
            }
            else
            {
                allowDiscard = true;
            }
            // Armour references from ID.baseHeadMan to ID.lastBoots add "Wear" as a fourth option.
            // For other items optionStrings[3] keeps whatever text it already held, but
            // optionsSpecial stays false, so that text is not drawn.
            if (selectedItem.getReference >= ID.baseHeadMan && selectedItem.getReference <= ID.lastBoots)
            {
                optionStrings[3] = "Wear";
                optionsSpecial = true;
            }
            // Option positions start at the item's position and step half an element height per
            // line.
            for (int i = 0; i < optionStringVects.Length; i++)
            {
                optionStringVects[i].X = selectedItem.position.X;
                optionStringVects[i].Y = selectedItem.position.Y + i * InventoryElement.texture.Height / 2;
            }
        }
        private void openSellOptions()
        {
            // Reuses the option menu for selling: the three lines become the action, the quantity
            // and the total, starting at one item.
            optionSelection = 0;
            state = State.options;
            optionsSpecial = false;
            sellQuantity = 1;
            // A price of 12 gives sellValue 12 and the lines "Sell", "Qty: 1" and "$12".
            sellValue = selectedItem.price * sellQuantity;
            optionStrings[0] = "Sell";
            optionStrings[1] = "Qty: " + sellQuantity;
            optionStrings[2] = "$" + sellValue;
            for (int i = 0; i < optionStringVects.Length; i++)
            {
                optionStringVects[i].X = selectedItem.position.X;
                optionStringVects[i].Y = selectedItem.position.Y + i * InventoryElement.texture.Height / 2;
            }
        }
        private void updateQuantityAndPrice()
        {
            // Recomputed after sellQuantity changes: price 12 with quantity 3 gives "Qty: 3" and
            // "$36".
            sellValue = selectedItem.price * sellQuantity;
            optionStrings[1] = "Qty: " + sellQuantity;
            optionStrings[2] = "$" + sellValue;
        }
        public void openInfo()  // opens up info for individual item
        {
            // Shows the left hand's item. It sets state to info and sets inventoryActive, so the
            // next updateInventoryNavigation takes the open path and drawInventory calls
            // drawOptions.
            selectedItem = mainInventoryItems[activeSlotLeft, 0]; // tell it item selected item is item
            inventoryActive = true;
            state = State.info;
            // Moves selectedItem to grid cell [1, 0], where the info view draws it.
            selectedItem.updatePosition(mainInventoryElementArray[1, 0].getElementVect);
            for (int i = 0; i < summaryStrings.Length; i++)
            {
                summaryStrings[i] = selectedItem.attributes[i];
                summaryStringVects[i] = Game1.font.MeasureString(summaryStrings[i]);
                // Summary lines start at column 0 plus the inset and run down from row 1, half an
                // element height apart, so eight lines span four rows.
                summaryStringVects[i].X = mainInventoryElementArray[0, 0].getElementVect.X + infoInset;
                summaryStringVects[i].Y = mainInventoryElementArray[0, 1].getElementVect.Y + InventoryElement.texture.Height * 0.5f * i;
            }
            infoStrings[0] = selectedItem.title;
            infoStringVects[0] = Game1.font.MeasureString(infoStrings[0]);
            // Centres the title across infoRect at its top edge: infoRect x 400, width 480 and
            // text width 120 give 400 + 240 - 60 = 580.
            infoStringVects[0].X = infoRect.X + infoBorder.Width / 2 - infoStringVects[0].X / 2;
            infoStringVects[0].Y = infoRect.Y;

            infoStrings[1] = selectedItem.description;// wraps description
            // The wrap width is the info rectangle less twice the inset, leaving infoInset on each
            // side; the text starts half an element height below the title.
            infoStrings[1] = WrapText.wrapText(Game1.font, infoStrings[1], infoRect, infoInset * 2);
            infoStringVects[1].X = infoRect.X + infoInset;
            infoStringVects[1].Y = infoRect.Y + InventoryElement.texture.Height / 2;
        }
        /// <summary>
        /// Function to return a boolean that is true when the player exits the info options to their inventory again
        /// </summary>
        /// <returns></returns>
        public bool updateOptions()
        {
            // Any face button closes the info view: it plays the select sound, clears
            // inventoryActive and returns true. With no press it returns false and changes
            // nothing; state stays at info either way.
            if (Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.A) ||
                Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.B) ||
                Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.X) ||
                Game1.controllingPlayers.buttonPressed(playerIndex, Buttons.Y))
            {
                GameSoundEffects.select.Play();
                inventoryActive = false;
                return true;
            }
            else
            {
                return false;
            }
        }
        public void drawOptions(SpriteBatch spritebatch)
        {
            // Draws the info panel in its own batch with the player's camera scale, then the
            // closed bar in a second batch, so the caller must not have a batch open.
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
            spritebatch.Draw(infoBorder, infoRect, new Color(64, 64, 128));
            for (int i = 0; i < infoStrings.Length; i++)
            {
                // The title is drawn yellow and the description white.
                spritebatch.DrawString(Game1.font, infoStrings[i], infoStringVects[i], i == 0 ? Color.Yellow : Color.White);
            }
            // The summary lines openInfo lays out half an element apart, as drawMainInventory's
            // info view draws them; the font is scaled to that spacing.
            spritebatch.Draw(summaryBorder, mainInventoryElementArray[0, 0].getElementVect, new Color(128, 64, 64));
            // 64-pixel elements with a line spacing of 40 give 32 / 40 = 0.8. A spacing of 20
            // would give 1.6, which is capped at 1, so the text never grows.
            float summaryScale = Math.Min(1f, InventoryElement.texture.Height * 0.5f / Game1.font.LineSpacing);
            for (int i = 0; i < summaryStrings.Length; i++)
            {
                spritebatch.DrawString(Game1.font, summaryStrings[i], summaryStringVects[i], Color.White, 0f, Vector2.Zero, summaryScale, SpriteEffects.None, 0f);
            }
            spritebatch.End();
            // Called after End because drawClosedInventory begins its own batch.
            drawClosedInventory(spritebatch);
        }
        private void selectItem(ref InventoryItem item)
        {
            // Empty slots (reference 0) are ignored. Otherwise the slot's reference and quantity
            // move into selectedItem, selectedItem takes the slot's position, and the slot is
            // emptied.
            if (item.getReference != 0)
            {
                itemSelected = true;
                selectedItem.reallocateInventoryItem(item.getReference, item.getQuantity);
                if (itemSelected)
                    selectedItem.updatePosition(item.position);
                item.reallocateInventoryItem(0, 0);
            }
        }
        private void dropSelectedItem(ref InventoryItem item)
        {
            // Three cases: merge into a stack of the same stackable item, place into an empty
            // slot, or swap, which makes the slot's former item the one held.
            itemSelected = false;
            if (selectedItem.getReference == item.getReference && item.getMaxQuantity > 1)
            {
                // addItems returns the count that did not fit, as both its uses here treat it, so
                // this removes only the number added. Dropping 15 onto a stack of 10 with a
                // maximum of 20: addItems(15) returns 5, 10 are removed and 5 stay held.
                selectedItem.removeItems(selectedItem.getQuantity - item.addItems(selectedItem.getQuantity));
                if (selectedItem.getQuantity > 0)
                {
                    // either add leftover items to end of inventory or before other stacks of the same item in other locations
                    addInventoryItemMain(selectedItem.getReference, selectedItem.getQuantity);
                }
            }
            else if (item.getReference == 0)
            {
                // Empty slot: the whole held stack moves into it and the holder is cleared.
                item.reallocateInventoryItem(selectedItem.getReference, selectedItem.getQuantity);
                selectedItem.reallocateInventoryItem(0, 0);
            }
            else
            {
                // swaps item
                int newRef = item.getReference;
                int newQty = item.getQuantity;
                item.reallocateInventoryItem(selectedItem.getReference, selectedItem.getQuantity);
                selectedItem.reallocateInventoryItem(newRef, newQty);
                // The cursor keeps holding the item it swapped out.
                itemSelected = true;
            }
        }

        /// <summary>
        /// Returns the count that could not be placed, 0 when everything fits. Both passes scan row
        /// by row from row 0, the hand bar, left to right.
        /// </summary>
        public int addInventoryItemMain(int ItemReference, int ItemQuantity) // adds item to first available space in main inventory
        {
            // adds items to existing stacks (or makes new ones) until its not possible to add any more items
            for (int j = 0; j < mainArrayHeight; j++)
            {
                for (int i = 0; i < mainArrayLength; i++)
                {
                    // A cell reached with nothing left ends the scan early. A quantity that
                    // reaches 0 on the last cell falls through to the final return, which gives 0.
                    if (ItemQuantity > 0)
                    {
                        // The first pass only tops up stacks of the same reference that are below
                        // their maximum, so existing stacks fill before new slots are used.
                        if (mainInventoryItems[i, j].getReference == ItemReference && mainInventoryItems[i, j].getQuantity < mainInventoryItems[i, j].getMaxQuantity)
                        {
                            ItemQuantity = mainInventoryItems[i, j].addItems(ItemQuantity); // if its possible to add items to an item within the same row because it is the same item, add items from row parallel to player by one up one down in order
                        }
                    }
                    else
                    {
                        return ItemQuantity;
                    }
                }
            }
            // adds it to all other empty positions
            for (int j = 0; j < mainArrayHeight; j++)
            {
                for (int i = 0; i < mainArrayLength; i++)
                {
                    if (ItemQuantity > 0)
                    {
                        // In the second pass an empty slot takes one item by reallocation, then
                        // addItems adds as many of the rest as fit: 5 items into an empty slot
                        // place 1, and the other 4 go to addItems.
                        if (mainInventoryItems[i, j].getReference == 0)
                        {
                            mainInventoryItems[i, j].reallocateInventoryItem(ItemReference, 1);
                            ItemQuantity--;
                            ItemQuantity = mainInventoryItems[i, j].addItems(ItemQuantity); // if its possible to add items to an item within the same row because it is the same item, add items from row parallel to player by one up one down in order
                        }
                    }
                    else
                    {
                        return ItemQuantity;
                    }
                }
            }
            return ItemQuantity;
        }
        public InventoryItem getActiveItemLeft()
        {
            // Row 0 of the grid is the hand bar, so hand items live at [slot, 0].
            return mainInventoryItems[activeSlotLeft, 0];
        }
        public InventoryItem getActiveItemRight()
        {
            return mainInventoryItems[activeSlotRight, 0];
        }
        public void removeInventoryItemLeft()
        {
            // Removes one of the left hand's item; empty slots are skipped.
            if (mainInventoryItems[activeSlotLeft, 0].getReference != 0)
            {
                // subtract one quantity of the first item that the player has
                mainInventoryItems[activeSlotLeft, 0].removeItem();
            }
        }
        public void removeInventoryItemRight()
        {
            if (mainInventoryItems[activeSlotRight, 0].getReference != 0)
            {
                // subtract one quantity of the first item that the player has
                mainInventoryItems[activeSlotRight, 0].removeItem();
            }
        }
        /// <summary>
        /// Scans every slot, so itemRef 0 matches any empty slot.
        /// </summary>
        public bool checkItemPresent(int itemRef)
        {
            for (int j = 0; j < mainArrayHeight; j++)
            {
                for (int i = 0; i < mainArrayLength; i++)
                {
                    if (mainInventoryItems[i, j].getReference == itemRef)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary> 
        /// Inventory drawing functions
        /// </summary>
        public void drawInventory(SpriteBatch spritebatch)
        {
            // Uses the same flag as the update path: the open view draws the info panel through
            // drawOptions and the closed view draws the hand bar. The pause menu is drawn last, on
            // top of either.
            if (inventoryActive)
            {
                switch (inventoryArea)
                {
                    case InventoryArea.mainArray:
                        drawOptions(spritebatch);
                        break;
                }
            }
            else
            {
                drawClosedInventory(spritebatch);
            }
            if (Game1.players[playerIndex].state == Player.State.paused)
            {
                pauseMenu.draw(spritebatch);
            }
        }
        public void drawMainInventory(SpriteBatch spritebatch)
        {
            // Draws the open grid in its own batch; drawMoney opens no batch and runs inside this
            // one.
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
            drawMoney(spritebatch);
            // Info view: the summary and info borders, the item in cell [1, 0], and the text
            // openInfo laid out, at full font size.
            if (state == State.info)
            {
                spritebatch.Draw(summaryBorder, mainInventoryElementArray[0, 0].getElementVect, new Color(128, 64, 64));
                spritebatch.Draw(infoBorder, mainInventoryElementArray[3, 0].getElementVect, new Color(64, 64, 128));
                mainInventoryElementArray[1, 0].drawSelectedInventoryElement(spritebatch, itemSelected);
                spritebatch.Draw(selectedItemBorder, mainInventoryElementArray[1, 0].getElementVect, new Color(128, 64, 64));
                selectedItem.drawUnselectedItem(spritebatch);
                for (int i = 0; i < summaryStrings.Length; i++)
                {
                    spritebatch.DrawString(Game1.font, summaryStrings[i], summaryStringVects[i], Color.White);
                }
                for (int i = 0; i < infoStrings.Length; i++)
                {
                    spritebatch.DrawString(Game1.font, infoStrings[i], infoStringVects[i], Color.White);
                }
            }
            else
            {
                // Rows 1 to 4 get the plain border. Row 0 instead gets two hand borders, at
                // columns 0 and 5, marking the two hands' groups.
                for (int i = 1; i < mainArrayHeight; i++)
                {
                    spritebatch.Draw(mainInventoryBorder, mainInventoryElementArray[0, i].getElementVect, new Color(64, 128, 64));
                }
                spritebatch.Draw(handBorder, mainInventoryElementArray[0, 0].getElementVect, new Color(192, 64, 64));
                spritebatch.Draw(handBorder, mainInventoryElementArray[mainArrayLength / 2, 0].getElementVect, new Color(64, 64, 192));
                for (int i = 0; i < mainArrayLength; i++)
                {
                    for (int j = 0; j < mainArrayHeight; j++)
                    {
                        // The cursor cell is skipped here and drawn after the loop, so its frame
                        // and item sit on top of their neighbours.
                        if (activeSlotMainX != i || activeSlotMainY != j)
                        {
                            mainInventoryElementArray[i, j].drawUnselectedInventoryElementSolid(spritebatch);
                            mainInventoryItems[i, j].drawUnselectedItem(spritebatch);
                        }
                    }
                }
                if (state == State.options)
                {
                    spritebatch.Draw(optionsBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(128, 64, 64));
                    // Number of option lines: 4 with optionsSpecial (armour), otherwise 3 when
                    // discard is allowed, otherwise 2. A weapon shows only Move and Info.
                    for (int i = 0; i < (optionsSpecial ? optionStrings.Length : allowDiscard ? optionStrings.Length - 1 : optionStrings.Length - 2); i++)
                    {
                        spritebatch.DrawString(Game1.font, optionStrings[i], new Vector2(mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect.X + InventoryElement.texture.Width, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect.Y + i * InventoryElement.texture.Height / 2), i == optionSelection ? Color.Yellow : Color.White);
                    }
                }
                mainInventoryElementArray[activeSlotMainX, activeSlotMainY].drawSelectedInventoryElement(spritebatch, itemSelected);
                // While carrying, the held item is drawn at the cursor; otherwise the cell's own
                // item is, with a different tint. Either way the quantity frame is used for counts
                // above 1.
                if (itemSelected)
                {
                    spritebatch.Draw(selectedItem.getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(128, 64, 64));
                    selectedItem.drawSelectedItem(spritebatch);
                }
                else
                {
                    spritebatch.Draw(mainInventoryItems[activeSlotMainX, activeSlotMainY].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(150, 120, 64));
                    mainInventoryItems[activeSlotMainX, activeSlotMainY].drawSelectedItem(spritebatch);
                }
            }
            spritebatch.End();
        }
        /// <summary>
        /// Draws the hand bar at row 0 of the open grid rather than at the closed bar positions. It
        /// opens no batch, so the caller must already have called Begin.
        /// </summary>
        public void drawClosedInventory2(SpriteBatch spritebatch) // version without using sprite scale
        {
            spritebatch.Draw(bumpersAndTriggers, leftBumperVect, leftBumperSource, Color.White);
            spritebatch.Draw(bumpersAndTriggers, rightBumperVect, rightBumperSource, Color.White);
            spritebatch.Draw(handBorder, mainInventoryElementArray[0, 0].getElementVect, new Color(192, 64, 64,192));
            spritebatch.Draw(handBorder, mainInventoryElementArray[mainArrayLength / 2, 0].getElementVect, new Color(64, 64, 192,255));
            spritebatch.Draw(bumpersAndTriggers, leftTriggerVect, leftTriggerSource, Color.White);
            spritebatch.Draw(bumpersAndTriggers, rightTriggerVect, rightTriggerSource, Color.White);
            spritebatch.Draw(mainInventoryItems[activeSlotLeft, 0].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotLeft, 0].getElementVect, new Color(192, 64, 64));
            spritebatch.Draw(mainInventoryItems[activeSlotRight, 0].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotRight, 0].getElementVect, new Color(64, 64, 192));
            for (int i = 0; i < mainArrayLength; i++)
            {
                if (activeSlotLeft == i || activeSlotRight == i)
                {
                    mainInventoryElementArray[i, 0].drawSelectedInventoryElement(spritebatch, itemSelected);
                    mainInventoryItems[i, 0].drawSelectedItem(spritebatch);
                }
                else
                {
                    mainInventoryElementArray[i, 0].drawUnselectedInventoryElementTransparent(spritebatch);
                    mainInventoryItems[i, 0].drawUnselectedItem(spritebatch);
                }
            }
        }
        /// <summary>
        /// Wraps its drawing in its own Begin and End with the camera's sprite scale. Items are
        /// drawn at the closed bar positions passed in, not at their stored positions.
        /// </summary>
        public void drawClosedInventory(SpriteBatch spritebatch) // version using sprite scale
        {
            spritebatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, Game1.cameraArray[playerIndex].spriteScale);
            spritebatch.Draw(bumpersAndTriggers, leftBumperVect, leftBumperSource, Color.White);
            spritebatch.Draw(bumpersAndTriggers, rightBumperVect, rightBumperSource, Color.White);
            spritebatch.Draw(handBorder, closedInventoryElementArray[0].getElementVect, new Color(192, 64, 64, 192));
            spritebatch.Draw(handBorder, closedInventoryElementArray[mainArrayLength / 2].getElementVect, new Color(64, 64, 192, 255));
            spritebatch.Draw(bumpersAndTriggers, leftTriggerVect, leftTriggerSource, Color.White);
            spritebatch.Draw(bumpersAndTriggers, rightTriggerVect, rightTriggerSource, Color.White);
            // Each active slot gets the frame for its quantity, tinted per hand to match the hand
            // borders above.
            spritebatch.Draw(mainInventoryItems[activeSlotLeft, 0].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, closedInventoryElementArray[activeSlotLeft].getElementVect, new Color(192, 64, 64));
            spritebatch.Draw(mainInventoryItems[activeSlotRight, 0].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, closedInventoryElementArray[activeSlotRight].getElementVect, new Color(64, 64, 192));
            for (int i = 0; i < mainArrayLength; i++)
            {
                // The two active slots use the selected style and every other slot the transparent
                // one.
                if (activeSlotLeft == i || activeSlotRight == i)
                {
                    closedInventoryElementArray[i].drawSelectedInventoryElement(spritebatch, itemSelected);
                    mainInventoryItems[i, 0].drawSelectedItem(spritebatch, closedInventoryElementArray[i].getElementVect);
                }
                else
                {
                    closedInventoryElementArray[i].drawUnselectedInventoryElementTransparent(spritebatch);
                    mainInventoryItems[i, 0].drawUnselectedItem(spritebatch, closedInventoryElementArray[i].getElementVect);
                }
            }
            spritebatch.End();
        }

        /// <summary>
        /// Opens no batch, so it must be called between Begin and End. Unlike drawMainInventory,
        /// every row, the hand row included, gets the plain border.
        /// </summary>
        public void drawSellInventory(SpriteBatch spritebatch)
        {
            for (int i = 0; i < mainArrayHeight; i++)
            {
                spritebatch.Draw(mainInventoryBorder, mainInventoryElementArray[0, i].getElementVect, new Color(64, 64, 255));
            }
            for (int i = 0; i < mainArrayLength; i++)
            {
                for (int j = 0; j < mainArrayHeight; j++)
                {
                    if (activeSlotMainX != i || activeSlotMainY != j)
                    {
                        mainInventoryElementArray[i, j].drawUnselectedInventoryElementSolid(spritebatch);
                        mainInventoryItems[i, j].drawUnselectedItem(spritebatch);
                    }
                }
            }
            if (state == State.options)
            {
                spritebatch.Draw(optionsBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(128, 64, 64));
                // After openSellOptions optionsSpecial is false, so three lines show: the action,
                // the quantity and the total.
                for (int i = 0; i < (optionsSpecial ? optionStrings.Length : optionStrings.Length - 1); i++)
                {
                    spritebatch.DrawString(Game1.font, optionStrings[i], new Vector2(mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect.X + InventoryElement.texture.Width, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect.Y + i * InventoryElement.texture.Height / 2), i == optionSelection ? Color.Yellow : Color.White);
                }
            }
            mainInventoryElementArray[activeSlotMainX, activeSlotMainY].drawSelectedInventoryElement(spritebatch, itemSelected);
            if (itemSelected)
            {
                spritebatch.Draw(selectedItem.getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(128, 64, 64));
                selectedItem.drawSelectedItem(spritebatch);
            }
            else
            {
                spritebatch.Draw(mainInventoryItems[activeSlotMainX, activeSlotMainY].getQuantity > 1 ? selectedItemBorderWithQuantity : selectedItemBorder, mainInventoryElementArray[activeSlotMainX, activeSlotMainY].getElementVect, new Color(255, 64, 64));
                mainInventoryItems[activeSlotMainX, activeSlotMainY].drawSelectedItem(spritebatch);
            }
        }
        /// <summary>
        /// Draws at the positions set by loadContent and updateMoney, inside the caller's batch.
        /// </summary>
        public void drawMoney(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(moneyBorder, moneyBorderVect, moneyBorderColor);
            spriteBatch.DrawString(Game1.font, moneyString, moneyStringVect, Color.White);
        }

        /// <summary>
        /// navigate is the starting value; openOptions and openSellOptions set options, and
        /// openInfo sets info.
        /// </summary>
        private enum State { navigate, options, info }
        /// <summary>
        /// The single area that updateOpenInventory and drawInventory switch on.
        /// </summary>
        public enum InventoryArea { mainArray = 0 }
    }
}
