using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace MyFirstLibrary
{
    /// <summary>
    /// Maps up to four player slots (0-3) to the physical pads controlling them. Slot 0 starts on
    /// pad one; the other slots are claimed by pressing Start. update runs once per frame, from
    /// the game only, so a press is seen by buttonPressed for exactly one frame.
    /// </summary>
    public class ControllingPlayers
    {
        /// <summary>
        /// This frame's state of the pad controlling each slot; disconnected for an unclaimed slot.
        /// </summary>
        public GamePadState[] current = new GamePadState[4];

        // Physical pads, by PlayerIndex: this frame and the frame before.
        GamePadState[] padCurrent = new GamePadState[4], padPrevious = new GamePadState[4];

        PlayerIndex[] controllingPlayer = new PlayerIndex[4];
        SignedInGamer[] gamers = new SignedInGamer[4];
        bool[] claimed = new bool[4];

        public PlayerIndex[] returnControllingPlayer { get { return controllingPlayer; } }
        public SignedInGamer[] returnGamer { get { return gamers; } }

        public ControllingPlayers()
        {
            // Built in a static initializer, before any input exists, so nothing is polled here.
            controllingPlayer[0] = PlayerIndex.One;
            gamers[0] = Gamer.SignedInGamers[PlayerIndex.One];
            claimed[0] = true;
        }

        public void update()
        {
            for (int pad = 0; pad < padCurrent.Length; pad++)
            {
                padPrevious[pad] = padCurrent[pad];
                padCurrent[pad] = GamePad.GetState((PlayerIndex)pad);
            }

            for (int slot = 0; slot < current.Length; slot++)
            {
                current[slot] = claimed[slot] ? padCurrent[(int)controllingPlayer[slot]] : new GamePadState();
            }
        }

        /// <summary>
        /// True only on the frame the button goes down.
        /// </summary>
        public bool buttonPressed(int slot, Buttons button)
        {
            return current[slot].IsButtonDown(button) && padPrevious[(int)controllingPlayer[slot]].IsButtonUp(button);
        }

        public bool buttonHeld(int slot, Buttons button)
        {
            return current[slot].IsButtonDown(button);
        }

        /// <summary>
        /// Called every frame for an inactive slot: gives it to a pad that has just pressed Start
        /// and is not controlling one of the other slots below slotCount.
        /// </summary>
        public bool initialiseOtherPlayer(int slot, int slotCount)
        {
            // Only inactive slots are offered, so the pad this slot held (a player who dropped
            // out) is free again.
            claimed[slot] = false;
            current[slot] = new GamePadState();

            return claimPad(slot, slotCount, Buttons.Start);
        }

        /// <summary>
        /// Maps slot to the first pad that has just pressed button, skipping pads that control
        /// another claimed slot below slotCount. The slot keeps its pad when none is found.
        /// </summary>
        internal bool claimPad(int slot, int slotCount, Buttons button)
        {
            for (int pad = 0; pad < padCurrent.Length; pad++)
            {
                if (padCurrent[pad].IsButtonDown(button) && padPrevious[pad].IsButtonUp(button) && !padTaken(pad, slot, slotCount))
                {
                    controllingPlayer[slot] = (PlayerIndex)pad;
                    gamers[slot] = Gamer.SignedInGamers[(PlayerIndex)pad];
                    claimed[slot] = true;
                    current[slot] = padCurrent[pad];
                    return true;
                }
            }

            return false;
        }

        bool padTaken(int pad, int slot, int slotCount)
        {
            for (int other = 0; other < slotCount; other++)
            {
                if (other != slot && claimed[other] && (int)controllingPlayer[other] == pad)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
