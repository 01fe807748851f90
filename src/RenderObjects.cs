using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;

namespace BasicXNAProject
{
    /// <summary>
    /// Holds every texture, sound, effect and font the app uses. They are filled in by a background
    /// thread, and each field is null until its load step has run.
    /// </summary>
    public class RenderObjects
    {
        public SpriteFont mFont;
        public Effect mEffectRipple;
        private Thread mLoadingThread;
        private Game1 mGame;


        public SoundEffect mWave1Spot;
        public SoundEffect mWave2Spot;
        public SoundEffect mWave3Spot;
        public SoundEffect mWave4Spot;
        public SoundEffect mGullAmbienceLong;
        public SoundEffect mShipHorn1;
        public SoundEffect mShipBell1;
        public SoundEffect mRain1;
        public SoundEffect mRain2;
        public SoundEffect mRain3;
        public SoundEffect mRain5;
        public SoundEffect mRain6;
        public SoundEffect mWind1;
        public SoundEffect mJungle1;
        public SoundEffect mJungle2;
        public SoundEffect mJungle3;
        public SoundEffect mJungle4;
        public SoundEffect mJungle5;
        public SoundEffect mJungle7;
        public SoundEffect mJungleLoud;
        public SoundEffect mMonkey;
        public SoundEffect mBirds1;
        public SoundEffect mBirds2;
        public SoundEffect mBirds3;
        public SoundEffect mBirds4;
        public SoundEffect mBirds5;
        public SoundEffect mBirds6;
        public SoundEffect mBirdsRare;
        public SoundEffect mBirdsRare2;

        //Environmental textures
        public Texture2D mBeach1;
        public Texture2D mBeach2;
        public Texture2D mBeach3;
        public Texture2D mBeach4;
        public Texture2D mBeach5;
        public Texture2D mBeach6;
        public Texture2D mCountryside1;
        public Texture2D mCountryside2;
        public Texture2D mCountryside3;
        public Texture2D mCountryside4;
        public Texture2D mCountryside5;
        public Texture2D mCountryside6;
        public Texture2D mStorm1;
        public Texture2D mStorm2;
        public Texture2D mStorm3;
        public Texture2D mStorm4;
        public Texture2D mStorm5;
        public Texture2D mStorm6;
        public Texture2D mRainforest1;
        public Texture2D mRainforest2;
        public Texture2D mRainforest3;
        public Texture2D mRainforest4;
        public Texture2D mRainforest5;
        public Texture2D mRainforest6;

        public Texture2D mXboxButtonX;
        public Texture2D mXboxButtonY;
        public Texture2D mXboxButtonA;
        public Texture2D mXboxButtonB;
        public Texture2D mXboxButtonBack;
        public Texture2D mXboxButtonStart;


        private class ThreadTimer
        {
            public int counter;
            public Timer tmr;
        };

        public RenderObjects(Game1 lGame)
        {
            mGame = lGame;
        }

        public void Preload()
        {
            
        }


        public void StartLoad()
        {
            Console.Out.WriteLine("Starting load thread");
            mLoadingThread = new Thread(LoadSequence);
            mLoadingThread.Start();

            // If the game exits while loading is still running, the loader (which cannot be
            // aborted on .NET) is made a background thread, so the process ends without it;
            // LoadSequence sets mLoadingThread to null when it finishes.
            mGame.Exiting += (sender, e) =>
            {
                // Read once, since the loader may clear the field between the check and the call.
                Thread lLoadingThread = mLoadingThread;
                if (lLoadingThread != null)
                {
                    lLoadingThread.IsBackground = true;
                }
            };
        }

        /// <summary>
        /// Runs on a timer thread every 100 ms while loading. counter * 100 is the approximate time
        /// spent loading so far, for example 15 ticks is reported as 1500 ms.
        /// </summary>
        private void LoadThreadTick(Object state)
        {
            // Cast the state Object to Timers in order to access its properties
            ThreadTimer tmpTimer = (ThreadTimer)state;

            // Increment the counter property
            tmpTimer.counter += 1;
 
            // Write out a message that describes the current count, then this method
            // exits.
            System.Console.Out.WriteLine("Loading thread has taken " + (tmpTimer.counter * 100).ToString() + "ms");

        }

        /// <summary>
        /// Runs on mLoadingThread. The order matters: textures, effects and sounds, and the font
        /// are all assigned before LoadContentComplete is called, so the game can use them once it
        /// is notified.
        /// </summary>
        public void LoadSequence()
        {
            // Pins this thread to hardware thread 5 on the Xbox 360, which is the highest index
            // that SetProcessorAffinity accepts.
#if XBOX
            mLoadingThread.SetProcessorAffinity(new int[] {5});
#endif
            ThreadTimer tmpTimer = new ThreadTimer();

            TimerCallback timerDelegate = new TimerCallback(LoadThreadTick);

            // Create a timer that signals the delegate every 100 milliseconds
            // starting after 100 milliseconds have passed:
            Timer timer = new Timer(timerDelegate, tmpTimer, 100, 100);
            tmpTimer.tmr = timer;


            LoadTextures();
            LoadEffects();
            LoadFonts();
            mGame.LoadContentComplete();
            // Cleared before the timer is disposed so that the Exiting handler no longer changes a
            // thread that has finished.
            mLoadingThread = null;
            timer.Dispose();
            tmpTimer.tmr.Dispose();
            
        }

