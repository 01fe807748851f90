using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class SlideshowTests
    {
        /// <summary>
        /// The credit line in the bottom strip, once the fade back in has ended.
        /// </summary>
        static Color[] Credit(GameHarness h)
        {
            h.AdvanceUntil(() => !h.mMenu.mFadingFromBlack, 3);
            Color[] lFrame = h.Capture();
            return Enumerable.Range(680, 40).SelectMany(y => lFrame.Skip(y * 1280 + 300).Take(680)).ToArray();
        }

        [Fact]
        public void PicturesChangeEveryTenSecondsThroughAFadeAndWrapAfterTheSixth()
        {
            GameThread.RunGame(h =>
            {
                h.Press(Keys.A);
                h.AdvanceUntil(() => h.Scene("mCurrentSoundScape") == "EffectTypeSeaside", 3);
                Color[] lFirstCredit = Credit(h);

                for (int lChange = 1; lChange <= 6; lChange++)
                {
                    int lIndex = h.Get<int>("mPictureIndex");
                    h.Advance(9.5f - h.mGame.mPictureTimer);
                    h.AdvanceUntil(() => h.mMenu.mFadingToBlack, 1);
                    Assert.InRange(h.mGame.mPictureTimer, 10.0f, 10.1f);
                    Assert.Equal(lIndex, h.Get<int>("mPictureIndex"));

                    float lFade = h.AdvanceUntil(() => h.Get<int>("mPictureIndex") != lIndex, 3);
                    Assert.InRange(lFade, 1.95f, 2.1f);
                    Assert.Equal(lChange % 6, h.Get<int>("mPictureIndex"));

                    // The credit follows the picture: the second differs from the first, and after
                    // the wrap the first is back.
                    if (lChange == 1)
                    {
                        Assert.NotEqual(lFirstCredit, Credit(h));
                    }
                }
                Assert.Equal(lFirstCredit, Credit(h));
            });
        }
    }
}
