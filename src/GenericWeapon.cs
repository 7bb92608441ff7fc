using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// The tool held in one hand. Players are built before loadTextures runs, so the constructor
    /// must not touch the textures; the sprite is picked by weaponType when drawing.
    /// </summary>
    public class GenericWeapon
    {
        public enum WeaponType { axe, mallet, pickaxe, mechanic }
        public int reference;
        public WeaponType weaponType;

        private bool leftHand, orientationLeft;
        private float swingTime;
        // A swing sweeps the arm from above and behind the shoulder down to the front.
        private const float swingDuration = 300, swingStart = 2.5f, swingEnd = 5.0f;
        private const int strength = 1;
        private static Texture2D[] textures = new Texture2D[4]; // indexed by WeaponType

        public GenericWeapon(bool leftHand)
        {
            this.leftHand = leftHand;
        }

        public static void loadTextures(ContentManager Content)
        {
            textures[(int)WeaponType.axe] = Content.Load<Texture2D>("Weapons/axe");
            textures[(int)WeaponType.mallet] = Content.Load<Texture2D>("Weapons/hammer");
            textures[(int)WeaponType.pickaxe] = Content.Load<Texture2D>("Weapons/pickAxe");
            textures[(int)WeaponType.mechanic] = Content.Load<Texture2D>("Weapons/wireCutters");
        }

        /// <summary>
        /// Equips the tool for an ID; any other ID (0 included) leaves the hand empty. Either way
        /// a swing in progress is dropped.
        /// </summary>
        public void reallocateWeapon(int reference)
        {
            getWeaponActive = false;
            this.reference = reference;
            switch (reference)
            {
                case ID.pickAxe:
                    weaponType = WeaponType.pickaxe;
                    break;
                case ID.axe:
                    weaponType = WeaponType.axe;
                    break;
                case ID.hammer:
                    weaponType = WeaponType.mallet;
                    break;
                case ID.wireCutters:
                    weaponType = WeaponType.mechanic;
                    break;
                default:
                    this.reference = 0;
                    break;
            }
        }

        public bool getWeaponActive { get; set; }

        /// <summary>
        /// Hit points a block loses per hit.
        /// </summary>
        public int getWeaponStrength { get { return strength; } }

        public bool setOrientationLeft { set { orientationLeft = value; } }

        /// <summary>
        /// Starts a swing. It is active at once, because Player checks both hands straight after
        /// to decide whether the empty-hand shake plays instead.
        /// </summary>
        public void useWeapon(Player player)
        {
            getWeaponActive = true;
            swingTime = 0;
            GameSoundEffects.weaponSwishPlayer.Play();
        }

        /// <summary>
        /// Runs after the player's animation each frame, so while swinging it overrides the
        /// holding arm's rotation and aims the head at the targeted block.
        /// </summary>
        public void weaponAction(GameTime gameTime, Player player)
        {
            if (!getWeaponActive)
                return;
            swingTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (swingTime >= swingDuration)
            {
                getWeaponActive = false;
                // A zero vector hands the head back to the body's facing.
                player.weaponRotateHead(Vector2.Zero);
                return;
            }

            // activeRect only means something while the guide or a tool search has set it.
            if (player.getActionGuide.active || player.getActionGuide.autoAim)
            {
                player.weaponRotateHead(new Vector2(player.activeRect.Center.X - player.headRect.Center.X,
                                                    player.activeRect.Center.Y - player.headRect.Center.Y));
            }

            float rotation = MathHelper.Lerp(swingStart, swingEnd, swingTime / swingDuration) * (orientationLeft ? -1 : 1);
            if (holdsFrontArm(player))
                player.armRotation = rotation;
            else
                player.rearArmRotation = rotation;
        }

        /// <summary>
        /// Facing right the left hand is the front arm and the right hand the rear; facing left
        /// they swap. Player layers held items the same way.
        /// </summary>
        private bool holdsFrontArm(Player player)
        {
            return leftHand == (player.getHeadFlip == SpriteEffects.None);
        }

        /// <summary>
        /// Draws the tool in world space at the hand of its arm, gripped at the bottom of the
        /// sprite and pointing on along the arm.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Player player)
        {
            Texture2D texture = textures[(int)weaponType];
            Texture2D arm = player.torsoArmour.appendageTexture;
            bool front = holdsFrontArm(player);
            float rotation = front ? player.armRotation : player.rearArmRotation;

            // Player draws arms about their top centre, half an arm's width right of the stored
            // vector; the hand is one arm length (less the fingers' overlap) from that shoulder.
            Vector2 hand = front ? player.armVect : player.rearArmVect;
            hand.X += arm.Width / 2;
            hand += new Vector2(-(float)Math.Sin(rotation), (float)Math.Cos(rotation)) * (arm.Height - 6);

            spriteBatch.Draw(texture, hand, null, front ? Color.White : Game1.shadowColor, rotation + MathHelper.Pi,
                new Vector2(texture.Width / 2f, texture.Height), 1f, orientationLeft ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0f);
        }
    }
}
