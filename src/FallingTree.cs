using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class FallingTree
    {
        public static Texture2D trunkTexture, capTexture;
        public bool active;
        public void createFallingTree(int i, int j, int k, int l, int treeRef, int playerIndex) { throw new NotImplementedException(); }
        public void update(GameTime gameTime) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch, int cameraIndex) { throw new NotImplementedException(); }
    }
}
