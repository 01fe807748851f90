/*
 * Checks that an AnimationData read from an Animdata.xml file fills its animation list in file
 * order. It also checks that an AnimatedSprite built on it steps frames by elapsed time, loops or
 * holds, and switches only to a new, known animation name. A second test calls the sprite's Draw
 * through the game's SpriteBatch and watches the private motion-blur trail grow to a cap and then
 * shrink. Both tests run inside a loaded game from GameThread.RunGame and read private fields
 * through GameHarness.Get.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class AnimatedSpriteTests
    {
        const string kAnimData = @"<?xml version=""1.0""?>
<Animations>
  <Animation>
    <name>walk</name>
    <numFrames>3</numFrames>
    <loop>true</loop>
    <frameDuration>0.1</frameDuration>
    <topLeftX>0</topLeftX>
    <topLeftY>16</topLeftY>
    <sizeX>16</sizeX>
    <sizeY>8</sizeY>
  </Animation>
  <Animation>
    <name>fall</name>
    <numFrames>2</numFrames>
    <loop>false</loop>
    <frameDuration>0.1</frameDuration>
    <topLeftX>0</topLeftX>
    <topLeftY>32</topLeftY>
    <sizeX>16</sizeX>
    <sizeY>16</sizeY>
  </Animation>
</Animations>
";

        /// <summary>
        /// Writes Content/TestSprite with its Animdata.xml and a 64x64 sprite sheet, and loads it.
        /// </summary>
        static AnimationData Load(GameHarness h)
        {
            string lContent = Path.Combine(AppContext.BaseDirectory, "Content");
            Directory.CreateDirectory(Path.Combine(lContent, "TestSprite"));
            // The sheet is an existing compiled texture copied under a new name, which is why the
            // first assertion expects a width of 64.
            File.Copy(Path.Combine(lContent, "Textures", "xboxControllerButtonA.xnb"), Path.Combine(lContent, "TestSprite", "SpriteSheet.xnb"), true);
            File.WriteAllText(Path.Combine(lContent, "TestSprite", "Animdata.xml"), kAnimData);
            // The XML is read from the working directory, the sheet from the program's folder.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            AnimationData lData = new AnimationData(h.mGame, "TestSprite");
            lData.Load();
            return lData;
        }

        [Fact]
        public void AnimationsLoadThenLoopHoldAndSwitchByName()
        {
            GameThread.RunGame(h =>
            {
                AnimationData lData = Load(h);
                Assert.Equal(64, lData.mSpriteSheet.Width);
                Assert.Equal(2, lData.mAnimations.Count);
                Animation lWalk = lData.mAnimations[0];
                Assert.Equal("walk", lWalk.mName);
                Assert.Equal(3, lWalk.mNumFrames);
                Assert.True(lWalk.mLoop);
                Assert.Equal(0.1f, lWalk.mFrameDuration);
                Assert.Equal(new Vector2(0, 16), lWalk.mTopLeft);
                Assert.Equal(new Vector2(16, 8), lWalk.mSize);
                Assert.False(lData.mAnimations[1].mLoop);

                AnimatedSprite lSprite = new AnimatedSprite(h.mGame, lData);
                Func<int> lFrame = () => GameHarness.Get<int>(lSprite, "mCurrentFrame");
                // One frame per frame duration, and never more than one per update; walk loops.
                int[] lWalkFrames = { 0, 1, 2, 0, 1 };
                foreach (int lExpected in lWalkFrames)
                {
                    Assert.Equal(lExpected, lFrame());
                    // Two 0.05 s updates make one 0.1 s frame duration, so each pass through the
                    // loop moves one frame: 0, 1, 2, then back to 0 because walk loops.
                    lSprite.Update(0.05f);
                    lSprite.Update(0.05f);
                }
                // From frame 2, a 0.35 s step is worth three and a half frames but still moves
                // only one, wrapping to 0.
                lSprite.Update(0.35f);
                Assert.Equal(0, lFrame());

                // The time beyond that one frame is kept, so only 0.05 s more moves walk on to
                // frame 1.
                lSprite.Update(0.05f);
                Assert.Equal(1, lFrame());

                // A new name restarts frame and timer; fall holds on its last frame.
                lSprite.setAnimation("fall");
                // If the timer had not restarted, the time carried over from walk would move fall
                // past frame 0 here.
                lSprite.Update(0.05f);
                Assert.Equal(0, lFrame());
                for (int i = 0; i < 3; i++)
                {
                    // Fall has two frames and does not loop, so 0.36 s of steps leave it on its
                    // last frame, 1.
                    lSprite.Update(0.12f);
                    Assert.Equal(1, lFrame());
                }

                // The current name or an unknown one changes nothing.
                lSprite.setAnimation("fall");
                lSprite.setAnimation("swim");
                Assert.Equal(1, lFrame());
                // Index 1 is fall's place in the list, so the unknown name left the current
                // animation as it was.
                Assert.Equal(1, GameHarness.Get<int>(lSprite, "mCurrentAnimation"));
            });
        }

        [Fact]
        public void MotionBlurTrailGrowsWhileMovingAndShrinksWhenStillOrDisabled()
        {
            GameThread.RunGame(h =>
            {
                AnimatedSprite lSprite = new AnimatedSprite(h.mGame, Load(h));
                List<MotionBlurFrame> lTrail = GameHarness.Get<List<MotionBlurFrame>>(lSprite, "mMotionBlur");
                Action<float> lDrawAt = x =>
                {
                    h.mGame.mSpriteBatch.Begin();
                    lSprite.Draw(new Vector2(x, 0), Vector2.Zero);
                    h.mGame.mSpriteBatch.End();
                };

                // With blur off, drawing at new positions adds nothing to the trail.
                lDrawAt(1);
                lDrawAt(2);
                Assert.Empty(lTrail);

                lSprite.mMotionBlurEnabled = true;
                // Each draw moves one pixel. The trail stops at 60 entries, and its last entry is
                // the newest position, (69, 0).
                for (int x = 0; x < 70; x++)
                {
                    lDrawAt(x);
                }
                Assert.Equal(60, lTrail.Count);
                Assert.Equal(new Vector2(69, 0), lTrail[59].mPosition);

                // Drawing again at the same position adds no entry and drops one, taking the trail
                // from 60 to 59.
                lDrawAt(69);
                Assert.Equal(59, lTrail.Count);

                lSprite.mMotionBlurEnabled = false;
                // With blur off, the trail still shrinks by one per draw, even though the sprite
                // moved.
                lDrawAt(80);
                Assert.Equal(58, lTrail.Count);
            });
        }
    }
}