        public void LoadEffects()
        {
            Console.Out.WriteLine("Loading effects");
            mEffectRipple = mGame.Content.Load<Effect>("Effects//RippleShader");
            mWave1Spot = mGame.Content.Load<SoundEffect>("SFX//wave1");
            mWave2Spot = mGame.Content.Load<SoundEffect>("SFX//wave2");
            mWave3Spot = mGame.Content.Load<SoundEffect>("SFX//wave3");
            mWave4Spot = mGame.Content.Load<SoundEffect>("SFX//wave4");

            mGullAmbienceLong = mGame.Content.Load<SoundEffect>("SFX//SeaGull2");
            mShipHorn1 = mGame.Content.Load<SoundEffect>("SFX//shiphorn1");
            mShipBell1 = mGame.Content.Load<SoundEffect>("SFX//shipsbell");

            //storm sounds
            mRain1 = mGame.Content.Load<SoundEffect>("SFX//rain01");
            mRain2 = mGame.Content.Load<SoundEffect>("SFX//rain02");
            mRain3 = mGame.Content.Load<SoundEffect>("SFX//rain03");
            //missing rain4
            mRain5 = mGame.Content.Load<SoundEffect>("SFX//rain05");
            mRain6 = mGame.Content.Load<SoundEffect>("SFX//dnpour");
            mWind1 = mGame.Content.Load<SoundEffect>("SFX//wind");

            //rainforest/jungle soundscapes
            mJungle1 = mGame.Content.Load<SoundEffect>("SFX//jungle1");
            mJungle2 = mGame.Content.Load<SoundEffect>("SFX//jungle2");
            mJungle3 = mGame.Content.Load<SoundEffect>("SFX//jungle3");
            mJungle4 = mGame.Content.Load<SoundEffect>("SFX//jungle4");
            mJungle5 = mGame.Content.Load<SoundEffect>("SFX//jungle5");
            //missing jungle6
            mJungle7 = mGame.Content.Load<SoundEffect>("SFX//jungle7");
            mJungleLoud = mGame.Content.Load<SoundEffect>("SFX//jungleloud");
            mMonkey = mGame.Content.Load<SoundEffect>("SFX//monkey");
            mBirds3 = mGame.Content.Load<SoundEffect>("SFX//birds3");
            mBirds4 = mGame.Content.Load<SoundEffect>("SFX//birds4");
            mBirds5 = mGame.Content.Load<SoundEffect>("SFX//birds5");
            mBirds6 = mGame.Content.Load<SoundEffect>("SFX//birds6");
            mBirdsRare = mGame.Content.Load<SoundEffect>("SFX//birdrare");
            mBirdsRare2 = mGame.Content.Load<SoundEffect>("SFX//birdrare2");
        }

        public void LoadTextures()
        {
            Console.Out.WriteLine("Loading textures");

            //beach
            mBeach1 = mGame.Content.Load<Texture2D>("Images//beach1");
            mBeach2 = mGame.Content.Load<Texture2D>("Images//beach2");
            mBeach3 = mGame.Content.Load<Texture2D>("Images//beach3");
            mBeach4 = mGame.Content.Load<Texture2D>("Images//beach4");
            mBeach5 = mGame.Content.Load<Texture2D>("Images//beach5");
            mBeach6 = mGame.Content.Load<Texture2D>("Images//beach6");

            //countryside
            mCountryside1 = mGame.Content.Load<Texture2D>("Images//countryside1");
            mCountryside2 = mGame.Content.Load<Texture2D>("Images//countryside2");
            mCountryside3 = mGame.Content.Load<Texture2D>("Images//countryside3");
            mCountryside4 = mGame.Content.Load<Texture2D>("Images//countryside4");
            mCountryside5 = mGame.Content.Load<Texture2D>("Images//countryside5");
            mCountryside6 = mGame.Content.Load<Texture2D>("Images//countryside6");

            //storm
            mStorm1 = mGame.Content.Load<Texture2D>("Images//storm1");
            mStorm2 = mGame.Content.Load<Texture2D>("Images//storm2");
            mStorm3 = mGame.Content.Load<Texture2D>("Images//storm3");
            mStorm4 = mGame.Content.Load<Texture2D>("Images//storm4");
            mStorm5 = mGame.Content.Load<Texture2D>("Images//storm5");
            mStorm6 = mGame.Content.Load<Texture2D>("Images//storm6");

            //rainforest
            mRainforest1 = mGame.Content.Load<Texture2D>("Images//rainforest1");
            mRainforest2 = mGame.Content.Load<Texture2D>("Images//rainforest2");
            mRainforest3 = mGame.Content.Load<Texture2D>("Images//rainforest3");
            mRainforest4 = mGame.Content.Load<Texture2D>("Images//rainforest4");
            mRainforest5 = mGame.Content.Load<Texture2D>("Images//rainforest5");
            mRainforest6 = mGame.Content.Load<Texture2D>("Images//rainforest6");

            
            mXboxButtonX = mGame.Content.Load<Texture2D>("Textures//xboxControllerButtonX");
            mXboxButtonY = mGame.Content.Load<Texture2D>("Textures//xboxControllerButtonY");
            mXboxButtonA = mGame.Content.Load<Texture2D>("Textures//xboxControllerButtonA");
            mXboxButtonB = mGame.Content.Load<Texture2D>("Textures//xboxControllerButtonB");
            mXboxButtonBack = mGame.Content.Load<Texture2D>("Textures//xboxControllerBack");
            mXboxButtonStart = mGame.Content.Load<Texture2D>("Textures//xboxControllerStart");
        }

        public void LoadFonts()
        {
            Console.Out.WriteLine("Loading fonts");
            mFont = mGame.Content.Load<SpriteFont>("Fonts//gameFont");
        }
    }
}
