/*
 * Holds the data for one piece of armour (its texture, source rectangle, frame size, defence value
 * and an appendage with its own texture, rectangle and rotation vector) plus a static set of base
 * body and cosmetic textures. loadTextures fills those static textures from the content pipeline
 * and has to run before any code reads them, because they stay null until then.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace New_World_Creation
{
    public class Armour
    {
        public Texture2D texture;
        public Rectangle sourceRect;
        public int defence = 0;
        public int frameWidth, frameHeight;
        /// <summary>
        /// Protected, so only Armour and classes derived from it can read or set the description.
        /// </summary>
        protected string description;
        public int reference;

        /// <summary>
        /// The appendage fields describe a second drawable part of the piece, with its own texture,
        /// source rectangle and rotation vector.
        /// </summary>
        public Texture2D appendageTexture;
        public Vector2 appendageRotationVect;
        public Rectangle appendageSourceRect;


        /// <summary>
        /// Static, so each texture has one copy shared by every Armour instance. Protected, so only
        /// Armour and derived classes can reach them.
        /// </summary>
        protected static Texture2D
            baseHeadMan,
            baseTorso,
            baseArm,
            basePelvis,
            baseBoots,

            setCosmeticHat1,
            setCosmeticTorso1,
            setCosmeticArm1,
            setCosmeticPelvis1,
            setCosmeticBoots1,

            setCosmeticHat2,
            setCosmeticTorso2,
            setCosmeticArm2,
            setCosmeticPelvis2,
            setCosmeticBoots2,

            setCosmeticHat3,
            setCosmeticTorso3,
            setCosmeticArm3,
            setCosmeticPelvis3,
            setCosmeticBoots3,

            setCosmeticHat4,
            setCosmeticTorso4,
            setCosmeticArm4,
            setCosmeticPelvis4,
            setCosmeticBoots4;

        public Armour()
        {
        }

        /// <summary>
        /// Loads the five base body-part textures and then four cosmetic sets, each with hat,
        /// torso, arm, pelvis and boots. ContentManager caches by asset name, so a second call
        /// returns the textures already loaded.
        /// </summary>
        public static void loadTextures(ContentManager Content)
        {
            baseHeadMan = Content.Load<Texture2D>("Armour/baseHead120");
            baseTorso = Content.Load<Texture2D>("Armour/baseTorso120");
            baseArm = Content.Load<Texture2D>("Armour/baseArm120");
            basePelvis = Content.Load<Texture2D>("Armour/basePelvis120");
            baseBoots = Content.Load<Texture2D>("Armour/baseBoot120");

            // Set 1 asset names follow a different pattern from sets 2 to 4, so each path has to
            // match its content asset exactly.
            setCosmeticHat1 = Content.Load<Texture2D>("Armour/setCosmeticHat1");
            setCosmeticTorso1 = Content.Load<Texture2D>("Armour/setCosmeticTorso1");
            setCosmeticArm1 = Content.Load<Texture2D>("Armour/setCosmeticArm1");
            setCosmeticPelvis1 = Content.Load<Texture2D>("Armour/setCosmeticPelvis1");
            setCosmeticBoots1 = Content.Load<Texture2D>("Armour/setCosmeticBoot1");

            setCosmeticHat2 = Content.Load<Texture2D>("Armour/set2CosmeticHat");
            setCosmeticTorso2 = Content.Load<Texture2D>("Armour/set2CosmeticTorso");
            setCosmeticArm2 = Content.Load<Texture2D>("Armour/set2CosmeticArm");
            setCosmeticPelvis2 = Content.Load<Texture2D>("Armour/set2CosmeticPelvis");
            setCosmeticBoots2 = Content.Load<Texture2D>("Armour/set2CosmeticBoot");

            setCosmeticHat3 = Content.Load<Texture2D>("Armour/set3CosmeticHat");
            setCosmeticTorso3 = Content.Load<Texture2D>("Armour/set3CosmeticTorso");
            setCosmeticArm3 = Content.Load<Texture2D>("Armour/set3CosmeticArm");
            setCosmeticPelvis3 = Content.Load<Texture2D>("Armour/set3CosmeticPelvis");
            setCosmeticBoots3 = Content.Load<Texture2D>("Armour/set3CosmeticBoot");

            setCosmeticHat4 = Content.Load<Texture2D>("Armour/set4CosmeticHat");
            setCosmeticTorso4 = Content.Load<Texture2D>("Armour/set4CosmeticTorso");
            setCosmeticArm4 = Content.Load<Texture2D>("Armour/set4CosmeticArm");
            setCosmeticPelvis4 = Content.Load<Texture2D>("Armour/set4CosmeticPelvis");
            setCosmeticBoots4 = Content.Load<Texture2D>("Armour/set4CosmeticBoot");

        }
    }
}
