using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class ActiveScreen
    {
        public int i = -1, j = -1;
        public bool active;
        public Rectangle screenRect;
        public Rectangle[,] screenBlockRects = new Rectangle[10, 20];
        public FrontBlock[,] foregroundBlocks = new FrontBlock[10, 20];
        public ItemBlock[,] itemLayerBlocks = new ItemBlock[10, 20];
        public BackgroundBlock[,] backgroundBlocks = new BackgroundBlock[10, 20];
        public MechanicBlock[,] mechanicBlocks = new MechanicBlock[10, 20];
        public static void loadContent(ContentManager Content) { }
        public ActiveScreen() { }
        public bool update() { throw new NotImplementedException(); }
        public void reallocate(int i, int j) { throw new NotImplementedException(); }
        public void addNewBlock(int k, int l, int layer) { throw new NotImplementedException(); }
        public void updateAmbientLighting() { throw new NotImplementedException(); }
        public void resetStaticLighting() { throw new NotImplementedException(); }
        public void updateStaticLighting() { throw new NotImplementedException(); }
        public void createMovingLightingCircle(int k, int l, int radius) { throw new NotImplementedException(); }
        public void createMovingLightingCircle(int k, int l, int radius, Color color) { throw new NotImplementedException(); }
        public void resetMovingLighting() { throw new NotImplementedException(); }
        public void drawBackgroundLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex) { throw new NotImplementedException(); }
        public void drawItemLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex) { throw new NotImplementedException(); }
        public void drawItemLayerWithSockets(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex) { throw new NotImplementedException(); }
        public void drawRearForegroundLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex) { throw new NotImplementedException(); }
        public void drawForegroundLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex) { throw new NotImplementedException(); }
        public void drawMechanicLayer(SpriteBatch spriteBatch, ScreenManager screenManager, World world, int cameraIndex) { throw new NotImplementedException(); }
        public void drawLighting(int cameraIndex) { throw new NotImplementedException(); }
        public void drawMovingLighting(int cameraIndex) { throw new NotImplementedException(); }
    }
}
