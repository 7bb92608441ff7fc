using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class GenericWeapon
    {
        public enum WeaponType { axe, mallet, pickaxe, mechanic }
        public int reference;
        public WeaponType weaponType;
        public GenericWeapon(bool leftHand) { }
        public static void loadTextures(ContentManager Content) { }
        public void reallocateWeapon(int reference) { throw new NotImplementedException(); }
        public bool getWeaponActive { get; set; }
        public int getWeaponStrength { get { throw new NotImplementedException(); } }
        public bool setOrientationLeft { set { } }
        public void useWeapon(Player player) { throw new NotImplementedException(); }
        public void weaponAction(GameTime gameTime, Player player) { throw new NotImplementedException(); }
        public void draw(SpriteBatch spriteBatch, Player player) { throw new NotImplementedException(); }
    }
}
