using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class ItemBlock
    {
        public enum BlockType { none, solid, platform }
        public enum ConnectionType { none, floor, leftWall, rightWall, eitherWall, ceiling, all, rear }
        public BlockType type;
        public ConnectionType connectionType;
        public int reference;
        public bool[] selected = new bool[4];
        public bool interactableItem, secondaryInteraction, illuminated;
        public static void loadTextures(ContentManager Content) { }
        public void reallocate(int reference, int i, int j, int k, int l) { throw new NotImplementedException(); }
        public void reallocate(int i, int j, int k, int l) { throw new NotImplementedException(); }
        public Rectangle getRect { get { throw new NotImplementedException(); } }
        public void interact(Player player) { throw new NotImplementedException(); }
        public void interact2(Player player) { throw new NotImplementedException(); }
        public bool damage(int strength) { throw new NotImplementedException(); }
        public void choppedTreeTop() { throw new NotImplementedException(); }
        public void updateTransporter(GameTime gameTime) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch, Rectangle cameraArea, int playerIndex) { throw new NotImplementedException(); }
    }
}
