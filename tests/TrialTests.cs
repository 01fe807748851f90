/*
 * Checks the trial limit. After 180 s on the trial timer the game times out and shows the overlay.
 * The next frame clears the scene and its sound settings, and sounds already playing may finish
 * but none start. After that, scene keys queue nothing and Space raises Exiting. The full-version
 * test turns off the static Guide.IsTrialMode and restores it in finally, so later tests still run
 * in trial mode.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class TrialTests
    {
        [Fact]
        public void TrialTimesOutAfterThreeMinutesThenBlocksScenesAndSpaceQuits()
        {
            GameThread.RunGame(h =>
            {
                AutoplayManager lSounds = h.Get<AutoplayManager>("mAutoplayManager");
                h.Press(Keys.A);
                // 4 s covers the 2 s fade, so Seaside is current. Space then hides the overlay.
                h.Advance(4.0f);
                Assert.Equal("EffectTypeSeaside", h.Scene("mCurrentSoundScape"));
                h.Press(Keys.Space);

                // Moves the trial timer to 179.5 s, half a second before the limit.
                h.Advance(179.5f - h.Get<float>("mTrialTimer"));
                Assert.False(h.Get<bool>("mTimedout"));
                h.AdvanceUntil(() => h.Get<bool>("mTimedout"), 1);
                // The timeout fires within one frame of reaching 180 s.
                Assert.InRange(h.Get<float>("mTrialTimer"), 180.0f, 180.1f);
                Assert.True(h.Get<bool>("mButtonInfoActive"));

                // The first frame drawn after the timeout clears the scene and its sounds; those
                // playing end, and no new one starts.
                h.Advance(0.05f);
                Assert.Equal("EffectTypeNone", h.Scene("mCurrentSoundScape"));
                Assert.Empty(lSounds.mAutoplaySettings);
                // A copy is taken because the manager's own list changes. Ten seconds later every
                // sound still active must come from this copy, so none were spawned.
                List<Autoplay> lPlaying = new List<Autoplay>(GameHarness.Get<List<Autoplay>>(lSounds, "mActiveAutoplays"));
                h.Advance(10.0f);
                Assert.All(GameHarness.Get<List<Autoplay>>(lSounds, "mActiveAutoplays"), a => Assert.Contains(a, lPlaying));

                h.Press(Keys.X);
                // After the timeout a scene key neither queues a scene nor starts a fade.
                Assert.Equal("EffectTypeNone", h.Scene("mNextSoundScape"));
                Assert.False(h.mMenu.mFadingToBlack);

                bool lExiting = false;
                // Space after the timeout must raise Exiting during the press itself.
                h.mGame.Exiting += (sender, e) => lExiting = true;
                h.Press(Keys.Space);
                Assert.True(lExiting);
            });
        }

        [Fact]
        public void FullVersionNeverTimesOut()
        {
            GameThread.RunGame(h =>
            {
                Guide.IsTrialMode = false;
                try
                {
                    // 185 s runs past the 180 s trial limit, and a scene key still queues its
                    // scene.
                    h.Advance(185.0f);
                    Assert.False(h.Get<bool>("mTimedout"));
                    h.Press(Keys.A);
                    Assert.Equal("EffectTypeSeaside", h.Scene("mNextSoundScape"));
                }
                finally
                {
                    Guide.IsTrialMode = true;
                }
            });
        }
    }
}
