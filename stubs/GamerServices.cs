// Stand-in for Microsoft.Xna.Framework.GamerServices, the console's sign-in and billing service,
// which MonoGame does not have. It signs in one local gamer per pad, shows no guide, answers
// "unpaid" (trial mode) and dismisses every message box. Only a test may switch trial mode off.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { None, Error, Warning, Alert }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        static bool trialMode = true;

        public static bool IsVisible { get { return false; } }

        public static bool IsTrialMode { get { return trialMode; } }

        /// <summary>
        /// For tests only: nothing in the game or its start may call this.
        /// </summary>
        public static void SetTrialModeForTest(bool value)
        {
            trialMode = value;
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(state);
            if (callback != null)
                callback(result);
            return result;
        }

        /// <summary>
        /// The box is dismissed at once: no button was chosen.
        /// </summary>
        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return null;
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
    }

    public class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }
    }

    public class SignedInGamer : Gamer
    {
        readonly GamerPrivileges privileges = new GamerPrivileges();

        public SignedInGamer(string gamertag)
        {
            Gamertag = gamertag;
        }

        public GamerPrivileges Privileges { get { return privileges; } }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = { new SignedInGamer("Player 1"), new SignedInGamer("Player 2"), new SignedInGamer("Player 3"), new SignedInGamer("Player 4") };

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }
    }

    /// <summary>
    /// A finished asynchronous call, shared by the GamerServices and Storage stand-ins.
    /// </summary>
    public class CompletedResult : IAsyncResult
    {
        readonly ManualResetEvent waitHandle = new ManualResetEvent(true);

        public CompletedResult(object state)
        {
            AsyncState = state;
        }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
    }
}
