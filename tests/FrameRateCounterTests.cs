/*
 * Checks that FrameRateCounter, added as a game component, publishes the number of draws counted
 * over one second.
 */
using Xunit;

namespace BasicXNAProject.Tests
{
    public class FrameRateCounterTests
    {
        [Fact]
        public void FramesDrawnInOneSecondBecomeTheShownRate()
        {
            GameThread.RunGame(h =>
            {
                FrameRateCounter lCounter = new FrameRateCounter(h.mGame);
                lCounter.spriteFont = h.mGame.mRenderObjects.mFont;
                h.mGame.Components.Add(lCounter);

                // Each tick runs ten 50 ms updates and draws once.
                h.Tick(10);
                h.Tick(10);
                Assert.Equal(0, GameHarness.Get<int>(lCounter, "frameRate"));
                h.Tick(10);
                // Each tick covers 0.5 s and one draw. The two draws of the first second show up
                // only once the third tick's updates run.
                Assert.Equal(2, GameHarness.Get<int>(lCounter, "frameRate"));
            });
        }
    }
}
