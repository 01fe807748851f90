// Stand-in for the Xbox Live gamer services (Microsoft.Xna.Framework.GamerServices), which are not
// rebuilt here. It is always a trial (unpaid) and nobody is signed in; only a test's own call sets
// otherwise. The Marketplace and the message box are written to the console.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        Error
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        public static bool IsTrialMode { get; internal set; } = true;

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.Out.WriteLine("Marketplace for " + player);
        }

        public static void BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.Out.WriteLine(title + " " + text);
        }
    }

    public class Gamer
    {
        public static List<SignedInGamer> SignedInGamers { get; } = new List<SignedInGamer>();
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex playerIndex, bool isSignedInToLive)
        {
            PlayerIndex = playerIndex;
            IsSignedInToLive = isSignedInToLive;
        }

        public bool IsSignedInToLive { get; }

        public PlayerIndex PlayerIndex { get; }
    }
}
