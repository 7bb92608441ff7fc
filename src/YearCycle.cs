using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    /// <summary>
    /// Time of day, the seasons and the weather, drawn as the sky behind each player's pane.
    /// </summary>
    public class YearCycle
    {
        // Seasons run spring, summer, autumn, winter; the per-season tables follow that order.
        const int winter = 3;

        /// <summary>
        /// Seconds in one full day, midnight to midnight.
        /// </summary>
        const float dayLength = 240f;
        const int daysPerSeason = 3;
        const int seasonsPerYear = 4;

        // A new world (or a return to the title) starts on a spring morning.
        const float startTimeOfDay = 0.3f;

        // The weather is chosen again every quarter of a day.
        const float weatherLength = dayLength / 4;

        // Percentage chance of rain (snow in winter) each time the weather is chosen, by season.
        static readonly int[] precipitationChance = { 40, 10, 50, 60 };

        // Midday sky colour by season.
        static readonly Color[] daySky =
        {
            new Color(120, 185, 245),
            new Color(90, 165, 250),
            new Color(150, 180, 210),
            new Color(185, 205, 225)
        };
        static readonly Color nightSky = new Color(10, 15, 40);
        static readonly Color duskGlow = new Color(245, 140, 80);
        static readonly Color nightCloud = new Color(45, 50, 70);

        const int cloudCount = 6;
        // Pixels per second the clouds drift to the right.
        const float cloudSpeed = 12f;

        const int maxDrops = 120;
        // Pixels per second.
        static readonly Vector2 rainVelocity = new Vector2(-80, 700);
        static readonly Vector2 snowVelocity = new Vector2(0, 70);

        Texture2D skyTexture;
        Texture2D cloudTexture;
        Texture2D rainTexture;
        Texture2D snowTexture;

        float timeOfDay;
        int day;
        bool precipitation;
        float weatherTimer;

        // Seconds of play since the last reset; moves clouds and drops.
        float animationTime;

        Random random = new Random();

        // Fixed per-cloud and per-drop fractions (0-1) picked once, so nothing is stored per frame.
        float[] cloudX = new float[cloudCount];
        float[] cloudHeight = new float[cloudCount];
        float[] cloudScale = new float[cloudCount];
        float[] dropX = new float[maxDrops];
        float[] dropY = new float[maxDrops];

        public YearCycle(ContentManager Content)
        {
            skyTexture = Content.Load<Texture2D>("Weather/sky");
            cloudTexture = Content.Load<Texture2D>("Weather/cloud");
            rainTexture = Content.Load<Texture2D>("Weather/raindrop");
            snowTexture = Content.Load<Texture2D>("Weather/snowflake");

            for (int n = 0; n < cloudCount; n++)
            {
                cloudX[n] = (n + (float)random.NextDouble() * 0.5f) / cloudCount;
                cloudHeight[n] = (float)random.NextDouble();
                cloudScale[n] = 0.75f + (float)random.NextDouble() * 0.75f;
            }
            for (int n = 0; n < maxDrops; n++)
            {
                dropX[n] = (float)random.NextDouble();
                dropY[n] = (float)random.NextDouble();
            }

            reset();
        }

        int season { get { return (day / daysPerSeason) % seasonsPerYear; } }

        public void updateYearCycle(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

            animationTime += seconds;
            timeOfDay += seconds / dayLength;
            if (timeOfDay >= 1)
            {
                timeOfDay -= 1;
                day = (day + 1) % (daysPerSeason * seasonsPerYear);
            }

            weatherTimer -= seconds;
            if (weatherTimer <= 0)
            {
                weatherTimer = weatherLength;
                precipitation = random.Next(100) < precipitationChance[season];
            }
        }

        /// <summary>
        /// Back to the first spring morning with a clear sky.
        /// </summary>
        public void reset()
        {
            timeOfDay = startTimeOfDay;
            day = 0;
            precipitation = false;
            weatherTimer = weatherLength;
            animationTime = 0;
        }

        /// <summary>
        /// The first draw of a pane: the caller has a batch open with no transform and the pane as
        /// the viewport. Paints sky, then clouds shifted down by cloudY, then rain or snow.
        /// </summary>
        public void drawWeather(SpriteBatch spriteBatch, ScreenManager screenManager, int cloudY)
        {
            Viewport viewport = spriteBatch.GraphicsDevice.Viewport;

            // sun is -1 at midnight and 1 at noon. Daylight saturates a little after sunrise so
            // most of the day is fully lit, and the glow peaks at sunrise and sunset.
            float sun = -(float)Math.Cos(timeOfDay * MathHelper.TwoPi);
            float daylight = MathHelper.Clamp(sun * 2 + 0.5f, 0, 1);
            float glow = MathHelper.Clamp(1 - Math.Abs(sun) * 4, 0, 1);

            Color sky = daySky[season];
            Color cloudColor = Color.White;
            if (precipitation)
            {
                sky = Color.Lerp(sky, Color.Gray, 0.5f);
                cloudColor = Color.DarkGray;
            }
            sky = Color.Lerp(Color.Lerp(nightSky, sky, daylight), duskGlow, glow * 0.4f);
            cloudColor = Color.Lerp(Color.Lerp(nightCloud, cloudColor, daylight), duskGlow, glow * 0.3f);

            spriteBatch.Draw(skyTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), sky);

            // At ground level cloudY is about minus half the standard height, so this base puts the
            // cloud band near the top of the pane there, and lower as the camera climbs.
            int cloudBase = Game1.standardSizeViewport.Height / 2 + cloudY;
            for (int n = 0; n < cloudCount; n++)
            {
                float width = cloudTexture.Width * cloudScale[n];
                float span = viewport.Width + width;
                float x = positiveModulo(cloudX[n] * span + animationTime * cloudSpeed * cloudScale[n], span) - width;
                float y = cloudBase + cloudHeight[n] * cloudTexture.Height * 2;

                spriteBatch.Draw(cloudTexture, new Vector2(x, y), null, cloudColor, 0f, Vector2.Zero, cloudScale[n], SpriteEffects.None, 0f);
            }

            if (precipitation)
            {
                drawPrecipitation(spriteBatch, viewport, daylight);
            }
        }

        void drawPrecipitation(SpriteBatch spriteBatch, Viewport viewport, float daylight)
        {
            bool snow = season == winter;
            Texture2D texture = snow ? snowTexture : rainTexture;
            Vector2 velocity = snow ? snowVelocity : rainVelocity;
            Color color = (snow ? Color.White : new Color(170, 190, 220)) * (0.4f + daylight * 0.4f);

            // Smaller panes get proportionally fewer drops so every pane looks equally wet.
            int drops = (int)(maxDrops * (viewport.Width * viewport.Height) / (float)(Game1.standardSizeViewport.Width * Game1.standardSizeViewport.Height));
            drops = Math.Min(drops, maxDrops);

            for (int n = 0; n < drops; n++)
            {
                float x = dropX[n] * viewport.Width + animationTime * velocity.X;
                if (snow)
                {
                    // Flakes sway from side to side, each out of step with the others.
                    x += (float)Math.Sin(animationTime + dropY[n] * MathHelper.TwoPi) * 20;
                }
                float y = dropY[n] * viewport.Height + animationTime * velocity.Y;

                spriteBatch.Draw(texture, new Vector2(positiveModulo(x, viewport.Width), positiveModulo(y, viewport.Height) - texture.Height), color);
            }
        }

        static float positiveModulo(float value, float range)
        {
            float result = value % range;
            return result < 0 ? result + range : result;
        }
    }
}
