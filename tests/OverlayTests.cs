/*
 * Checks the button-info overlay's toggle and fade through the game's own loop, pressing Space
 * through MonoGame's keyboard state and reading Game1's private timer and flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class OverlayTests
    {
        [Fact]
        public void OneSpacePressTogglesTheOverlayOnceAndItFadesOverOneSecond()
        {
            GameThread.RunGame(h =>
            {
                h.Advance(1.0f);
                Assert.Equal(1.0f, h.Get<float>("mButtonInfoTimer"));

                // Held for four updates, it is still one press.
                GameHarness.SetKeys(Keys.Space);
                h.Advance(0.2f);
                GameHarness.SetKeys();
                Assert.False(h.Get<bool>("mButtonInfoActive"));
                // Space held for four updates toggles the overlay off once. The timer falls by 1.0
                // per second from the first of those updates, so 1.0 − 0.2 = 0.8.
                Assert.InRange(h.Get<float>("mButtonInfoTimer"), 0.79f, 0.81f);
                h.Advance(0.3f);
                Assert.InRange(h.Get<float>("mButtonInfoTimer"), 0.49f, 0.51f);
                h.Advance(0.6f);
                Assert.Equal(0.0f, h.Get<float>("mButtonInfoTimer"));
                // Faded out, the A button square is gone from the frame.
                GameHarness.AssertColor(Color.Black, h.Pixel(h.Capture(), 640, 484));

                h.Press(Keys.Space);
                Assert.True(h.Get<bool>("mButtonInfoActive"));
                h.Advance(1.0f);
                Assert.Equal(1.0f, h.Get<float>("mButtonInfoTimer"));
                // Back on and faded in for 1 s, the pixel at (640, 484) matches the A button
                // texture's colour.
                GameHarness.AssertColor(GameHarness.FirstTexel(h.mGame.mRenderObjects.mXboxButtonA), h.Pixel(h.Capture(), 640, 484));
            });
        }
    }
}
