using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class InventoryItem
    {
        public string title = "", description = "";
        public string[] attributes = new string[8];
        public int price;
        public Texture2D texture;
        public Vector2 position;
        public InventoryItem() { }
        public InventoryItem(Vector2 position) { this.position = position; }
        public static void loadTextures(ContentManager Content) { }
        public void reallocateInventoryItem(int reference, int quantity) { throw new NotImplementedException(); }
        public int getReference { get { throw new NotImplementedException(); } }
        public int getQuantity { get { throw new NotImplementedException(); } }
        public int getMaxQuantity { get { throw new NotImplementedException(); } }
        public int addItems(int quantity) { throw new NotImplementedException(); }
        public void removeItem() { throw new NotImplementedException(); }
        public void removeItems(int quantity) { throw new NotImplementedException(); }
        public void updatePosition(Vector2 topLeft) { throw new NotImplementedException(); }
        public void drawSelectedItem(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
        public void drawSelectedItem(SpriteBatch spriteBatch, Vector2 topLeft) { throw new NotImplementedException(); }
        public void drawUnselectedItem(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
        public void drawUnselectedItem(SpriteBatch spriteBatch, Vector2 topLeft) { throw new NotImplementedException(); }
        public void drawCarriedItem(SpriteBatch spriteBatch, Vector2 position, Color color, float rotation, SpriteEffects effects) { throw new NotImplementedException(); }
    }
}
