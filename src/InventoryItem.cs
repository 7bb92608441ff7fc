/*
 * Holds one inventory stack and everything the menus show for it. reallocateInventoryItem finds
 * the first family whose ID ranges cover the ID, which gives the description, price and stack cap.
 * The title comes from a table built once by reflection over the constants in ID, and the icon
 * atlas and cell are chosen from the ID's band. addItems and removeItems change only the quantity
 * and the two stack lines of the attributes, and an item that runs out is cleared. loadTextures
 * must run before items are reallocated and drawn, because reallocation copies the atlas reference
 * that is current at that moment.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// One stack in one inventory slot. A reference of 0 is an empty slot: no texture, quantity 0,
    /// and blank (never null) strings, since the info view measures and wraps them.
    /// </summary>
    public class InventoryItem
    {
        public string title = "", description = "";
        /// <summary>
        /// Eight info lines filled by reallocateInventoryItem: 0 ID, 1 type, 2 family, 3 layer, 4
        /// stack, 5 value, 6 total, 7 use; updateStackAttributes rewrites only 4 and 6.
        /// </summary>
        public string[] attributes = { "", "", "", "", "", "", "", "" };
        /// <summary>
        /// Value of one unit, taken from the family; the Total line multiplies it by quantity.
        /// </summary>
        public int price;
        public Texture2D texture;
        /// <summary>
        /// Top-left of the slot, used by the draw overloads that take no position; reallocation
        /// keeps it and clear leaves it alone.
        /// </summary>
        public Vector2 position;

        /// <summary>
        /// maxQuantity is the family's stack cap, and 0 while the slot is empty.
        /// </summary>
        private int reference, quantity, maxQuantity;
        /// <summary>
        /// Cell inside texture. clear leaves it and the three names below untouched, but every draw
        /// method returns early when reference is 0, so the stale values are not used.
        /// </summary>
        private Rectangle sourceRect;
        private string typeName, familyName, useName;

        /*Icons: one atlas per band of IDs, 40 px cells, 16 to a row*/
        private const int iconSize = 40, iconsPerRow = 16;
        /// <summary>
        /// Indexed by reference / 256. For ID 300 that is atlas 1; cell 44 gives column 12 and row
        /// 2, so the source rectangle is (480, 80, 40, 40).
        /// </summary>
        private static Texture2D[] blockIcons = new Texture2D[4]; // front, item, background, mechanic layers
        private static Texture2D toolIcons, armourIcons;
        /// <summary>
        /// The position in this array is the icon's column in the tools atlas; an ID that is not
        /// listed gets IndexOf -1, which Math.Max turns into column 0.
        /// </summary>
        private static readonly int[] toolIDs = { ID.pickAxe, ID.axe, ID.hammer, ID.wireCutters };
        /// <summary>
        /// Indexed by reference / 256, in the same way as blockIcons.
        /// </summary>
        private static readonly string[] layerTypeNames = { "Front Block", "Item", "Background Block", "Mechanic Block" };
        /// <summary>
        /// Indexed by the armour row, 0 to 3, that reallocation works out.
        /// </summary>
        private static readonly string[] clothingTypeNames = { "Head Clothing", "Torso Clothing", "Leg Clothing", "Foot Clothing" };
        /// <summary>
        /// Grey tint with alpha 200 for unselected slots; selected slots draw in White.
        /// </summary>
        private static Color unselectedColor = new Color(200, 200, 200, 200);

        /*Per-ID data*/
        private class Family
        {
            /// <summary>
            /// For example, Seats has three pairs, so an ID matches if it lies in any one of the
            /// three runs.
            /// </summary>
            public int[] ranges; // inclusive first/last pairs
            public string name, description;
            /// <summary>
            /// max is the stack cap copied into maxQuantity.
            /// </summary>
            public int price, max;
            public Family(int[] ranges, string name, string description, int price, int max)
            {
                this.ranges = ranges;
                this.name = name;
                this.description = description;
                this.price = price;
                this.max = max;
            }
        }
        // Stacks stay within 255 because InventorySlot saves the quantity as a byte; tools and
        // clothing stack to 1 so that dropping one on another swaps them instead of merging.
        private static readonly Family[] families =
        {
            new Family(new[] { ID.water1, ID.water10 }, "Water", "Flowing water. It runs into the empty space around it.", 1, 99),
            new Family(new[] { ID.earth, ID.set4RoofFront }, "Building Blocks", "A solid block of terrain, brick or roofing for building with.", 1, 99),
            new Family(new[] { ID.set1WindowFront, ID.turquiseGlassFront }, "Windows", "A see-through block of glass.", 2, 99),
            new Family(new[] { ID.woodBrickPlatform, ID.set4Shelf }, "Platforms", "Stand on it, or hold down to drop through it.", 2, 99),
            new Family(new[] { ID.set2StairsLeft, ID.set4StairsRight, ID.set1LeftSlope, ID.turquiseGlassRightSlope }, "Stairs and Slopes", "A slope that can be walked up and down.", 2, 99),
            new Family(new[] { ID.set2Banister, ID.set4Banister }, "Banisters", "A rail to finish stairs and landings.", 2, 99),
            new Family(new[] { ID.set1DoorClosed, ID.set4DoorOpen }, "Doors", "Press X to open or close it.", 10, 99),
            new Family(new[] { ID.set1TrapDoorClosed, ID.set4TrapDoorOpenUp }, "Trap Doors", "Press X to open or close it.", 10, 99),
            new Family(new[] { ID.set1LightOn, ID.set4LightOff }, "Lights", "Press X to switch the light on or off. Held in the left hand it lights the way.", 10, 99),
            new Family(new[] { ID.set1SwitchOn, ID.set4SwitchOff }, "Switches", "Press X to flip it. Placed on a wire it sends a current along it.", 10, 99),
            new Family(new[] { ID.set1Table, ID.set4Table, ID.set1CoffeeTable, ID.set4CoffeeTable }, "Tables", "A surface that other items can stand on.", 10, 99),
            new Family(new[] { ID.set1ChairL, ID.set4ChairR, ID.set1SofaL, ID.set4SofaR, ID.set1ToiletL, ID.set4ToiletR }, "Seats", "Press X to sit down and B to turn it around.", 10, 99),
            new Family(new[] { ID.set1BedL, ID.set4BedR }, "Beds", "Press X to lie down and B to turn it around.", 10, 99),
            new Family(new[] { ID.drawBridgeSolid, ID.ladderEmpty }, "Mechanisms", "Press X to work it. A transporter placed on a wire takes you to another transporter on the same wire.", 20, 99),
            new Family(new[] { ID.set1CookerL, ID.set4DresserR, ID.set1BookcaseL, ID.set4BathSinkR }, "Furniture", "Household furniture. Press B to turn it around.", 10, 99),
            new Family(new[] { ID.blueCurtainsOpen, ID.turquioseCurtainsClosed }, "Curtains", "Press X to open or close them.", 5, 99),
            new Family(new[] { ID.tvLeft, ID.stereoRight }, "Electronics", "Press X to play it.", 15, 99),
            new Family(new[] { ID.terracottaPlantPot, ID.grandfatherClockRight }, "Decorations", "A decoration for walls and surfaces.", 5, 99),
            new Family(new[] { ID.forestTree, ID.pinkFlower }, "Nature", "A natural plant.", 1, 99),
            new Family(new[] { ID.earthRear, ID.lastSkirtingBoard }, "Background Blocks", "A rear wall. It does not block the light.", 1, 99),
            new Family(new[] { ID.redWire, ID.rightChannel }, "Wiring", "Wire carries a current; channels send it up, down, left or right.", 2, 99),
            new Family(new[] { ID.pickAxe, ID.pickAxe }, "Tools", "Breaks front blocks.", 50, 1),
            new Family(new[] { ID.axe, ID.axe }, "Tools", "Chops down trees and breaks items.", 50, 1),
            new Family(new[] { ID.hammer, ID.hammer }, "Tools", "Breaks background blocks.", 50, 1),
            new Family(new[] { ID.wireCutters, ID.wireCutters }, "Tools", "Cuts wires and channels.", 50, 1),
            new Family(new[] { ID.baseHeadMan, ID.lastBoots }, "Clothing", "Cosmetic clothing. Choose Wear from the options menu to put it on.", 25, 1),
        };
        /// <summary>
        /// Not in families, so findFamily returns it only after every range has failed to match.
        /// </summary>
        private static readonly Family otherFamily = new Family(new int[0], "Miscellaneous", "An item.", 1, 99);

        // The cosmetic sets are named as GenericArmour describes them.
        private static readonly int[] cosmeticIDs =
        {
            ID.setCosmeticHat1, ID.setCosmeticTorso1, ID.setCosmeticPelvis1, ID.setCosmeticBoots1,
            ID.setCosmeticHat2, ID.setCosmeticTorso2, ID.setCosmeticPelvis2, ID.setCosmeticBoots2,
            ID.setCosmeticHat3, ID.setCosmeticTorso3, ID.setCosmeticPelvis3, ID.setCosmeticBoots3,
            ID.setCosmeticHat4, ID.setCosmeticTorso4, ID.setCosmeticPelvis4, ID.setCosmeticBoots4
        };
        /// <summary>
        /// Parallel to cosmeticIDs, so both arrays must keep the same order and length, because
        /// readTitles indexes them with the same n.
        /// </summary>
        private static readonly string[] cosmeticTitles =
        {
            "Prospector Hat", "Prospector Shirt", "Prospector Jeans", "Prospector Boots",
            "Knight's Helmet", "Knight's Breast Plate", "Knight's Groin Plate", "Knight's Boots",
            "Contemporary Hat", "Contemporary Top", "Contemporary Trousers", "Contemporary Boots",
            "Futuristic Helmet", "Futuristic Top", "Futuristic Trousers", "Futuristic Boots"
        };
        // Declared after the arrays it reads, since static fields initialise in order.
        private static readonly Dictionary<int, string> titles = readTitles();

        /// <summary>
        /// position stays at the zero vector until updatePosition or the other constructor sets it.
        /// </summary>
        public InventoryItem() { }
        public InventoryItem(Vector2 position) { this.position = position; }

        /// <summary>
        /// Each item stores the atlas reference that is current when it is reallocated, so any item
        /// reallocated before this call keeps a null texture.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            blockIcons[0] = Content.Load<Texture2D>("Icons/frontBlocks");
            blockIcons[1] = Content.Load<Texture2D>("Icons/itemBlocks");
            blockIcons[2] = Content.Load<Texture2D>("Icons/backgroundBlocks");
            blockIcons[3] = Content.Load<Texture2D>("Icons/mechanicBlocks");
            toolIcons = Content.Load<Texture2D>("Icons/tools");
            armourIcons = Content.Load<Texture2D>("Icons/armour");
        }

        /// <summary>
        /// Titles come from the constant names in ID ("set1DoorClosed" gives "Set 1 Door Closed").
        /// Band markers and the particle and screen numbers, which reuse small values, are left out.
        /// </summary>
        private static Dictionary<int, string> readTitles()
        {
            Dictionary<int, string> names = new Dictionary<int, string>();
            // Only literal (const) fields are taken. The (int) unboxing below assumes every public
            // constant in ID is an int.
            foreach (FieldInfo field in typeof(ID).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                string name = field.Name;
                if (!field.IsLiteral || name.StartsWith("empty") || name.StartsWith("last") || name.EndsWith("Particle") || name.EndsWith("Screen"))
                    continue;
                // When two constants share a value, the later assignment replaces the earlier
                // title.
                names[(int)field.GetRawConstantValue()] = humanise(name);
            }
            // Runs after the reflected names, so the set titles always replace the humanised ones
            // for these IDs.
            for (int n = 0; n < cosmeticIDs.Length; n++)
            {
                names[cosmeticIDs[n]] = cosmeticTitles[n];
            }
            return names;
        }

        private static string humanise(string name)
        {
            StringBuilder words = new StringBuilder();
            // Only the first letter is capitalised; the rest keep the case they have in the
            // constant name.
            words.Append(char.ToUpper(name[0]));
            for (int n = 1; n < name.Length; n++)
            {
                // A new word starts at a capital after a small letter or digit, and where letters
                // and digits meet.
                if ((char.IsUpper(name[n]) && !char.IsUpper(name[n - 1])) || char.IsDigit(name[n]) != char.IsDigit(name[n - 1]))
                    words.Append(' ');
                words.Append(name[n]);
            }
            // Corrects spellings taken from the constant names. The replacements apply to any
            // matching text anywhere in the title.
            return words.ToString().Replace("Turquise", "Turquoise").Replace("Turquiose", "Turquoise").Replace("Draws", "Drawers").Replace("Amour", "Armour");
        }

        /// <summary>
        /// Scans families in array order and returns the first whose range contains the ID, so an
        /// earlier family wins where ranges overlap.
        /// </summary>
        private static Family findFamily(int reference)
        {
            foreach (Family family in families)
            {
                for (int n = 0; n < family.ranges.Length; n += 2)
                {
                    if (reference >= family.ranges[n] && reference <= family.ranges[n + 1])
                        return family;
                }
            }
            return otherFamily;
        }

        /// <summary>
        /// Replaces the contents; the position is kept. A reference or quantity of 0 or less
        /// empties the item, and the quantity is capped at the item's stack size.
        /// </summary>
        public void reallocateInventoryItem(int reference, int quantity)
        {
            // Both cases give an empty slot: reference 0, quantity 0 and blank strings.
            if (reference <= 0 || quantity <= 0)
            {
                clear();
                return;
            }
            this.reference = reference;

            Family family = findFamily(reference);
            // On a miss, TryGetValue leaves title null, so the fallback must follow; an ID with no
            // constant is shown as "Item 1234".
            if (!titles.TryGetValue(reference, out title))
                title = "Item " + reference;
            description = family.description;
            price = family.price;
            maxQuantity = family.max;
            // The excess is dropped, not returned as addItems does. For example, asking for 5 of a
            // tool, whose cap is 1, stores 1.
            this.quantity = Math.Min(quantity, maxQuantity);
            familyName = family.name;

            // IDs below 1024 are blocks and items of the four world layers; the layer is reference
            // / 256.
            if (reference < 1024)
            {
                texture = blockIcons[reference / 256];
                int index = reference % 256;
                sourceRect = new Rectangle(index % iconsPerRow * iconSize, index / iconsPerRow * iconSize, iconSize, iconSize);
                typeName = layerTypeNames[reference / 256];
                useName = "Place";
            }
            else if (reference <= ID.lastWeapon)
            {
                texture = toolIcons;
                sourceRect = new Rectangle(Math.Max(0, Array.IndexOf(toolIDs, reference)) * iconSize, 0, iconSize, iconSize);
                typeName = "Tool";
                useName = "Swing";
            }
            else
            {
                // One row per body part; the boots row starts at 8000 (baseBoots). Pieces above
                // the cosmetic sets (x501 armour) share the last column.
                int row = reference >= ID.baseBoots ? 3 : (reference - ID.baseHeadMan) / 1000;
                int column = reference - (row == 3 ? ID.baseBoots : ID.baseHeadMan + row * 1000);
                texture = armourIcons;
                sourceRect = new Rectangle(Math.Min(column, 7) * iconSize, row * iconSize, iconSize, iconSize);
                typeName = clothingTypeNames[row];
                useName = "Wear";
            }

            attributes[0] = "ID: " + reference;
            attributes[1] = "Type: " + typeName;
            attributes[2] = "Family: " + familyName;
            // Tools and clothing belong to no world layer, so they show "-".
            attributes[3] = "Layer: " + (reference < 1024 ? (reference / 256).ToString() : "-");
            attributes[5] = "Value: $" + price;
            attributes[7] = "Use: " + useName;
            // Fills the Stack and Total lines, 4 and 6, from the capped quantity.
            updateStackAttributes();
        }

        private void clear()
        {
            // position, sourceRect and the three names are kept; only what the draw and info code
            // read is reset.
            reference = 0;
            quantity = 0;
            maxQuantity = 0;
            price = 0;
            title = "";
            description = "";
            texture = null;
            for (int n = 0; n < attributes.Length; n++)
            {
                attributes[n] = "";
            }
        }

        private void updateStackAttributes()
        {
            attributes[4] = "Stack: " + quantity + "/" + maxQuantity;
            attributes[6] = "Total: $" + price * quantity;
        }

        public int getReference { get { return reference; } }
        public int getQuantity { get { return quantity; } }
        public int getMaxQuantity { get { return maxQuantity; } }

        /// <summary>
        /// Adds to the stack and returns how many did not fit. An empty item cannot take items
        /// (it has no kind), so all of them are returned.
        /// </summary>
        public int addItems(int quantity)
        {
            // Zero or a negative amount changes nothing and reports no overflow.
            if (quantity <= 0)
                return 0;
            if (reference == 0)
                return quantity;
            this.quantity += quantity;
            int overflow = 0;
            // For example, with a cap of 99, a stack of 95 and 10 added, the sum is 105, so 6 are
            // returned and 99 are kept.
            if (this.quantity > maxQuantity)
            {
                overflow = this.quantity - maxQuantity;
                this.quantity = maxQuantity;
            }
            updateStackAttributes();
            return overflow;
        }

        public void removeItem()
        {
            // Takes one item, for example after a block is placed.
            removeItems(1);
        }

        public void removeItems(int quantity)
        {
            this.quantity -= quantity;
            // Reaching zero or below clears the slot fully. addItems then refuses items until the
            // slot is reallocated with a kind.
            if (this.quantity <= 0)
                clear();
            else
                updateStackAttributes();
        }

        public void updatePosition(Vector2 topLeft)
        {
            position = topLeft;
        }

        public void drawSelectedItem(SpriteBatch spriteBatch)
        {
            drawIcon(spriteBatch, position, Color.White);
        }

        public void drawSelectedItem(SpriteBatch spriteBatch, Vector2 topLeft)
        {
            drawIcon(spriteBatch, topLeft, Color.White);
        }

        public void drawUnselectedItem(SpriteBatch spriteBatch)
        {
            drawIcon(spriteBatch, position, unselectedColor);
        }

        public void drawUnselectedItem(SpriteBatch spriteBatch, Vector2 topLeft)
        {
            drawIcon(spriteBatch, topLeft, unselectedColor);
        }

        /// <summary>
        /// Icon centred in the slot whose top-left is given, shrunk to fit it; the quantity is
        /// written at the left of the lower half when more than one is stacked.
        /// </summary>
        private void drawIcon(SpriteBatch spriteBatch, Vector2 topLeft, Color color)
        {
            if (reference == 0)
                return;
            // The slot size is the size of InventoryElement's slot texture, not the 40 px icon
            // cell.
            float width = InventoryElement.texture.Width, height = InventoryElement.texture.Height;
            // Icons can shrink but never grow: a 32 px wide slot gives 32 / 40 = 0.8.
            float scale = Math.Min(1f, Math.Min(width / sourceRect.Width, height / sourceRect.Height));
            // The origin is the cell's centre, so the icon is centred on the slot's midpoint.
            spriteBatch.Draw(texture, topLeft + new Vector2(width / 2, height / 2), sourceRect, color, 0f,
                new Vector2(sourceRect.Width / 2f, sourceRect.Height / 2f), scale, SpriteEffects.None, 0f);
            if (quantity > 1)
            {
                // The menu font is taller than half a slot, so it is scaled down to fit there.
                float textScale = Math.Min(1f, height / 2 / Game1.font.LineSpacing);
                spriteBatch.DrawString(Game1.font, quantity.ToString(), topLeft + new Vector2(width / 8, height / 2), color, 0f,
                    Vector2.Zero, textScale, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Draws the item in the player's hand, in world space. Player passes the hand point less
        /// (40, 40), so the icon is centred on position + (40, 40).
        /// </summary>
        public void drawCarriedItem(SpriteBatch spriteBatch, Vector2 position, Color color, float rotation, SpriteEffects effects)
        {
            if (reference == 0)
                return;
            // Fits the icon within one block's width and height, never enlarging it, and pivots on
            // its centre so the rotation turns it in place.
            float scale = Math.Min(1f, Math.Min((float)Game1.blockX / sourceRect.Width, (float)Game1.blockY / sourceRect.Height));
            spriteBatch.Draw(texture, position + new Vector2(Game1.blockX, Game1.blockY), sourceRect, color, rotation,
                new Vector2(sourceRect.Width / 2f, sourceRect.Height / 2f), scale, effects, 0f);
        }
    }
}
