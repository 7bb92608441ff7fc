/*
 * Positions and draws one inventory cell. All cells share one texture, tinted by state, and each
 * cell derives anchor points for its item icon and its quantity text. loadTextures must run before
 * any element is constructed, because the constructor and updatePosition read the static texture's
 * size. Callers pick one of the draw methods to show the cell as unselected, selected or with a
 * custom tint.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace New_World_Creation
{
    public class InventoryElement
    {
        /// <summary>
        /// Shared by every element and null until loadTextures runs.
        /// </summary>
        public static Texture2D texture;
        private Vector2 elementVect;
        public Vector2 getElementVect { get { return elementVect; } }
        private Vector2 itemVect;
        public Vector2 getItemVect { get { return itemVect; } }
        private Vector2 quantityVect;
        public Vector2 getQuantityVect { get { return quantityVect; } }

        /// <summary>
        /// The item anchor is the cell's centre, and the quantity anchor sits an eighth of the
        /// width in, both at half height. With a 64x64 texture at (100, 200) they come out as (132,
        /// 232) and (108, 232). The division is on int sizes, so odd sizes round down.
        /// </summary>
        public InventoryElement(Vector2 ElementVect)
        {
            elementVect = ElementVect;
            itemVect = new Vector2(elementVect.X + texture.Width / 2, elementVect.Y + texture.Height / 2);
            quantityVect = new Vector2(elementVect.X + texture.Width / 8, elementVect.Y + texture.Height / 2);
        }

        public static void loadTextures(ContentManager Content)
        {
            texture = Content.Load<Texture2D>("Inventory/inventoryElement");
        }

        /// <summary>
        /// Only the Y of the new position is used; X keeps its constructed value, and both anchors
        /// are recomputed from the result.
        /// </summary>
        public void updatePosition(Vector2 newElementVect)
        {
            elementVect.Y = newElementVect.Y;
            itemVect = new Vector2(elementVect.X + texture.Width / 2, elementVect.Y + texture.Height / 2);
            quantityVect = new Vector2(elementVect.X + texture.Width / 8, elementVect.Y + texture.Height / 2);
        }

        private static Color itemSelectedColor = new Color(255, 64, 64);
        private static Color noItemSelectedColor = new Color(255, 255, 64);
        /// <summary>
        /// Half-alpha grey tint; the solid variant below uses alpha 225 for a nearly opaque cell.
        /// </summary>
        private static Color unselectedColorTransparent = new Color(128, 128, 128, 128);
        private static Color unselectedColorSolid = new Color(169, 169, 169, 225);
        /// <summary>
        /// Unselected draws flip the texture vertically through the full-argument Draw overload,
        /// while the selected and custom-tint draws below draw it unflipped.
        /// </summary>
        public void drawUnselectedInventoryElementTransparent(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, elementVect, null, unselectedColorTransparent, 0f, Vector2.Zero, 1f, SpriteEffects.FlipVertically, 0f);
        }

        public void drawUnselectedInventoryElementSolid(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, elementVect, null, unselectedColorSolid, 0f, Vector2.Zero, 1f, SpriteEffects.FlipVertically, 0f);
        }

        public void drawSelectedInventoryElement(SpriteBatch spriteBatch, bool itemSelected)
        {
            itemSelectedColor = new Color(255, 64, 64);
            noItemSelectedColor = new Color(255, 255, 64);
            if (itemSelected)
            {
                spriteBatch.Draw(texture, elementVect, itemSelectedColor);
            }
            else
            {
                spriteBatch.Draw(texture, elementVect, noItemSelectedColor);
            }
        }
        public void drawInventoryElementSelectColor(SpriteBatch spriteBatch, Color color)
        {
            spriteBatch.Draw(texture, elementVect, color);
        }
    }
}
