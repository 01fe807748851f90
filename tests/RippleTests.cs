using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class RippleTests
    {
        [Fact]
        public void FrameReachesTheScreenThroughTheRippleAndAsDrawnWithoutIt()
        {
            GameThread.RunGame(h =>
            {
                h.Press(Keys.Space);
                h.Press(Keys.S);
                h.Advance(4.5f);
                Color lPicture = GameHarness.FirstTexel(h.mGame.mRenderObjects.mStorm1);

                // The ripple reads the flat normal that ApplyPostProcess clears its target to.
                Effect lRipple = h.mGame.mRenderObjects.mEffectRipple;
                Color[] lFrame = h.Capture();
                GameHarness.AssertColor(lPicture, h.Pixel(lFrame, 640, 300));
                Texture2D lNormals = lRipple.Parameters["xNormalTexture"].GetValueTexture2D();
                Assert.Same(h.Get<RenderTarget2D>("mRippleNormalTarget"), lNormals);
                GameHarness.AssertColor(new Color(128, 128, 255), GameHarness.FirstTexel(lNormals));

                // Without the effect the pass is skipped and the frame is shown as drawn.
                h.mGame.mRenderObjects.mEffectRipple = null;
                GameHarness.AssertColor(lPicture, h.Pixel(h.Capture(), 640, 300));
            });
        }
    }
}
