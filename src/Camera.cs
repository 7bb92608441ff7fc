using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// One per split-screen player: follows that player with easing, zoom and shake, and draws into
    /// its own render target.
    /// </summary>
    public class Camera
    {
        //the transform of each viewport
        public Matrix transform;

        public Matrix spriteScale;

        //the dimensions of this viewport
        public Viewport viewport;

        public RenderTarget2D renderTarget;

        //the world coordinates for this viewport
        Vector2 centre;

        //world coordinates to tranisition from (animate to)
        Vector2 centreGoal;

        //stuff for making the transision smooth
        Vector2 cameraDirection;
        float distance;
        float velocity;
        /// <summary>
        /// Caps the pan speed in world pixels per update.
        /// </summary>
        float maxVelocity = 40;

        Vector2 minPos;
        Vector2 maxPos;

        //getter
        public Vector2 getCentre { get { return centre; } }

        Rectangle cameraArea = new Rectangle();
        public float parallaxYMod = 0;

        public Rectangle getCameraArea { get { return cameraArea; } }

        private float scale = 1.0f;

        private float desiredScale = 1.0f;

        /// <summary>
        /// Shared by every camera so that, with three players, the first lower viewport takes the
        /// left half and the next takes the right.
        /// </summary>
        public static bool leftBottomTaken = false;

        //Camera's constructor
        public Camera()
        {
            viewport = new Viewport();
            setViewportSize(1, 1);
        }

        public Camera(Viewport view)
        {
            viewport = view;
            setCameraClamp();
        }
        //sets the camera to the players position instantly (no transition)
        public void setPosition(int player)
        {
            // Puts the player in the middle of the view; dividing by scale widens the offset when
            // zoomed out.
            centre.X = (int)(Game1.players[player].position.X + Game1.players[player].boundingRect.Width / 2 - viewport.Width / 2 / scale);
            centre.Y = (int)(Game1.players[player].position.Y - Game1.players[player].boundingRect.Height / 2 - viewport.Height / 2 / scale);

            // Keeps the view inside the world; minPos and maxPos must be set first by
            // setCameraClamp.
            centre = Vector2.Clamp(centre, minPos, maxPos);

            cameraArea.X = (int)centre.X;
            cameraArea.Y = (int)centre.Y;

            //create a matrix to use as the cameras transformation
            transform = Matrix.CreateScale(new Vector3(scale, scale, 0)) * Matrix.CreateTranslation(new Vector3(-centre.X * scale, -centre.Y * scale, 0));
        }

        //sets the camera to tranistion smoothly to the players position
        public void update(int player)
        {
            centreGoal.X = (int)(Game1.players[player].position.X + Game1.players[player].boundingRect.Width / 2 - viewport.Width / 2 / scale);
            centreGoal.Y = (int)(Game1.players[player].position.Y - Game1.players[player].boundingRect.Height / 2 - viewport.Height / 2 / scale);

            //calculate direction between camera centre and player
            cameraDirection = centreGoal - centre;

            //get the length of that
            distance = cameraDirection.Length();

            //work out velocity by simple division
            velocity = distance / 25;

            //clamp to force cap
            if (velocity > maxVelocity) velocity = maxVelocity;

            // Normalize on a zero vector would give NaN, so a camera already on target is left
            // alone.
            if (cameraDirection != Vector2.Zero)
            {
                cameraDirection.Normalize();
                centre.X += cameraDirection.X * velocity;
                centre.Y += cameraDirection.Y * velocity;
            }

            // Whole-pixel positions keep tiles from shimmering between pixels. Rounding towards
            // the goal keeps steps under a pixel from being lost, so the camera reaches it.
            centre.X = (float)(cameraDirection.X > 0 ? Math.Ceiling(centre.X) : Math.Floor(centre.X));
            centre.Y = (float)(cameraDirection.Y > 0 ? Math.Ceiling(centre.Y) : Math.Floor(centre.Y));

            centre = Vector2.Clamp(centre, minPos, maxPos);

            cameraArea.X = (int)centre.X;
            cameraArea.Y = (int)centre.Y;

            //create a matrix to use as the cameras transformation
            transform = Matrix.CreateScale(new Vector3(scale, scale, 0)) * Matrix.CreateTranslation(new Vector3(-centre.X * scale, -centre.Y * scale, 0));
        }

        //makes the camera rumble for a short period
        public void addRumble()
        {
            // Offsets by -5 to 5 pixels each way for one frame; the next update eases the camera
            // back.
            centre.X = (int)centre.X + Game1.random.Next(-5, 6);
            centre.Y = (int)centre.Y + Game1.random.Next(-5, 6);

            centre = Vector2.Clamp(centre, minPos, maxPos);

            cameraArea.X = (int)centre.X;
            cameraArea.Y = (int)centre.Y;

            //create a matrix to use as the cameras transformation
            transform = Matrix.CreateScale(new Vector3(scale, scale, 0)) * Matrix.CreateTranslation(new Vector3(-centre.X * scale, -centre.Y * scale, 0));
        }

        //sets the minimum and maximum world coordinates when the game world is initially loaded
        public void setCameraClamp()
        {
            minPos.X = 0;
            minPos.Y = 0;

            // World is screensWide screens of 20 tiles by 40 px and screensHigh of 10 tiles, less
            // the visible area; e.g. 2 screens wide at 1280 px and scale 1 gives 1600 - 1280 =
            // 320.
            maxPos.X = (Game1.screensWide * Game1.screenWidth) - viewport.Width / scale;
            maxPos.Y = (Game1.screensHigh * Game1.screenHeight) - viewport.Height / scale;
        }

        //sets the viewport size depending on how many players are playing
        public void setViewportSize(int numberOfPlayers, int playerPosition)
        {
            bool changeMatrix = false;

            switch (numberOfPlayers)
            {
                case 1:
                    viewport.Width = 1280;
                    viewport.Height = 720;
                    viewport.X = 0;
                    viewport.Y = 0;
                    break;
                case 2:
                    viewport.Width = 1280;
                    // The 358-px halves leave a 4-px gap between split views (362 = 358 + 4), and
                    // likewise 638 + 4 = 642 across.
                    viewport.Height = 358;
                    viewport.X = 0;
                    viewport.Y = (playerPosition == 1) ? 0 : 362;

                    changeMatrix = true;

                    break;
                case 3:
                    if (playerPosition == 1)
                    {
                        viewport.Width = 1280;
                        viewport.Height = 358;
                        viewport.X = 0;
                        viewport.Y = 0;

                        changeMatrix = true;
                    }
                    else
                    {
                        viewport.Width = 638;
                        viewport.Height = 358;
                        if (leftBottomTaken)
                        {
                            viewport.X = 642;
                        }
                        else
                        {
                            viewport.X = 0;
                            leftBottomTaken = true;
                        }
                        viewport.Y = 362;
                    }

                    break;
                case 4:
                    viewport.Width = 638;
                    viewport.Height = 358;
                    viewport.X = (playerPosition == 1 || playerPosition == 3) ? 0 : 642;
                    viewport.Y = (playerPosition < 3) ? 0 : 362;

                    break;
            }

            float widthScale = viewport.Width / (float)Game1.standardSizeViewport.Width;
            float heightScale = viewport.Height / (float)Game1.standardSizeViewport.Height;

            if (changeMatrix)
            {
                // Full-width strips scale sprites by height only and shift them right by a quarter
                // of the width, keeping the aspect ratio.
                spriteScale = Matrix.CreateScale(new Vector3(heightScale, heightScale, 0)) *
                    Matrix.CreateTranslation(new Vector3(viewport.Width / 4, 0, 0));
            }
            else
            {
                spriteScale = Matrix.CreateScale(widthScale, heightScale, 1f);
            }

            cameraArea.Width = (int)(viewport.Width/scale);
            cameraArea.Height = (int)(viewport.Height/scale);

            // Full-height views use a smaller parallax factor than split views.
            parallaxYMod = (viewport.Height == Game1.standardSizeViewport.Height) ? 0.25f : 0.5f;

            // A new render target is made on each call, and the old one is released.
            renderTarget?.Dispose();
            renderTarget = new RenderTarget2D(Game1.graphics.GraphicsDevice, viewport.Width, viewport.Height);

            setCameraClamp();
        }

        void updateScale()
        {
            // Moves zoom by 0.01 per call and snaps to the goal once within 0.01, so float error
            // can't make it wobble around it.
            if (scale != desiredScale)
            {
                scale += (desiredScale > scale) ? 0.01f : -0.01f;

                if (scale > desiredScale - 0.01f && scale < desiredScale + 0.01f)
                {
                    scale = desiredScale;
                }

                maxPos.X = (Game1.screensWide * Game1.screenWidth) - viewport.Width / scale;
                maxPos.Y = (Game1.screensHigh * Game1.screenHeight) - viewport.Height / scale;

                cameraArea.Width = (int)(viewport.Width / scale);
                cameraArea.Height = (int)(viewport.Height / scale);
            }
        }

        public void changeScaleGradual()
        {
            // Each press zooms out 0.1 down to 0.5, then goes back to 1.0.
            desiredScale -= 0.1f;

            if (desiredScale < 0.5f)
            {
                desiredScale = 1.0f;
            }

            // Uses the current scale, not the goal, so updateScale must refresh these bounds as
            // the zoom moves.
            maxPos.X = (Game1.screensWide * Game1.screenWidth) - viewport.Width / scale;
            maxPos.Y = (Game1.screensHigh * Game1.screenHeight) - viewport.Height / scale;

            cameraArea.Width = (int)(viewport.Width / scale);
            cameraArea.Height = (int)(viewport.Height / scale);
        }

        public void changeScaleInstant()
        {
            scale -= 0.1f;

            if (scale < 0.5f)
            {
                scale = 1.0f;
            }

            maxPos.X = (Game1.screensWide * Game1.screenWidth) - viewport.Width / scale;
            maxPos.Y = (Game1.screensHigh * Game1.screenHeight) - viewport.Height / scale;

            cameraArea.Width = (int)(viewport.Width / scale);
            cameraArea.Height = (int)(viewport.Height / scale);
        }


    }
}
