/*
 * Runs an ambient slideshow with four scenes, each pairing a set of sound spawn settings with six
 * pictures that zoom slowly and change behind a fade to black after mPictureChangeTime seconds.
 * Update reads pads 0 to 3 and the keyboard. Scene changes go through Menu.FadeToBlack, whose
 * callback (a Start...Ambience method or ChangePicture) swaps the AutoplayManager settings or the
 * picture index while the screen is dark. Draw paints the current picture, through an off-screen
 * target and ripple effect when one is loaded, then draws the menu, a fading hint overlay and
 * credits on top. mCurrentSoundScape, mPictureIndex and mPictureTimer are the state that links
 * input, fade callbacks and drawing, and in trial mode a 180-second timer ends the session.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using XNACommon;

namespace BasicXNAProject
{
    /// <summary>
    /// Holds all runtime state in one class: the per-frame timers, the scene and picture choice,
    /// the render targets and the overlay fade, all read and written by Update, the fade callbacks
    /// and the Draw helpers.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public GraphicsDeviceManager mGraphics;
        public SpriteBatch mSpriteBatch;

        bool mRenderPhysics;

        /// <summary>
        /// Scene identifiers. EffectTypeNone is the starting value of both scene fields and the
        /// value they are forced to after a trial times out; with it no picture and no credit is
        /// chosen, so the screen under the overlay stays black.
        /// </summary>
        private enum EffectType
        {
            EffectTypeJungle,
            EffectTypeSeaside,
            EffectTypeRain,
            EffectTypeCountryside,
            EffectTypeNone
        }

        /// <summary>
        /// Holds the textures, font, sound assets and optional ripple effect used here. When its
        /// mEffectRipple is null, Draw skips the off-screen target and ApplyPostProcess returns at
        /// once.
        /// </summary>
        public RenderObjects mRenderObjects;

        /// <summary>
        /// Requested back-buffer size. These same numbers are the layout size for the zooming
        /// picture, the overlays and the button positions, while the render targets in LoadContent
        /// take the device's actual back-buffer size.
        /// </summary>
        int mWindowWidth = 1280;
        int mWindowHeight = 768;
        /// <summary>
        /// Stays false until LoadContentComplete is called, and until then DrawButtons draws no
        /// overlay, button or credit.
        /// </summary>
        bool mLoadContentComplete;

        string mGameTitle;
        /// <summary>
        /// mCurrentSoundScape is the scene that is playing and drawn, changed only by the
        /// Start...Ambience callbacks and the trial timeout. mNextSoundScape changes as soon as a
        /// scene button is pressed and only decides which label DrawButtons shows in red, so the
        /// highlight moves before the fade finishes.
        /// </summary>
        EffectType mCurrentSoundScape = EffectType.EffectTypeNone;
        EffectType mNextSoundScape = EffectType.EffectTypeNone;
        Menu mMenu;
        AutoplayManager mAutoplayManager;

        /// <summary>
        /// Builds the device manager, asset holder, input controller and menu before the graphics
        /// device exists. The preferred back-buffer settings must be set here, before Initialize
        /// creates the device, to take effect. The GamerServicesComponent is what the Guide and
        /// Gamer.SignedInGamers calls in Update rely on.
        /// </summary>
        public Game1()
        {
            mGameTitle = "Chillax HD";
            mGraphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            mRenderObjects = new RenderObjects(this);
            mInputController = new XNAInputController();

            this.Components.Add(new GamerServicesComponent(this));
            System.Console.Out.WriteLine("Initialising gamer services");

            // The one Random used by ChangePicture to pick the zoom anchor and the zoom speed.
            mRand = new Random();

            mGraphics.PreferredBackBufferWidth = mWindowWidth;
            mGraphics.PreferredBackBufferHeight = mWindowHeight;
            mGraphics.PreferMultiSampling = false;
            mCameraPosition = new Vector2();

            mRenderPhysics = true;

            // The menu also runs the fades: Update calls its FadeToBlack and reads its
            // mFadingToBlack and mEnabled, and DrawButtons borrows its mOverlayTexture for the
            // dark overlays.
            mMenu = new Menu(this, mGameTitle, false);
            mMenu.addStartGameCallbackButton("New Game");
            mMenu.addLoadGameCallbackButton("Load Game");
            mMenu.addQuitGameCallbackButton("Quit");

            // Each Start...Ambience method rewrites this manager's settings list and minimum spawn
            // interval.
            mAutoplayManager = new AutoplayManager(this);
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Runs once the device exists. It creates the sprite batch, begins the asset load in
        /// mRenderObjects and prepares the menu before it allocates the three full-screen buffers.
        /// </summary>
        protected override void LoadContent()
        {
            mSpriteBatch = new SpriteBatch(GraphicsDevice);

            mRenderObjects.StartLoad();
            mMenu.LoadContent();

            // All three buffers match the back buffer's size and format, so the frame drawn into
            // mResolveTex can be drawn 1:1 through the ripple effect.
            mResolveTex = new RenderTarget2D(mGraphics.GraphicsDevice, mGraphics.GraphicsDevice.PresentationParameters.BackBufferWidth, mGraphics.GraphicsDevice.PresentationParameters.BackBufferHeight, false, mGraphics.GraphicsDevice.PresentationParameters.BackBufferFormat, DepthFormat.None);
            // This texture is only kept until the first ApplyPostProcess, which points
            // mRippleNormalTex at mRippleNormalTarget.
            mRippleNormalTex = new Texture2D(mGraphics.GraphicsDevice, mGraphics.GraphicsDevice.PresentationParameters.BackBufferWidth, mGraphics.GraphicsDevice.PresentationParameters.BackBufferHeight);
            mRippleNormalTarget = new RenderTarget2D(mGraphics.GraphicsDevice, mGraphics.GraphicsDevice.PresentationParameters.BackBufferWidth, mGraphics.GraphicsDevice.PresentationParameters.BackBufferHeight, false, mGraphics.GraphicsDevice.PresentationParameters.BackBufferFormat, DepthFormat.None);
        }

        public void StartGame()
        {
        }

        public void LoadGame()
        {
        }

        public void QuitGame()
        {
            Exit();
        }

        /// <summary>
        /// Turns the overlay on as well as enabling it. With mButtonInfoActive set, Update raises
        /// mButtonInfoTimer by the frame time until it reaches mButtonInfoFadeTime, so the hints
        /// fade in over one second.
        /// </summary>
        public void LoadContentComplete()
        {
            mLoadContentComplete = true;
            mButtonInfoActive = true;
        }

        /// <summary>
        /// Fade-to-black callback for the rain scene. The steps run in this order: reset the
        /// picture clock, record the scene, stop the manager, then clear and refill its settings.
        /// mPictureIndex is left as it is, so the new scene opens on the picture with the same
        /// index as the old one.
        /// </summary>
        public void StartStormyNightAmbience()
        {
            mPictureTimer = 0;

            mCurrentSoundScape = EffectType.EffectTypeRain;

            mAutoplayManager.StopAll();

            mAutoplayManager.mAutoplaySettings.Clear();
            // The shortest minimum spawn gap of the four scenes, against 1 for seaside and 4 for
            // countryside and jungle.
            mAutoplayManager.mMinTimeBetweenSpawns = 0.3f;

            //  ----- Rain  -----

            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mRain1, 10, 1, 0.1f, 0.4f, -0.1f, 0.1f, 5));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mRain2, 10, 1, 0.2f, 0.4f, -0.1f, 0.1f, 5));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mRain3, 10, 1, 0.2f, 0.4f, -0.1f, 0.1f, 5));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mRain5, 10, 1, 0.2f, 0.4f, -0.1f, 0.1f, 5));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mRain6, 10, 1, 0.2f, 0.4f, -0.1f, 0.1f, 5));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mWind1, 10, 1, 0.2f, 0.4f, -0.1f, 0.1f, 1));
            //  ----- End Rain -----
        }

        /// <summary>
        /// Fade-to-black callback for the seaside scene. It follows the same reset, stop, clear and
        /// refill order as the other scenes, with a minimum spawn gap of 1.
        /// </summary>
        public void StartSeasideAmbience()
        {
            mPictureTimer = 0;

            mCurrentSoundScape = EffectType.EffectTypeSeaside;

            mAutoplayManager.StopAll();

            mAutoplayManager.mAutoplaySettings.Clear();

            mAutoplayManager.mMinTimeBetweenSpawns = 1;

            //  ----- Seashore  -----

            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mWave1Spot, 3, 0.5f, 0.05f, 0.2f, -0.1f, 0.1f, 10));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mWave2Spot, 2, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 10));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mWave3Spot, 2, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 10));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mWave4Spot, 2, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 1));

            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mShipHorn1, 0.1f, 0.5f, 0.05f, 0.05f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mShipBell1, 0.1f, 0.5f, 0.05f, 0.05f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mGullAmbienceLong, 100f, 0.1f, 0.1f, 0.1f, 0.0f, 0.0f, 1));

            //  ----- End Seashore -----
        }
        /// <summary>
        /// Fade-to-black callback for the countryside scene. It stops the manager before replacing
        /// the settings and leaves the picture index unchanged.
        /// </summary>
        public void StartCountrySideAmbience()
        {
            mPictureTimer = 0;

            mCurrentSoundScape = EffectType.EffectTypeCountryside;

            mAutoplayManager.StopAll();

            mAutoplayManager.mAutoplaySettings.Clear();

            mAutoplayManager.mMinTimeBetweenSpawns = 4;

            //  ----- Countryside  -----
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mBirds3, 100, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mBirds4, 100, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mBirds5, 100, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mBirds6, 100, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mBirdsRare, 5, 0.5f, 0.2f, 0.4f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mBirdsRare2, 2, 0.5f, 0.1f, 0.2f, -0.1f, 0.1f, 1));
            //  ----- End Countryside -----
        }

        /// <summary>
        /// Fade-to-black callback for the jungle scene. It has the most settings of the four
        /// scenes, eight, with a minimum spawn gap of 4.
        /// </summary>
        public void StartJungleAmbience()
        {
            mPictureTimer = 0;

            mCurrentSoundScape = EffectType.EffectTypeJungle;

            mAutoplayManager.StopAll();

            mAutoplayManager.mAutoplaySettings.Clear();

            mAutoplayManager.mMinTimeBetweenSpawns = 4;
            // ----- jungle -----

            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mJungle1, 100, 0.7f, 0.2f, 0.2f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mJungle2, 100, 0.7f, 0.2f, 0.4f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mJungle3, 100, 0.7f, 0.2f, 0.3f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mJungle7, 100, 0.7f, 0.2f, 0.3f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mJungleLoud, 100, 0.7f, 0.1f, 0.2f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mJungle4, 5, 0.7f, 0.1f, 0.3f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mJungle5, 100, 0.7f, 0.1f, 0.3f, -0.1f, 0.1f, 1));
            mAutoplayManager.mAutoplaySettings.Add(new AutoplaySetting(mRenderObjects.mMonkey, 0.3f, 0.7f, 0.1f, 0.3f, -0.1f, 0.1f, 1));
            //  ----- End Jungle -----
        }

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Seconds since the current picture appeared. It drives both the zoom in DrawNonAdditive
        /// and the picture change in Update, and ChangePicture and every Start...Ambience method
        /// reset it to 0.
        /// </summary>
        public float mPictureTimer;
        /// <summary>
        /// Seconds a picture stays before Update asks for a 2-second fade. The timer keeps counting
        /// during the fade, so the zoom goes on until ChangePicture resets it.
        /// </summary>
        public float mPictureChangeTime = 10;
        /// <summary>
        /// Index from 0 to 5 into the six pictures and six credits of the current scene.
        /// </summary>
        int mPictureIndex;

        /// <summary>
        /// True keeps the picture's top-left corner at the window origin while it grows. False
        /// keeps its bottom-right corner at the window's far corner.
        /// </summary>
        bool mZoomTopLeft;

        /// <summary>
        /// Fade-to-black callback that moves to the next picture and picks a new zoom anchor and
        /// speed. Random.Next(10, 15) gives 10 to 14 pixels per second. Every scene, and no scene,
        /// wraps after index 5, so the index always stays within the six pictures drawn.
        /// </summary>
        void ChangePicture()
        {
            mPictureIndex++;
            // NextDouble returns a value in [0, 1), so each anchor is picked about half the time.
            mZoomTopLeft = (mRand.NextDouble() > 0.5);
            mZoomSpeed = mRand.Next(10, 15);
            switch (mCurrentSoundScape)
            {
                case EffectType.EffectTypeRain:
                    {
                        if (mPictureIndex > 5)
                        {
                            mPictureIndex = 0;
                        }
                    }
                    break;

                case EffectType.EffectTypeJungle:
                    {
                        if (mPictureIndex > 5)
                        {
                            mPictureIndex = 0;
                        }
                    }
                    break;

                case EffectType.EffectTypeSeaside:
                    {
                        if (mPictureIndex > 5)
                        {
                            mPictureIndex = 0;
                        }
                    }
                    break;

                case EffectType.EffectTypeCountryside:
                case EffectType.EffectTypeNone:
                    {
                        if (mPictureIndex > 5)
                        {
                            mPictureIndex = 0;
                        }
                    }
                    break;
            }
            // Resetting the timer restarts the zoom from the plain window rectangle. It also stops
            // Update from asking for another fade for the next mPictureChangeTime seconds.
            mPictureTimer = 0;
        }

        int mUpdates;
        public XNAInputController mInputController;

        /// <summary>
        /// Seconds since start, counted in every mode but compared only in trial mode. mTimedout
        /// latches once the count passes 180 and nothing here clears it.
        /// </summary>
        float mTrialTimer;
        bool mTimedout;
        /// <summary>
        /// Each frame runs the steps in this order: trial check, menu and input, sound manager,
        /// picture clock, then the scene, Back and Start buttons for each pad, and last the overlay
        /// fade.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // ElapsedGameTime.Milliseconds is the milliseconds part of the TimeSpan, so a 16 ms
            // frame gives a step of 0.016 seconds.
            float timeStep = (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;

            mUpdates++;

            mTrialTimer += timeStep;
            if (Guide.IsTrialMode)
            {
                // 60 * 3 = 180 seconds of trial play. Turning mButtonInfoActive on makes the
                // overlay fade in, and from then on it shows the closing message and the Quit and
                // Purchase hints.
                if ((mTrialTimer > (60 * 3)) && (!mTimedout))
                {
                    mTimedout = true;

                    mButtonInfoActive = true;
                }
            }

            mMenu.Update(timeStep);
            UpdateInput(timeStep);

            // The sound manager always gets the real frame time, even while the menu is enabled.
            mAutoplayManager.Update(timeStep);

            mPictureTimer += timeStep;
            // Once the picture has been up longer than mPictureChangeTime, the mFadingToBlack
            // check keeps a fade that is already under way from being requested again each frame.
            if (mPictureTimer > mPictureChangeTime)
            {
                if (!mMenu.mFadingToBlack)
                {
                    mMenu.FadeToBlack(2.0f, ChangePicture);
                }
            }

            // Only UpdateDebug and UpdatePhysics see the zeroed step, because the picture timer
            // and the sound manager above have already used the real one.
            if (mMenu.mEnabled)
            {
                timeStep = 0;
            }
            UpdateDebug(timeStep);
            UpdatePhysics(timeStep);

            // Pads 0 to 3 are each checked so that any connected controller can choose a scene.
            // The keyboard keys are tested inside the same loop; Space and P only at index 0, so
            // that one key press acts once.
            for (int index = 0; index < 4; index++)
            {
                // Scene selection works in the full version, and in trial mode only until the
                // 180-second limit passes.
                if ((!Guide.IsTrialMode) || (!mTimedout))
                {
                    if (mInputController.wasKeyboardButtonPressed(Keys.A) || mInputController.wasButtonPressed(XNAInputController.XNAInputData.InputDataButtons.BUTTON_A, index))
                    {
                        // mNextSoundScape is set even when this scene is already playing, so the
                        // red label follows the last press. The fade and the scene restart only
                        // happen for a different scene.
                        mNextSoundScape = EffectType.EffectTypeSeaside;
                        if (mCurrentSoundScape != EffectType.EffectTypeSeaside)
                        {
                            mMenu.FadeToBlack(2.0f, StartSeasideAmbience);
                        }
                    }

                    if (mInputController.wasKeyboardButtonPressed(Keys.S) || mInputController.wasButtonPressed(XNAInputController.XNAInputData.InputDataButtons.BUTTON_B, index))
                    {
                        mNextSoundScape = EffectType.EffectTypeRain;

                        if (mCurrentSoundScape != EffectType.EffectTypeRain)
                        {
                            mMenu.FadeToBlack(2.0f, StartStormyNightAmbience);
                        }
                    }

                    if (mInputController.wasKeyboardButtonPressed(Keys.Z) || mInputController.wasButtonPressed(XNAInputController.XNAInputData.InputDataButtons.BUTTON_Y, index))
                    {
                        mNextSoundScape = EffectType.EffectTypeJungle;

                        if (mCurrentSoundScape != EffectType.EffectTypeJungle)
                        {
                            mMenu.FadeToBlack(2.0f, StartJungleAmbience);
                        }
                    }

                    if (mInputController.wasKeyboardButtonPressed(Keys.X) || mInputController.wasButtonPressed(XNAInputController.XNAInputData.InputDataButtons.BUTTON_X, index))
                    {
                        mNextSoundScape = EffectType.EffectTypeCountryside;

                        if (mCurrentSoundScape != EffectType.EffectTypeCountryside)
                        {
                            mMenu.FadeToBlack(2.0f, StartCountrySideAmbience);
                        }
                    }
                }

                // Back toggles the hint overlay, except after a trial has timed out, when it quits
                // instead.
                if ((index == 0 && mInputController.wasKeyboardButtonPressed(Keys.Space)) || mInputController.wasButtonPressed(XNAInputController.XNAInputData.InputDataButtons.BUTTON_BACK, index))
                {
                    if ((Guide.IsTrialMode) && (mTimedout))
                    {
                        Exit();
                    }
                    else
                    {
                        mButtonInfoActive = !mButtonInfoActive;
                    }
                }

                // Start opens the marketplace only in trial mode, and only for a gamer signed in
                // to Live whose PlayerIndex matches the pad that was pressed, with the P key
                // counting as pad 0. In the full version this block does nothing.
                if ((index == 0 && mInputController.wasKeyboardButtonPressed(Keys.P)) || mInputController.wasButtonPressed(XNAInputController.XNAInputData.InputDataButtons.BUTTON_START, index))
                {
                    // Any exception from the Guide or gamer calls is dropped, so a failed purchase
                    // request leaves the game running.
                    try
                    {
                        bool lFound = false;
                        if (Guide.IsTrialMode)
                        {
                            foreach (SignedInGamer lGamer in Gamer.SignedInGamers)
                            {
                                if ((lGamer.IsSignedInToLive) && ((int)lGamer.PlayerIndex == index))
                                {
                                    Guide.ShowMarketplace((PlayerIndex)index);
                                    lFound = true;
                                }
                            }

                            if (!lFound)
                            {
                                // Shown when no matching signed-in gamer was found. The null
                                // callback means the box's result is not read.
                                Guide.BeginShowMessageBox((PlayerIndex)index, "Purchase Error!", "Please ensure that you are signed in to an Xbox Live enabled profile", new string[] { "OK" }, 0, MessageBoxIcon.Error, null, new object());
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // mButtonInfoTimer moves toward mButtonInfoFadeTime while the overlay is on and toward
            // 0 while it is off, then is clamped to [0, mButtonInfoFadeTime]. DrawButtons divides
            // it by the fade time to get an opacity from 0 to 1, so half a second after turning on
            // the factor is 0.5.
            if (mButtonInfoActive)
            {
                mButtonInfoTimer += timeStep;
            }
            else
            {
                mButtonInfoTimer -= timeStep;
            }

            if (mButtonInfoTimer > mButtonInfoFadeTime)
            {
                mButtonInfoTimer = mButtonInfoFadeTime;
            }
            else if (mButtonInfoTimer < 0)
            {
                mButtonInfoTimer = 0;
            }

            // base.Update runs the registered game components, the GamerServicesComponent among
            // them.
            base.Update(gameTime);
        }

        private void UpdateDebug(float timeStep)
        {
        }

        private void UpdateParticles(float timeStep)
        {
        }

        private void UpdatePhysics(float timeStep)
        {
        }

        /// <summary>
        /// Refreshes the controller state once per frame, before the wasButtonPressed checks in
        /// Update read it.
        /// </summary>
        private void UpdateInput(float timeStep)
        {
            mInputController.Update(timeStep);
        }

        /// <summary>
        /// Draws the frame in this order: picture, post-process, menu, hint overlay. The overlay
        /// goes last so it covers the menu as well.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            float timeStep = (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
            // The slideshow is drawn into mResolveTex, which ApplyPostProcess redraws through the
            // ripple effect.
            if (mRenderObjects.mEffectRipple != null)
            {
                GraphicsDevice.SetRenderTarget(mResolveTex);
            }
            // Clears whichever target is current: mResolveTex when the ripple effect exists,
            // otherwise the back buffer.
            GraphicsDevice.Clear(Color.Black);

            DrawAdditive(timeStep);
            DrawNonAdditive(timeStep);
            // Everything drawn after ApplyPostProcess goes straight onto the back buffer, so the
            // menu and the hint overlay are drawn without the ripple.
            ApplyPostProcess(timeStep);
            DrawDebug(timeStep);
            DrawMenus(timeStep);
            DrawButtons();

            base.Draw(gameTime);
        }

        private void DrawDebug(float timeStep)
        {
            mSpriteBatch.Begin();

            mSpriteBatch.End();
        }

        private void DrawMenus(float timeStep)
        {
            mMenu.Draw();
        }

        private void DrawAdditive(float timeStep)
        {
            mSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            mSpriteBatch.End();
        }

        /// <summary>
        /// Draws the current scene's picture stretched into a rectangle that grows with
        /// mPictureTimer, which gives a slow zoom that restarts at each picture change.
        /// </summary>
        private void DrawNonAdditive(float timeStep)
        {
            mSpriteBatch.Begin();

            // In the default rectangle the top-left corner moves up and left by mZoomSpeed *
            // mPictureTimer while the size grows by the same amount, so the bottom-right corner
            // stays at (1280, 768). At speed 12 after 5 seconds the growth is 60 pixels and the
            // rectangle is (-60, -60, 1340, 828). The int casts truncate, so 12 * 0.1 adds just 1
            // pixel.
            Rectangle lRect = new Rectangle((int)(-mZoomSpeed * mPictureTimer), (int)(-mZoomSpeed * mPictureTimer), mWindowWidth + (int)(mZoomSpeed * mPictureTimer), mWindowHeight + (int)(mZoomSpeed * mPictureTimer));
            if (mZoomTopLeft)
            {
                // The top-left variant keeps the origin at (0, 0) and puts the same growth to the
                // right and down. At speed 12 after 5 seconds it is (0, 0, 1340, 828), and the
                // window crops the overflow.
                lRect = new Rectangle(0, 0, mWindowWidth + (int)(mZoomSpeed * mPictureTimer), mWindowHeight + (int)(mZoomSpeed * mPictureTimer));
            }
            // Only the scene in mCurrentSoundScape draws a picture, picked by mPictureIndex. With
            // EffectTypeNone nothing is drawn and the black clear shows through.
            if (mCurrentSoundScape == EffectType.EffectTypeSeaside)
            {
                if (mPictureIndex == 0)
                {
                    mSpriteBatch.Draw(mRenderObjects.mBeach1, lRect, Color.White);
                }
                if (mPictureIndex == 1)
                {
                    mSpriteBatch.Draw(mRenderObjects.mBeach2, lRect, Color.White);
                }
                if (mPictureIndex == 2)
                {
                    mSpriteBatch.Draw(mRenderObjects.mBeach3, lRect, Color.White);
                }
                if (mPictureIndex == 3)
                {
                    mSpriteBatch.Draw(mRenderObjects.mBeach4, lRect, Color.White);
                }
                if (mPictureIndex == 4)
                {
                    mSpriteBatch.Draw(mRenderObjects.mBeach5, lRect, Color.White);
                }
                if (mPictureIndex == 5)
                {
                    mSpriteBatch.Draw(mRenderObjects.mBeach6, lRect, Color.White);
                }
            }
            if (mCurrentSoundScape == EffectType.EffectTypeCountryside)
            {
                if (mPictureIndex == 0)
                {
                    mSpriteBatch.Draw(mRenderObjects.mCountryside1, lRect, Color.White);
                }
                if (mPictureIndex == 1)
                {
                    mSpriteBatch.Draw(mRenderObjects.mCountryside2, lRect, Color.White);
                }
                if (mPictureIndex == 2)
                {
                    mSpriteBatch.Draw(mRenderObjects.mCountryside3, lRect, Color.White);
                }
                if (mPictureIndex == 3)
                {
                    mSpriteBatch.Draw(mRenderObjects.mCountryside4, lRect, Color.White);
                }
                if (mPictureIndex == 4)
                {
                    mSpriteBatch.Draw(mRenderObjects.mCountryside5, lRect, Color.White);
                }
                if (mPictureIndex == 5)
                {
                    mSpriteBatch.Draw(mRenderObjects.mCountryside6, lRect, Color.White);
                }
            }
            if (mCurrentSoundScape == EffectType.EffectTypeRain)
            {
                if (mPictureIndex == 0)
                {
                    mSpriteBatch.Draw(mRenderObjects.mStorm1, lRect, Color.White);
                }
                if (mPictureIndex == 1)
                {
                    mSpriteBatch.Draw(mRenderObjects.mStorm2, lRect, Color.White);
                }
                if (mPictureIndex == 2)
                {
                    mSpriteBatch.Draw(mRenderObjects.mStorm3, lRect, Color.White);
                }
                if (mPictureIndex == 3)
                {
                    mSpriteBatch.Draw(mRenderObjects.mStorm4, lRect, Color.White);
                }
                if (mPictureIndex == 4)
                {
                    mSpriteBatch.Draw(mRenderObjects.mStorm5, lRect, Color.White);
                }
                if (mPictureIndex == 5)
                {
                    mSpriteBatch.Draw(mRenderObjects.mStorm6, lRect, Color.White);
                }
            }
            if (mCurrentSoundScape == EffectType.EffectTypeJungle)
            {
                if (mPictureIndex == 0)
                {
                    mSpriteBatch.Draw(mRenderObjects.mRainforest1, lRect, Color.White);
                }
                if (mPictureIndex == 1)
                {
                    mSpriteBatch.Draw(mRenderObjects.mRainforest2, lRect, Color.White);
                }
                if (mPictureIndex == 2)
                {
                    mSpriteBatch.Draw(mRenderObjects.mRainforest3, lRect, Color.White);
                }
                if (mPictureIndex == 3)
                {
                    mSpriteBatch.Draw(mRenderObjects.mRainforest4, lRect, Color.White);
                }
                if (mPictureIndex == 4)
                {
                    mSpriteBatch.Draw(mRenderObjects.mRainforest5, lRect, Color.White);
                }
                if (mPictureIndex == 5)
                {
                    mSpriteBatch.Draw(mRenderObjects.mRainforest6, lRect, Color.White);
                }
            }

            mSpriteBatch.End();
        }

        /// <summary>
        /// mButtonInfoActive is the state the overlay is heading for (shown or hidden), and
        /// mButtonInfoTimer is how far it has got, kept between 0 and mButtonInfoFadeTime seconds
        /// by Update.
        /// </summary>
        bool mButtonInfoActive;
        float mButtonInfoTimer;
        float mButtonInfoFadeTime = 1.0f;
        /// <summary>
        /// Draws the fading hint overlay: a dark full-screen layer, the four scene buttons and
        /// their labels, the Back and Start hints, and a bottom band with the credit for the
        /// current picture. Every alpha comes from mButtonInfoTimer / mButtonInfoFadeTime.
        /// </summary>
        private void DrawButtons()
        {
            // Straight alpha, since the buttons and text fade by lowering Color.A alone.
            mSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);

            // Pixel distance from the screen centre to each face button.
            int lButtonOffset = 100;
            if (mLoadContentComplete)
            {
                //Overlays
                Rectangle lButtonOverlayRect = new Rectangle(0, 0, mWindowWidth, mWindowHeight);
                Color lButtonOverlayColor = Color.Black;
                // The overlay's darkness runs from 0 to 100 out of 255 alpha, so halfway through
                // the fade it is 50.
                lButtonOverlayColor.A = (byte)(100 * (mButtonInfoTimer / mButtonInfoFadeTime));
                mSpriteBatch.Draw(mMenu.mOverlayTexture, lButtonOverlayRect, lButtonOverlayColor);

                //Buttons
                Vector2 lButtonLocation = new Vector2(-mRenderObjects.mXboxButtonA.Width / 2, -mRenderObjects.mXboxButtonA.Height / 2);
                Color lButtonCol = Color.White;
                // 255 times the fade factor, truncated by the byte cast, so a factor of 0.5 gives
                // 127.
                lButtonCol.A = (byte)(255 * (mButtonInfoTimer / mButtonInfoFadeTime));

                Color lTextCol = Color.Red;
                // The red highlight uses the button alpha, so it fades in and out with the rest.
                lTextCol.A = lButtonCol.A;

                // The normal hints show unless a trial has timed out.
                if (!(mTimedout && Guide.IsTrialMode))
                {
                    mSpriteBatch.Draw(mRenderObjects.mXboxButtonX, lButtonLocation + new Vector2(-lButtonOffset, 0) + new Vector2(mWindowWidth / 2, mWindowHeight / 2), lButtonCol);
                    mSpriteBatch.Draw(mRenderObjects.mXboxButtonY, lButtonLocation + new Vector2(0, -lButtonOffset) + new Vector2(mWindowWidth / 2, mWindowHeight / 2), lButtonCol);
                    mSpriteBatch.Draw(mRenderObjects.mXboxButtonA, lButtonLocation + new Vector2(0, lButtonOffset) + new Vector2(mWindowWidth / 2, mWindowHeight / 2), lButtonCol);
                    mSpriteBatch.Draw(mRenderObjects.mXboxButtonB, lButtonLocation + new Vector2(lButtonOffset, 0) + new Vector2(mWindowWidth / 2, mWindowHeight / 2), lButtonCol);

                    // The label of the scene chosen last is drawn red and the other three white.
                    // Each label is centred by DrawStringWithShadow at a fixed offset next to its
                    // button.
                    if (mNextSoundScape == EffectType.EffectTypeCountryside)
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, lButtonLocation + new Vector2(-260, +45) + new Vector2(mWindowWidth / 2.0f, mWindowHeight / 2.0f), "Countryside", lTextCol, 1.0f);
                    }
                    else
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, lButtonLocation + new Vector2(-260, +45) + new Vector2(mWindowWidth / 2.0f, mWindowHeight / 2.0f), "Countryside", lButtonCol, 1.0f);
                    }

                    if (mNextSoundScape == EffectType.EffectTypeJungle)
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, lButtonLocation + new Vector2(25, -lButtonOffset - 30) + new Vector2(mWindowWidth / 2.0f, mWindowHeight / 2.0f), "Rain Forest", lTextCol, 1.0f);
                    }
                    else
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, lButtonLocation + new Vector2(25, -lButtonOffset - 30) + new Vector2(mWindowWidth / 2.0f, mWindowHeight / 2.0f), "Rain Forest", lButtonCol, 1.0f);
                    }

                    if (mNextSoundScape == EffectType.EffectTypeRain)
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, lButtonLocation + new Vector2(350, +45) + new Vector2(mWindowWidth / 2.0f, mWindowHeight / 2.0f), "Stormy Night", lTextCol, 1.0f);
                    }
                    else
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, lButtonLocation + new Vector2(350, +45) + new Vector2(mWindowWidth / 2.0f, mWindowHeight / 2.0f), "Stormy Night", lButtonCol, 1.0f);
                    }

                    if (mNextSoundScape == EffectType.EffectTypeSeaside)
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, lButtonLocation + new Vector2(40, +lButtonOffset + 120) + new Vector2(mWindowWidth / 2.0f, mWindowHeight / 2.0f), "Sea Shore", lTextCol, 1.0f);
                    }
                    else
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, lButtonLocation + new Vector2(40, +lButtonOffset + 120) + new Vector2(mWindowWidth / 2.0f, mWindowHeight / 2.0f), "Sea Shore", lButtonCol, 1.0f);
                    }
                }
                else
                {
                    // Runs every frame once a timed-out trial has loaded content. Clearing the
                    // settings and setting both scenes to EffectTypeNone leaves no picture, credit
                    // or highlighted label, and the scene inputs in Update are already blocked.
                    mAutoplayManager.mAutoplaySettings.Clear();
                    mCurrentSoundScape = EffectType.EffectTypeNone;
                    mNextSoundScape = EffectType.EffectTypeNone;
                    DrawStringWithShadow(mRenderObjects.mFont, new Vector2(mWindowWidth / 2, mWindowHeight / 2), "Thankyou for trying Chillax! HD", lButtonCol, 1.0f);
                }

                // The full version shows only the Back hint. A trial shows Back, labelled Hide
                // Menu or after the timeout Quit, plus a Start hint for Purchase. These icons are
                // drawn at 0.7 scale at fixed pixel positions, not ones taken from the window
                // size.
                if (!Guide.IsTrialMode)
                {
                    DrawStringWithShadow(mRenderObjects.mFont, new Vector2(690, 100), "Hide Menu", lButtonCol, 0.7f);
                    mSpriteBatch.Draw(mRenderObjects.mXboxButtonBack, new Vector2(550, 60), null, lButtonCol, 0.0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0.0f);
                }
                else
                {
                    if (!mTimedout)
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, new Vector2(540, 100), "Hide Menu", lButtonCol, 0.7f);
                    }
                    else
                    {
                        DrawStringWithShadow(mRenderObjects.mFont, new Vector2(500, 100), "Quit", lButtonCol, 0.7f);
                    }

                    mSpriteBatch.Draw(mRenderObjects.mXboxButtonBack, new Vector2(390, 60), null, lButtonCol, 0.0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0.0f);

                    DrawStringWithShadow(mRenderObjects.mFont, new Vector2(830, 100), "Purchase", lButtonCol, 0.7f);
                    mSpriteBatch.Draw(mRenderObjects.mXboxButtonStart, new Vector2(690, 60), null, lButtonCol, 0.0f, Vector2.Zero, 0.7f, SpriteEffects.None, 0.0f);
                }

                //Bottom border
                Rectangle lMusicOverlayRect = new Rectangle(0, 650, mWindowWidth, 100);
                Color lMusicOverlayColor = Color.Black;
                lMusicOverlayColor.A = (byte)(160 * (mButtonInfoTimer / mButtonInfoFadeTime));
                mSpriteBatch.Draw(mMenu.mOverlayTexture, lMusicOverlayRect, lMusicOverlayColor);

                // Credits are centred at x 640, y 700, inside that band.
                Vector2 lMusicLocation = new Vector2(mWindowWidth / 2, 700);

                // Picks the credit for the picture being shown. EffectTypeNone and any index
                // outside 0 to 5 draw no credit, and the credit fades along with the buttons.
                switch (mCurrentSoundScape)
                {
                    case EffectType.EffectTypeSeaside:
                        {
                            switch (mPictureIndex)
                            {
                                case 0:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'Antalya' - Mark R. Fenwood", lButtonCol, 1.0f);
                                    break;
                                case 1:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'Apella Beach at Karpathos' - Lunaro", lButtonCol, 1.0f);
                                    break;
                                case 2:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'Gromitz II' - Mark R. Fenwood", lButtonCol, 1.0f);
                                    break;
                                case 3:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Pavel Dromov", lButtonCol, 1.0f);
                                    break;
                                case 4:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'Jericho Beach' - Mark R. Fenwood", lButtonCol, 1.0f);
                                    break;
                                case 5:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'North Sea Gate' - Mark R. Fenwood", lButtonCol, 1.0f);
                                    break;
                            }
                        }
                        break;

                    case EffectType.EffectTypeCountryside:
                        {
                            switch (mPictureIndex)
                            {
                                case 0:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Pavel Dromov", lButtonCol, 1.0f);
                                    break;
                                case 1:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Pavel Dromov", lButtonCol, 1.0f);
                                    break;
                                case 2:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'Knee High' - Oliver K", lButtonCol, 1.0f);
                                    break;
                                case 3:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'Furrows' - Oliver K", lButtonCol, 1.0f);
                                    break;
                                case 4:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'Vista' - Oliver K", lButtonCol, 1.0f);
                                    break;
                                case 5:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "'Ledge' - Oliver K", lButtonCol, 1.0f);
                                    break;
                            }
                        }
                        break;

                    case EffectType.EffectTypeRain:
                        {
                            switch (mPictureIndex)
                            {
                                case 0:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Ben Carter", lButtonCol, 1.0f);
                                    break;
                                case 1:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Glowing Frame", lButtonCol, 1.0f);
                                    break;
                                case 2:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Bella Lens", lButtonCol, 1.0f);
                                    break;
                                case 3:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Ray Tomas Fen", lButtonCol, 1.0f);
                                    break;
                                case 4:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Quietude", lButtonCol, 1.0f);
                                    break;
                                case 5:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Marek Zawadny", lButtonCol, 1.0f);
                                    break;
                            }
                        }
                        break;

                    case EffectType.EffectTypeJungle:
                        {
                            switch (mPictureIndex)
                            {
                                case 0:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by GrinningOtter", lButtonCol, 1.0f);
                                    break;
                                case 1:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Ribbons", lButtonCol, 1.0f);
                                    break;
                                case 2:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Veltari", lButtonCol, 1.0f);
                                    break;
                                case 3:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Gary77777", lButtonCol, 1.0f);
                                    break;
                                case 4:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Rilo0915", lButtonCol, 1.0f);
                                    break;
                                case 5:
                                    DrawStringWithShadow(mRenderObjects.mFont, lMusicLocation, "image by Quennel", lButtonCol, 1.0f);
                                    break;
                            }
                        }
                        break;
                }
            }

            mSpriteBatch.End();
        }

        /// <summary>
        /// mRippleNormalTarget holds the texture passed to the effect's xNormalTexture parameter.
        /// mResolveTex receives the slideshow each frame while the ripple effect exists.
        /// </summary>
        RenderTarget2D mRippleNormalTarget;

        RenderTarget2D mResolveTex;
        Texture2D mRippleNormalTex;
        /// <summary>
        /// Replaces the back buffer's contents with mResolveTex drawn through the ripple effect. It
        /// needs Draw to have set mResolveTex as the target before the picture was drawn.
        /// </summary>
        private void ApplyPostProcess(float timeStep)
        {
            if (mRenderObjects.mEffectRipple == null)
            {
                return;
            }

            // The finished frame is already in mResolveTex, which Draw set before drawing it.
            GraphicsDevice.SetRenderTarget(mRippleNormalTarget);

            // Cleared every frame to the single colour (0.5, 0.5, 1.0) and never drawn into, so
            // the shader reads that one value from xNormalTexture at every texel.
            GraphicsDevice.Clear(new Color(0.5f, 0.5f, 1.0f));

            GraphicsDevice.SetRenderTarget(null);
            // The target is a texture once it has been unset from the device. The back buffer is
            // then cleared to black before the captured frame is redrawn.
            mRippleNormalTex = mRippleNormalTarget;
            GraphicsDevice.Clear(Color.Black);

            mRenderObjects.mEffectRipple.Parameters["xNormalTexture"].SetValue(mRippleNormalTex);

            // The effect passed to Begin replaces SpriteBatch's own pixel shader for the deferred
            // draw, which SpriteBatch.End flushes.
            mSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, mRenderObjects.mEffectRipple);

            // Drawn at the origin without scaling, so each texel lands on the matching back-buffer
            // pixel given the equal sizes set in LoadContent.
            mSpriteBatch.Draw(mResolveTex, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            mSpriteBatch.End();
        }

        /// <summary>
        /// The origin is half the measured string size, scaled with the text, so lPos is the centre
        /// of the text. The shadow is drawn first, 2 * lrScale pixels down and right (1.4 at scale
        /// 0.7), in black at half the text's alpha (255 gives 127), so the text lands on top of it.
        /// The 0.5 depth has no effect under the Deferred sort that DrawButtons begins with.
        /// </summary>
        public void DrawStringWithShadow(SpriteFont lFont, Vector2 lPos, String lString, Color lCol, float lrScale)
        {
            Vector2 lStringMiddle = lFont.MeasureString(lString) / 2.0f;

            mSpriteBatch.DrawString(lFont, lString, lPos + new Vector2(lrScale * 2.0f), new Color((byte)0, (byte)0, (byte)0, (byte)(lCol.A / 2)), 0.0f, lStringMiddle, lrScale, SpriteEffects.None, 0.5f); // Shadow
            mSpriteBatch.DrawString(lFont, lString, lPos, lCol, 0.0f, lStringMiddle, lrScale, SpriteEffects.None, 0.5f); // Actual Text
        }

        /// <summary>
        /// Returns the angle in radians from the positive X axis, between -π and π: (0, 1) gives
        /// π/2 and (-1, 0) gives π. Because screen Y points down, positive angles turn clockwise on
        /// screen, and a zero vector gives 0.
        /// </summary>
        public float VectorToAngle(Vector2 vector)
        {
            return (float)System.Math.Atan2(vector.Y, vector.X);
        }

        public delegate void SetFloatValue(float value);
        public delegate void SetIntegerValue(int value);

        public delegate void VoidCallback();

        public void ShakeCamera(float time)
        {
            mCameraShakeTimer = time;
            mTotalCameraShakeTime = time;
        }

        private void UpdateCameraShake(float timestep)
        {
            if (mCameraShakeTimer > 0.0f)
            {
                mCameraShakeTimer -= timestep;

                mCameraShake.X = mRand.Next(-5, 5);
                mCameraShake.Y = mRand.Next(-5, 5);

                mCameraShake *= (mCameraShakeTimer / mTotalCameraShakeTime);
            }
        }
        Vector2 mCameraPosition;
        Vector2 mCameraShake;
        float mCameraShakeTimer;
        float mTotalCameraShakeTime;
        public Random mRand;
        /// <summary>
        /// Pixels of growth per second for the picture rectangle. It starts at 10, and each
        /// ChangePicture sets it to a value from 10 to 14.
        /// </summary>
        float mZoomSpeed = 10;
    }
}
