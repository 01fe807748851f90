/*
 * Plays ambient sounds at random: AutoplayManager holds a list of AutoplaySetting entries and, on
 * each Update, advances every live Autoplay, disposes and drops the ones whose instance has
 * stopped or was never created, and then may start one new sound. A new sound is started only
 * after mMinTimeBetweenSpawns seconds, and only if a setting is picked at random, passes its
 * percentage roll, and has fewer than mMaxActive live sounds. Each Autoplay places its emitter at
 * a random point around one listener that all sounds share. It then plays the sound at a random
 * pitch and fades its volume in at the start and out at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace BasicXNAProject
{
    public class AutoplaySetting
    {
        public SoundEffect mSoundEffect;
        /// <summary>
        /// mProbability is a percentage that is compared with a roll in the range 0 to 100.
        /// mFadeInTime is in seconds and is used for both the fade in and the fade out.
        /// </summary>
        public float mProbability, mFadeInTime, mMinVolume, mMaxVolume, mMinPitch, mMaxPitch, mMaxActive;

        public AutoplaySetting(SoundEffect effect, float probability, float fadeInTime, float minVolume, float maxVolume, float minPitch, float maxPitch, int maxActive)
        {
            mSoundEffect = effect;
            mProbability = probability;
            mFadeInTime = fadeInTime;
            mMaxActive = maxActive;
            mMinVolume = minVolume;
            mMaxVolume = maxVolume;
            mMinPitch = minPitch;
            mMaxPitch = maxPitch;
        }
    }

    public class Autoplay
    {
        public AutoplaySetting mAutoPlaySetting;
        public SoundEffectInstance mEffectInstance;
        public AudioListener mListener;
        public AudioEmitter mEmitter;
        /// <summary>
        /// mActiveTime counts the seconds since construction and drives the fade. mTargetVolume is
        /// the full volume that the fade scales.
        /// </summary>
        private float mActiveTime, mTargetVolume;
        private Random mRandom;

        public Autoplay(AutoplaySetting setting, Random random, AudioListener listener)
        {
            mListener = listener;
            mAutoPlaySetting = setting;
            mRandom = random;
            mActiveTime = 0;

            //set position
            float xDist = 2.0f * (float)mRandom.NextDouble();
            // Both offsets are in the range 0 to 2, so after subtracting 1 the emitter lies in the
            // square from -1 to 1 on X and Z, with Y at 0.
            float yDist = 2.0f * (float)mRandom.NextDouble();
            mEmitter = new AudioEmitter();
            mEmitter.Position = new Vector3(-1.0f + xDist, 0, -1.0f + yDist);
        }

        public void Play()
        {
            // If creating or playing the instance throws, mEffectInstance is null or stopped, so
            // IsFinished reports true and the manager drops this entry on its next update.
            try
            {
                mEffectInstance = mAutoPlaySetting.mSoundEffect.CreateInstance();
                mEffectInstance.Apply3D(mListener, mEmitter);
                mEffectInstance.Play();
            }
            catch (Exception)
            { 
                //having issues with simultaneous sound output
                //inconsistent sample rate
            }

            if (mEffectInstance != null)
            {
                // Volume starts at 0 after Play, so the first Update ramps it up instead of the
                // sound starting at full level.
                mEffectInstance.Volume = 0;
                // Picks a pitch evenly in [min, max); for example, min -0.2 and max 0.2 with a
                // roll of 0.75 gives 0.1.
                mEffectInstance.Pitch = mAutoPlaySetting.mMinPitch + (float)mRandom.NextDouble() * (mAutoPlaySetting.mMaxPitch - mAutoPlaySetting.mMinPitch);
            }
            // Set even when playback failed; Update only applies it when an instance exists.
            mTargetVolume = mAutoPlaySetting.mMinVolume + (float)mRandom.NextDouble() * (mAutoPlaySetting.mMaxVolume - mAutoPlaySetting.mMinVolume);
        }

        public void Update(float timeStep)
        {
            mActiveTime += timeStep;
            // Example with a 10 s clip and a 2 s fade: at 1 s the fraction is 0.5; at 5 s it is
            // 2.5 and is clamped to 1; at 9 s the fade-out branch gives (10 - 9) / 2 = 0.5.
            float fadeInFraction = mActiveTime / mAutoPlaySetting.mFadeInTime;
            // The clip length in seconds, used to find when the fade out begins.
            float totalTime = (float)mAutoPlaySetting.mSoundEffect.Duration.TotalMilliseconds/1000.0f;
            if (mActiveTime > totalTime - mAutoPlaySetting.mFadeInTime)
            {
                float remainingTime = totalTime - mActiveTime;
                fadeInFraction = remainingTime / mAutoPlaySetting.mFadeInTime;
            }
            if (fadeInFraction > 1.0)
            {
                fadeInFraction = 1.0f;
            }
            if (fadeInFraction < 0)
            {
                fadeInFraction = 0;
            }

            if (mEffectInstance != null)
            {
                mEffectInstance.Volume = mTargetVolume * fadeInFraction;
            }
        }

        public bool IsFinished()
        {
            //handled dead sound emitters

            if (mEffectInstance == null)
            {
                return true;
            }

            return mEffectInstance.State == SoundState.Stopped;
        }

        public void Destroy()
        {
            if (mEffectInstance != null)
            {
                mEffectInstance.Dispose();
            }
        }
    }

    public class AutoplayManager
    {
        private Game1 mGame;
        /// <summary>
        /// Seconds that must pass since the last successful spawn before another is tried. A failed
        /// roll does not reset the timer, so a new attempt is made on every later update.
        /// </summary>
        public float mMinTimeBetweenSpawns = 1.0f;
        private float mTimeSinceSpawn;
        private Random mRandom;
        /// <summary>
        /// One listener shared by every emitter; nothing in this code moves it.
        /// </summary>
        private AudioListener mListener;

        public List<AutoplaySetting> mAutoplaySettings;
        private List<Autoplay> mActiveAutoplays;

        public AutoplayManager(Game1 game)
        {
            mGame = game;
            mRandom = new Random();

            mAutoplaySettings = new List<AutoplaySetting>();
            mActiveAutoplays = new List<Autoplay>();
            
            mListener = new AudioListener();
        }

        public void StopAll()
        {
            foreach (Autoplay autoPlay in mActiveAutoplays)
            {
                if (autoPlay.mEffectInstance != null)
                {
                    // Stopped instances report IsFinished, so the next Update disposes them and
                    // removes them from the list.
                    autoPlay.mEffectInstance.Stop(true);
                }
            }
        }

        public void Update(float timeStep)
        {
            mTimeSinceSpawn += timeStep;

            //update all currently playing sounds
            foreach (Autoplay autoPlay in mActiveAutoplays)
            {
                autoPlay.Update(timeStep);
            }

            //handle dead sound effects
            int i = 0;
            // The index only moves on when an entry is kept, because RemoveAt shifts the next
            // entry into slot i.
            while (i < mActiveAutoplays.Count)
            {
                if (mActiveAutoplays[i].IsFinished())
                {
                    mActiveAutoplays[i].Destroy();
                    mActiveAutoplays.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }


            if (mTimeSinceSpawn > mMinTimeBetweenSpawns)
            {
                //is there any more room to spawn a sound?
                if (mAutoplaySettings.Count > 0)
                {
                    // Each setting has the same chance of being picked, whatever its probability.
                    int settingIndex = mRandom.Next(mAutoplaySettings.Count);
                    float randomValue = (float)mRandom.NextDouble() * 100.0f;
                    // With mProbability 25, about one attempt in four passes this check.
                    if (randomValue <= mAutoplaySettings[settingIndex].mProbability)
                    {
                        int numOfThisSettingIndexActive = 0;
                        foreach (Autoplay autoPlay in mActiveAutoplays)
                        {
                            // Matches by reference, so two separate settings that wrap the same
                            // sound are counted apart.
                            if (autoPlay.mAutoPlaySetting == mAutoplaySettings[settingIndex])
                            {
                                numOfThisSettingIndexActive++;
                            }
                        }

                        if (numOfThisSettingIndexActive < mAutoplaySettings[settingIndex].mMaxActive)
                        {
                            Autoplay autoPlay = new Autoplay(mAutoplaySettings[settingIndex], mRandom, mListener);
                            autoPlay.Play();
                            mActiveAutoplays.Add(autoPlay);
                            // Only a successful spawn restarts the wait.
                            mTimeSinceSpawn = 0;
                        }

                    }//random chance of playing sound
                }//if there are any more sounds to play
            }//1s has passed since last sound



        }
    }
}
