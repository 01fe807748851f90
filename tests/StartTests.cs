/*
 * Checks start-up in two cases. A normal start must finish loading, clear the loader thread and
 * fill every public RenderObjects field except the two bird fields, including the ripple effect's
 * normal texture parameter. Exiting mid-load must turn the loader into a background thread so the
 * process can end. The test then pumps the UI thread queue until the loader finishes and shuts the
 * game down.
 */
using System.Reflection;
using System.Threading;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameLoadsAllContentOnTheLoaderThreadAndCompletes()
        {
            GameThread.RunGame(h =>
            {
                Assert.True(h.Get<bool>("mLoadContentComplete"));
                // The overlay starts fading in once loading is complete.
                Assert.True(h.Get<bool>("mButtonInfoActive"));

                RenderObjects lObjects = h.mGame.mRenderObjects;
                // The loader thread reference is cleared once loading is done.
                Assert.Null(GameHarness.Get<Thread>(lObjects, "mLoadingThread"));
                int lLoaded = 0;
                // GetFields with no flags returns only public fields, so private state is not
                // counted.
                foreach (FieldInfo lField in typeof(RenderObjects).GetFields())
                {
                    // mBirds1 and mBirds2 are declared, but no load step sets them.
                    if (lField.Name == "mBirds1" || lField.Name == "mBirds2")
                    {
                        continue;
                    }
                    Assert.True(lField.GetValue(lObjects) != null, lField.Name + " was not loaded");
                    lLoaded++;
                }
                Assert.Equal(24 + 6 + 27 + 2, lLoaded);
                Assert.NotNull(lObjects.mEffectRipple.Parameters["xNormalTexture"]);
            });
        }

        [Fact]
        public void ExitingWhileLoadingLetsTheProgramEndWithoutTheLoader()
        {
            GameThread.Run(() =>
            {
                Game1 lGame = new Game1();
                try
                {
                    // One frame starts the loader as a foreground thread, which would keep the
                    // process alive on its own.
                    lGame.RunOneFrame();
                    Thread lLoader = GameHarness.Get<Thread>(lGame.mRenderObjects, "mLoadingThread");
                    Assert.False(lLoader.IsBackground);

                    lGame.Exit();
                    // The tick after Exit is what switches the loader to a background thread.
                    lGame.Tick();
                    Assert.True(lLoader.IsBackground);

                    // Lets this load finish, so that no queued graphics call outlives the game.
                    while (lLoader.IsAlive)
                    {
                        // Running the queued UI-thread work on each pass lets the loader's queued
                        // calls complete, so it can end.
                        GameHarness.RunUIThreadQueue();
                    }
                }
                finally
                {
                    // The game is ended even when an assertion above fails.
                    GameHarness.End(lGame);
                }
            });
        }
    }
}
