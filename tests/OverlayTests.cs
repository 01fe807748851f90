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

                h.Press(Keys.Space);
                Assert.False(h.Get<bool>("mButtonInfoActive"));
                Assert.InRange(h.Get<float>("mButtonInfoTimer"), 0.89f, 0.91f);
                h.Advance(0.4f);
                Assert.InRange(h.Get<float>("mButtonInfoTimer"), 0.49f, 0.51f);
                h.Advance(0.6f);
                Assert.Equal(0.0f, h.Get<float>("mButtonInfoTimer"));

                h.Press(Keys.Space);
                Assert.True(h.Get<bool>("mButtonInfoActive"));
                h.Advance(1.0f);
                Assert.Equal(1.0f, h.Get<float>("mButtonInfoTimer"));
            });
        }
    }
}
