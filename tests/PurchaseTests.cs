/*
 * Checks that a P press in the game opens the Marketplace only in trial mode and only when a gamer
 * on pad One is signed in to Live; otherwise it shows the purchase error box. Guide writes both to
 * the console, so PressP captures that output. The static Guide and Gamer state is reset in
 * finally, so later tests start in trial mode with nobody signed in.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class PurchaseTests
    {
        /// <summary>
        /// What one P press writes to the console.
        /// </summary>
        static string PressP(GameHarness h)
        {
            // Console.Out is restored in finally, so a failed press does not leave later output
            // going to this writer.
            TextWriter lConsole = Console.Out;
            StringWriter lOutput = new StringWriter();
            Console.SetOut(lOutput);
            try
            {
                h.Press(Keys.P);
            }
            finally
            {
                Console.SetOut(lConsole);
            }
            return lOutput.ToString();
        }

        static int Count(string text, string part)
        {
            // Split yields one more piece than there are occurrences: one error gives two pieces,
            // so the count is 1.
            return text.Split(part).Length - 1;
        }

        [Fact]
        public void PurchaseShowsTheErrorBoxUnlessAGamerIsSignedInToLiveOnThatPad()
        {
            GameThread.RunGame(h =>
            {
                try
                {
                    string lOutput = PressP(h);
                    Assert.Equal(1, Count(lOutput, "Purchase Error!"));
                    Assert.Contains("Please ensure that you are signed in to an Xbox Live enabled profile", lOutput);
                    Assert.DoesNotContain("Marketplace", lOutput);

                    // Signed in, but not to Live, or to Live on another pad.
                    Gamer.SignedInGamers.Add(new SignedInGamer(PlayerIndex.One, false));
                    Gamer.SignedInGamers.Add(new SignedInGamer(PlayerIndex.Two, true));
                    lOutput = PressP(h);
                    // Neither entry is a Live gamer on pad One, so the error still shows.
                    Assert.Equal(1, Count(lOutput, "Purchase Error!"));
                    Assert.DoesNotContain("Marketplace", lOutput);

                    Gamer.SignedInGamers.Add(new SignedInGamer(PlayerIndex.One, true));
                    lOutput = PressP(h);
                    Assert.Equal(1, Count(lOutput, "Marketplace for One"));
                    Assert.DoesNotContain("Purchase Error!", lOutput);

                    Guide.IsTrialMode = false;
                    // Out of trial mode, a P press writes nothing at all.
                    Assert.Equal("", PressP(h));
                }
                finally
                {
                    Guide.IsTrialMode = true;
                    Gamer.SignedInGamers.Clear();
                }
            });
        }
    }
}
