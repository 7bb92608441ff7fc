using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace New_World_Creation
{
    public class World
    {
        public WorldScreen[,] worldScreens;
        public int spawnI, spawnJ, spawnK, spawnL;
        public World() { }
        public void createNewWorld(int worldType, int screensWide) { throw new NotImplementedException(); }
        public int getBlockReference(int i, int j, int k, int l, int layer) { throw new NotImplementedException(); }
        public int getBlockReferenceWater(int i, int j, int k, int l, int layer) { throw new NotImplementedException(); }
        public void changeBlockRef(int i, int j, int k, int l, int layer, int value) { throw new NotImplementedException(); }
        public void changeBlockRefWater(int i, int j, int k, int l, int layer, int level) { throw new NotImplementedException(); }
        public int getFrontBlockCollisionType(int i, int j, int k, int l) { throw new NotImplementedException(); }
        public int getBlockTypePlayerHit(int i, int j, int k, int l, int layer) { throw new NotImplementedException(); }
        public int getScreenRef(int i, int j) { throw new NotImplementedException(); }
        public void updateSpawnPoint(int i, int j, int k, int l) { throw new NotImplementedException(); }
        public void saveWorld(System.IO.BinaryWriter writer) { throw new NotImplementedException(); }
        public void loadWorld(System.IO.BinaryReader reader) { throw new NotImplementedException(); }
    }

    public class WorldScreen
    {
        public int screenRef;
    }
}
