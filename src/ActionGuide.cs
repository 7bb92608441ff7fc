using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class ActionGuide
    {
        public bool active, autoAim;
        public Vector2 positionVect;
        public ActionGuide(Rectangle boundingRect, int playerIndex) { }
        public static void loadTexture(ContentManager Content) { }
        public int setItemID { set { } }
        public Rectangle getActionGuideRect { get { throw new NotImplementedException(); } }
        public void update(Rectangle boundingRect, GameTime gameTime) { throw new NotImplementedException(); }
        public void updateInteractinoButton(GameTime gameTime, Rectangle itemRect) { throw new NotImplementedException(); }
        public void updateInteractinoButton2(Rectangle itemRect) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
        public void drawAutoAim(SpriteBatch spriteBatch, Rectangle activeRect) { throw new NotImplementedException(); }
        public void drawInteractionButton(SpriteBatch spriteBatch) { throw new NotImplementedException(); }
    }
}
