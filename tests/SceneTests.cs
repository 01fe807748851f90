/*
 * Drives the game through four scene keys in a fixed order and checks the whole switch for each. A
 * key must queue its scene and start a fade to black. The scene becomes current between 1.8 and
 * 2.0 s later, bringing its own count of sound settings, its spawn interval and a restarted
 * picture timer. After fading back in, the frame must show the scene's first picture. Each pass
 * leaves its scene running, so the next pass expects it as the previous one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class SceneTests
    {
        [Fact]
        public void EachSceneKeyFadesToBlackThenInstallsItsScene()
        {
            GameThread.RunGame(h =>
            {
                RenderObjects lObjects = h.mGame.mRenderObjects;
                AutoplayManager lSounds = h.Get<AutoplayManager>("mAutoplayManager");
                // Key, scene, number of sound settings, seconds between spawns, first picture.
                object[][] lScenes =
                {
                    new object[] { Keys.A, "EffectTypeSeaside", 7, 1.0f, lObjects.mBeach1 },
                    new object[] { Keys.S, "EffectTypeRain", 6, 0.3f, lObjects.mStorm1 },
                    new object[] { Keys.Z, "EffectTypeJungle", 8, 4.0f, lObjects.mRainforest1 },
                    new object[] { Keys.X, "EffectTypeCountryside", 6, 4.0f, lObjects.mCountryside1 },
                };

                // Hides the overlay, so that the picture fills the frame.
                h.Press(Keys.Space);
                // No scene runs before the first key. On later passes this holds the scene
                // installed by the pass before.
                string lPrevious = "EffectTypeNone";
                foreach (object[] lScene in lScenes)
                {
                    h.Press((Keys)lScene[0]);
                    Assert.Equal(lScene[1], h.Scene("mNextSoundScape"));
                    Assert.True(h.mMenu.mFadingToBlack);

                    // Checking at 1.8 s and again at 2.0 s brackets the moment of the switch. The
                    // old scene must still be current at the first check and replaced by the
                    // second.
                    h.Advance(1.8f);
                    Assert.Equal(lPrevious, h.Scene("mCurrentSoundScape"));
                    h.Advance(0.2f);
                    Assert.Equal(lScene[1], h.Scene("mCurrentSoundScape"));
                    Assert.Equal(lScene[2], lSounds.mAutoplaySettings.Count);
                    Assert.Equal(lScene[3], lSounds.mMinTimeBetweenSpawns);
                    // The picture timer restarts when the scene is installed, so less than the 0.2
                    // s just advanced has run on it.
                    Assert.True(h.mGame.mPictureTimer < 0.2f);

                    // Once faded back in, the scene's first picture fills the frame.
                    h.Advance(2.0f);
                    // Samples pixel (100, 100) of a captured frame and compares it with the first
                    // texel of the scene's opening picture.
                    GameHarness.AssertColor(GameHarness.FirstTexel((Texture2D)lScene[4]), h.Pixel(h.Capture(), 100, 100));

                    // The running scene's key starts no new fade.
                    h.Press((Keys)lScene[0]);
                    Assert.False(h.mMenu.mFadingToBlack);
                    lPrevious = (string)lScene[1];
                }
            });
        }
    }
}
