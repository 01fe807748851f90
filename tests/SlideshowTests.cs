/*
 * Checks that pictures change on a ten-second timer through a two-second fade, and that the index
 * wraps back to 0 after six changes. The credit line is verified by comparing the width of bright
 * pixels in the bottom strip with the font's measured width of the expected text.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class SlideshowTests
    {
        /// <summary>
        /// The width of the credit line's text in the bottom strip, once the fade back in has ended.
        /// </summary>
        static int CreditWidth(GameHarness h)
        {
            // Waits up to 3 s for the fade in to end, so the strip is drawn at full brightness.
            h.AdvanceUntil(() => !h.mMenu.mFadingFromBlack, 3);
            Color[] lFrame = h.Capture();
            // A column counts as text if any pixel in rows 680 to 719 has red above 200. The width
            // spans the first to the last such column inclusive, so columns 500 and 699 give 200.
            // First and Last throw if no column qualifies.
            int[] lTextColumns = Enumerable.Range(0, 1280).Where(x => Enumerable.Range(680, 40).Any(y => h.Pixel(lFrame, x, y).R > 200)).ToArray();
            return lTextColumns.Last() - lTextColumns.First() + 1;
        }

        static void AssertCredit(GameHarness h, string credit)
        {
            // The measured width may differ from the font's MeasureString width by up to 10 pixels
            // either way.
            Assert.InRange(CreditWidth(h) - h.mGame.mRenderObjects.mFont.MeasureString(credit).X, -10, 10);
        }

        [Fact]
        public void PicturesChangeEveryTenSecondsThroughAFadeAndWrapAfterTheSixth()
        {
            GameThread.RunGame(h =>
            {
                h.Press(Keys.A);
                h.AdvanceUntil(() => h.Scene("mCurrentSoundScape") == "EffectTypeSeaside", 3);
                AssertCredit(h, "'Antalya' - Mark R. Fenwood");

                for (int lChange = 1; lChange <= 6; lChange++)
                {
                    int lIndex = h.Get<int>("mPictureIndex");
                    // Moves the picture timer to 9.5 s, so the start of the fade is caught within
                    // the next second.
                    h.Advance(9.5f - h.mGame.mPictureTimer);
                    h.AdvanceUntil(() => h.mMenu.mFadingToBlack, 1);
                    Assert.InRange(h.mGame.mPictureTimer, 10.0f, 10.1f);
                    Assert.Equal(lIndex, h.Get<int>("mPictureIndex"));

                    // The time returned until the index changes is the length of the fade,
                    // expected to be about 2 s.
                    float lFade = h.AdvanceUntil(() => h.Get<int>("mPictureIndex") != lIndex, 3);
                    Assert.InRange(lFade, 1.95f, 2.1f);
                    // Change 6 gives 6 % 6 = 0, the first picture again, whose credit is checked
                    // after the loop.
                    Assert.Equal(lChange % 6, h.Get<int>("mPictureIndex"));

                    // The credit follows the picture.
                    if (lChange == 1)
                    {
                        AssertCredit(h, "'Apella Beach at Karpathos' - Lunaro");
                    }
                }
                AssertCredit(h, "'Antalya' - Mark R. Fenwood");
            });
        }
    }
}
