/*
 * Holds the running Game in a static property, which stays null until InitializeWithGame sets it.
 */
using System;
using Microsoft.Xna.Framework;

namespace New_World_Creation
{
    /// <summary>
    /// Keeps the running game.
    /// </summary>
    public static class PerformanceHelper
    {
        public static Game game { get; private set; }

        public static void InitializeWithGame(Game game)
        {
            PerformanceHelper.game = game;
        }
    }
}
