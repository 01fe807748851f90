using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One window and one GL context at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BasicXNAProject.Tests
{
    /// <summary>
    /// Runs every test body on one thread, which owns the GL contexts and is MonoGame's UI thread.
    /// </summary>
    static class GameThread
    {
        static readonly BlockingCollection<Action> sQueue = new BlockingCollection<Action>();

        static GameThread()
        {
            Thread lThread = new Thread(() =>
            {
                foreach (Action lAction in sQueue.GetConsumingEnumerable())
                {
                    lAction();
                }
            });
            lThread.IsBackground = true;
            lThread.Start();
        }

        public static void Run(Action body)
        {
            ExceptionDispatchInfo lError = null;
            using (ManualResetEventSlim lDone = new ManualResetEventSlim())
            {
                sQueue.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception e)
                    {
                        lError = ExceptionDispatchInfo.Capture(e);
                    }
                    lDone.Set();
                });
                lDone.Wait();
            }
            if (lError != null)
            {
                lError.Throw();
            }
        }

        /// <summary>
        /// A loaded Game1 for the body, disposed afterwards.
        /// </summary>
        public static void RunGame(Action<GameHarness> body)
        {
            Run(() =>
            {
                using (GameHarness lHarness = new GameHarness())
                {
                    body(lHarness);
                }
            });
        }
    }

    /// <summary>
    /// A real Game1 driven through MonoGame's own loop (RunOneFrame, Tick) in fixed 50 ms updates,
    /// with keys pressed through MonoGame's keyboard state.
    /// </summary>
    sealed class GameHarness : IDisposable
    {
        const BindingFlags kAll = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public const float kStep = 0.05f;

        static readonly MethodInfo sRunUIThreadQueue = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", kAll);
        static readonly MethodInfo sSetKeys = typeof(Keyboard).GetMethod("SetKeys", kAll);
        static readonly FieldInfo sAccumulated = typeof(Game).GetField("_accumulatedElapsedTime", kAll);
        static readonly FieldInfo sPreviousTicks = typeof(Game).GetField("_previousTicks", kAll);
        static readonly FieldInfo sGameTimer = typeof(Game).GetField("_gameTimer", kAll);

        public readonly Game1 mGame;
        public readonly Menu mMenu;
        readonly FrameGrab mGrab;

        public GameHarness()
        {
            mGame = new Game1();
            mGame.TargetElapsedTime = TimeSpan.FromSeconds(kStep);
            mGame.InactiveSleepTime = TimeSpan.Zero;
            SetKeys();

            // Initialises, starts the loader thread in LoadContent and runs one frame. The loader's
            // graphics calls wait for the UI thread's queue, which Game.Run would run every frame.
            mGame.RunOneFrame();
            Stopwatch lWatch = Stopwatch.StartNew();
            while (!Get<bool>(mGame, "mLoadContentComplete"))
            {
                Assert.True(lWatch.Elapsed.TotalSeconds < 30, "loading did not finish");
                RunUIThreadQueue();
            }

            mMenu = Get<Menu>(mGame, "mMenu");
            mGrab = new FrameGrab(mGame);
            mGame.Components.Add(mGrab);
        }

        /// <summary>
        /// Runs the graphics calls that other threads have queued for the UI thread.
        /// </summary>
        public static void RunUIThreadQueue()
        {
            sRunUIThreadQueue.Invoke(null, null);
            Thread.Sleep(1);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, kAll).GetValue(target);
        }

        public T Get<T>(string field)
        {
            return Get<T>(mGame, field);
        }

        /// <summary>
        /// The name of one of Game1's private EffectType fields, such as "EffectTypeSeaside".
        /// </summary>
        public string Scene(string field)
        {
            return Get<object>(field).ToString();
        }

        /// <summary>
        /// One Tick that runs the given number of 50 ms updates (at most 10) and draws once.
        /// </summary>
        public void Tick(int updates)
        {
            sPreviousTicks.SetValue(mGame, ((Stopwatch)sGameTimer.GetValue(mGame)).Elapsed.Ticks);
            sAccumulated.SetValue(mGame, TimeSpan.FromTicks(mGame.TargetElapsedTime.Ticks * updates));
            mGame.Tick();
        }

        public void Advance(float seconds)
        {
            int lUpdates = (int)Math.Round(seconds / kStep);
            while (lUpdates > 0)
            {
                int lNow = Math.Min(lUpdates, 10);
                Tick(lNow);
                lUpdates -= lNow;
            }
        }

        /// <summary>
        /// Runs single updates until the condition holds and returns the game time that took.
        /// </summary>
        public float AdvanceUntil(Func<bool> condition, float maxSeconds)
        {
            float lTime = 0;
            while (!condition())
            {
                Assert.True(lTime < maxSeconds, "condition not reached in " + maxSeconds + " s");
                Tick(1);
                lTime += kStep;
            }
            return lTime;
        }

        public static void SetKeys(params Keys[] keys)
        {
            sSetKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        /// <summary>
        /// One update with the key down, then one with it up.
        /// </summary>
        public void Press(Keys key)
        {
            SetKeys(key);
            Tick(1);
            SetKeys();
            Tick(1);
        }

        /// <summary>
        /// Draws a frame and returns the finished back buffer, read just before it is presented.
        /// </summary>
        public Color[] Capture()
        {
            mGrab.mWanted = true;
            Tick(1);
            mGrab.mWanted = false;
            return mGrab.mData;
        }

        public Color Pixel(Color[] frame, int x, int y)
        {
            return frame[y * mGame.GraphicsDevice.PresentationParameters.BackBufferWidth + x];
        }

        /// <summary>
        /// The top-left texel; the placeholder pictures and buttons are one flat colour.
        /// </summary>
        public static Color FirstTexel(Texture2D texture)
        {
            Color[] lTexels = new Color[texture.Width * texture.Height];
            texture.GetData(lTexels);
            return lTexels[0];
        }

        public static void AssertColor(Color expected, Color actual)
        {
            Assert.True(Math.Abs(expected.R - actual.R) <= 2 && Math.Abs(expected.G - actual.G) <= 2 && Math.Abs(expected.B - actual.B) <= 2, "expected " + expected + " but drew " + actual);
        }

        public void Dispose()
        {
            End(mGame);
        }

        public static void End(Game game)
        {
            game.Dispose();
            SetKeys();
            // Disposing a game shuts OpenAL down but leaves it marked initialised, so that the
            // next game in this process would get no sound.
            FieldInfo lSoundState = typeof(SoundEffect).GetField("_systemState", kAll);
            lSoundState.SetValue(null, Enum.ToObject(lSoundState.FieldType, 0));
        }

        /// <summary>
        /// Drawn by Game1's base.Draw, after everything the game draws.
        /// </summary>
        class FrameGrab : DrawableGameComponent
        {
            public bool mWanted;
            public Color[] mData;

            public FrameGrab(Game game)
                : base(game)
            {
            }

            public override void Draw(GameTime gameTime)
            {
                if (!mWanted)
                {
                    return;
                }
                PresentationParameters lParams = GraphicsDevice.PresentationParameters;
                mData = new Color[lParams.BackBufferWidth * lParams.BackBufferHeight];
                GraphicsDevice.GetBackBufferData(mData);
            }
        }
    }
}
