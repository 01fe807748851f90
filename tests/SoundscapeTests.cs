/*
 * Exercises sound spawning at three levels. The first test uses the game's own manager, switching
 * scenes to check the spawn interval and that the old scene's sounds stop. The second uses a
 * standalone manager driven by explicit Update steps. It checks that a spawn needs the interval to
 * pass, a roll that beats the probability, and room under the cap. The third uses a single
 * autoplay to check its volume envelope and the finished state of one that never played. Every
 * test reads the manager's private list of active sounds through the Active helper.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class SoundscapeTests
    {
        /// <summary>
        /// Reads the manager's private active list by field name, so it returns the list the
        /// manager itself holds.
        /// </summary>
        static List<Autoplay> Active(AutoplayManager manager)
        {
            return GameHarness.Get<List<Autoplay>>(manager, "mActiveAutoplays");
        }

        [Fact]
        public void SceneSoundsSpawnAtTheSceneIntervalAndStopWithTheNextScene()
        {
            GameThread.RunGame(h =>
            {
                AutoplayManager lSounds = h.Get<AutoplayManager>("mAutoplayManager");
                HashSet<Autoplay> lSpawned = new HashSet<Autoplay>();
                // Collects every sound ever seen active into a set, so a sound that has already
                // finished still counts. It returns the number of distinct sounds seen.
                Func<int> lSpawns = () =>
                {
                    lSpawned.UnionWith(Active(lSounds));
                    return lSpawned.Count;
                };

                h.Press(Keys.Z);
                h.AdvanceUntil(() => h.Scene("mCurrentSoundScape") == "EffectTypeJungle", 3);
                // The 4.5 s limit allows for Jungle's 4 s interval plus frame steps.
                h.AdvanceUntil(() => lSpawns() == 1, 4.5f);
                // Jungle spawns at most one sound every 4 s, each from its own settings.
                float lGap = h.AdvanceUntil(() => lSpawns() == 2, 6);
                Assert.InRange(lGap, 3.95f, 5.0f);
                Assert.All(lSpawned, a => Assert.Contains(a.mAutoPlaySetting, lSounds.mAutoplaySettings));

                h.Press(Keys.A);
                h.AdvanceUntil(() => h.Scene("mCurrentSoundScape") == "EffectTypeSeaside", 3);
                // Once Seaside is current, every Jungle sound must be stopped. They leave the
                // active list only on a later update, which the 0.05 s advance provides.
                Assert.All(lSpawned, a => Assert.Equal(SoundState.Stopped, a.mEffectInstance.State));
                h.Advance(0.05f);
                Assert.All(lSpawned, a => Assert.DoesNotContain(a, Active(lSounds)));
            });
        }

        [Fact]
        public void SpawnsNeedTheIntervalAPassingRollAndRoomUnderTheCap()
        {
            GameThread.RunGame(h =>
            {
                SoundEffect lWave = h.mGame.mRenderObjects.mWave1Spot;
                // This manager's time moves only through the Update calls below, with a 1 s
                // interval.
                AutoplayManager lSounds = new AutoplayManager(h.mGame);
                lSounds.mMinTimeBetweenSpawns = 1;
                // Probability 100 always passes the roll, and the last argument caps active sounds
                // at two.
                lSounds.mAutoplaySettings.Add(new AutoplaySetting(lWave, 100, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 2));

                // Trace: 0.6 s is under the 1 s interval, so nothing spawns. At 1.2 s one spawns.
                // 0.6 s after that spawn nothing does, and at 1.2 s after it a second one spawns.
                lSounds.Update(0.6f);
                Assert.Empty(Active(lSounds));
                lSounds.Update(0.6f);
                Assert.Single(Active(lSounds));
                lSounds.Update(0.6f);
                Assert.Single(Active(lSounds));
                lSounds.Update(0.6f);
                Assert.Equal(2, Active(lSounds).Count);
                // The cap of two is reached.
                lSounds.Update(1.1f);
                Assert.Equal(2, Active(lSounds).Count);

                // Stopped sounds are removed on the next update.
                lSounds.StopAll();
                Assert.All(Active(lSounds), a => Assert.Equal(SoundState.Stopped, a.mEffectInstance.State));
                // Clearing the settings prevents a respawn, so the next update can only remove the
                // stopped sounds.
                lSounds.mAutoplaySettings.Clear();
                lSounds.Update(0.05f);
                Assert.Empty(Active(lSounds));

                // A roll of 0 to 100 never passes a probability of 0.
                lSounds.mAutoplaySettings.Add(new AutoplaySetting(lWave, 0, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 2));
                // Each 1.1 s step passes the interval, giving 100 rolls that must all fail.
                for (int i = 0; i < 100; i++)
                {
                    lSounds.Update(1.1f);
                }
                Assert.Empty(Active(lSounds));
            });
        }

        [Fact]
        public void VolumeRisesHoldsAndFallsOverTheFadeTime()
        {
            // Trace of 0.5 s steps with a 1 s fade, a 0.8 peak and a 3 s sound: 0.5 s gives 0.4
            // and 1.0 s gives 0.8. The volume holds at 0.8 until 2.0 s, falls to 0.4 at 2.5 s,
            // reaches 0 at 3.0 s and stays at 0 after the end.
            GameThread.RunGame(h =>
            {
                // The placeholder sound lasts 3 s; the fade takes 1 s.
                SoundEffect lWave = h.mGame.mRenderObjects.mWave1Spot;
                Assert.Equal(3.0, lWave.Duration.TotalSeconds, 3);
                Autoplay lAutoplay = new Autoplay(new AutoplaySetting(lWave, 100, 1.0f, 0.8f, 0.8f, 0, 0, 1), new Random(1), new AudioListener());
                lAutoplay.Play();
                Assert.Equal(0.0f, lAutoplay.mEffectInstance.Volume);

                float[] lExpected = { 0.4f, 0.8f, 0.8f, 0.8f, 0.4f, 0.0f, 0.0f };
                foreach (float lVolume in lExpected)
                {
                    lAutoplay.Update(0.5f);
                    Assert.Equal(lVolume, lAutoplay.mEffectInstance.Volume, 3);
                }
                lAutoplay.Destroy();

                // One whose sound did not start has no instance: it counts as finished.
                Autoplay lFailed = new Autoplay(lAutoplay.mAutoPlaySetting, new Random(1), new AudioListener());
                lFailed.Update(0.5f);
                Assert.True(lFailed.IsFinished());
                lFailed.Destroy();
            });
        }
    }
}
