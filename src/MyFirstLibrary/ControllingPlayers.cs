using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    public class ControllingPlayers
    {
        public GamePadState[] current = new GamePadState[4];
        public PlayerIndex[] returnControllingPlayer { get { throw new NotImplementedException(); } }
        public SignedInGamer[] returnGamer { get { throw new NotImplementedException(); } }
        public void update() { throw new NotImplementedException(); }
        public bool buttonPressed(int slot, Buttons button) { throw new NotImplementedException(); }
        public bool buttonHeld(int slot, Buttons button) { throw new NotImplementedException(); }
        public bool initialiseOtherPlayer(int slot, int slotCount) { throw new NotImplementedException(); }
    }
}
