using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using XNACommon;

namespace BasicXNAProject
{
    /// <summary>
    /// Used for a game menu, this class handles the item selection for the menu
    /// </summary>
    public class Menu
    {
        //reference to our parent game class
        private Game1 mGame;

        //whether the menu is enabled
        public bool mEnabled;

        //the title of the menu
        private String mMenuTitle;

        //where we render the title
        private Vector2 mTitlePosition;

        //all the items in the menu
        private List<MenuItem> maMenuItems;

        //the currently selected item
        private int mSelectedItemIndex;

        //space between menu items
        public int mItemSpacing;

        //whether the menu selects left and right
        private bool mHorizontalSelect;

        //if we should draw the overlay bars
        public bool mDrawOverlayBars = true;

        //if we should force the overlay bars to be on (even if the menu isn't active)
        public bool mForceOverlayBars;

        //1x1 pixel we use for drawing the overlay bars
        public Texture2D mOverlayTexture;

        //if we're fading to black, the timer and duration of the fade
        public bool mFadingToBlack;
        /// <summary>
        /// mFadingFromBlack takes priority in Update, so the fade back in runs its course before a
        /// new fade to black can advance the timer.
        /// </summary>
        public bool mFadingFromBlack;
        public float mFadeToBlackTimer;
        public float mFadeToBlackDuration;

        //the callback to invoke once we've faded to black (optional)
        public Game1.VoidCallback mCallbackOnceFaded;

        //counter for how long this menu has been active
        public float mTimeActive;

        //counter for how long this menu has been inactive
        public float mTimeInactive;

        //the pad that's controlling this menu
        public PlayerIndex mActivePadIndex;

        //Y offset for where our menu starts (if we need to draw it lower than center screen)
        public int mYOffset;

        //if we should show game tips
        public bool mGameTipActive = true;

        //the x coordinate for the scrolling overlay tip
        public int mCurrentTipXCoord;

        //callback for when we press back on the menu
        public Game1.VoidCallback mBackPressedCallback;

        /// <summary>
        /// Creates a new menu
        /// </summary>
        public Menu( Game1 game, String title, bool horizontalSelect )
        {
            mGame = game;
            mHorizontalSelect = horizontalSelect;

            mSelectedItemIndex = 0;
            if ( !horizontalSelect )
            {
                mItemSpacing = 70;
            }
            else
            {
                mItemSpacing = 50;
            }

            mMenuTitle = title;

            // Starting at 10 puts the menu past the 3 second draw cutoff, so a menu that was never
            // enabled draws nothing but forced bars and fades.
            mTimeInactive = 10;
            maMenuItems = new List<MenuItem>();
        }

        /// <summary>
        /// Loads any necessary images
        /// </summary>
        public void LoadContent()
        {
            // A single white pixel that SpriteBatch stretches to any rectangle and tints, so one
            // texture serves for the bars and the full-screen fade.
            mOverlayTexture = new Texture2D( mGame.GraphicsDevice, 1, 1, false, SurfaceFormat.Color );
            mOverlayTexture.SetData( new Color[] { Color.White } );

            // Starts the tip just past the right edge, so it scrolls in from off-screen.
            mCurrentTipXCoord = mGame.mGraphics.PreferredBackBufferWidth + 50;
        }

        /// <summary>
        /// Enables or disables the menu
        /// </summary>
        public void enable( bool enable )
        {
            if ( mEnabled != enable )
            {
                if ( enable )
                {
                    // Selection returns to the first item each time the menu opens, and only the
                    // first item gets the selected scale reset.
                    mSelectedItemIndex = 0;
                    int i = 0;

                    // Zero here keeps the B-to-close check below from firing on the same frame the
                    // menu opens.
                    mTimeActive = 0;

                    foreach ( MenuItem item in maMenuItems )
                    {
                        item.resetScaleTime( i == mSelectedItemIndex );
                        ++i;
                    }
                }
            }

            mEnabled = enable;
        }

        /// <summary>
        /// Adds a simple item to the menu. Selecting does nothing.
        /// </summary>
        /// <param name="itemTitle">the title of the item</param>
        public void addSimpleMenuItem( String itemTitle )
        {
            // Only the first item added starts out selected, matching mSelectedItemIndex of 0.
            MenuItem item = new MenuItem( this, mGame, itemTitle, maMenuItems.Count() == 0 );
            maMenuItems.Add( item );
            updateItemPositions();
        }

        /// <summary>
        /// Adds a menu item that toggles between on and off. Selecting will toggle automatically.
        /// </summary>
        /// <param name="itemTitle">the title of the item</param>
        public void addOnOffMenuItem( String itemTitle )
        {
            MenuItem item = new MenuOnOffSelectItem( this, mGame, itemTitle, maMenuItems.Count() == 0, null );
            maMenuItems.Add( item );
            updateItemPositions();
        }

        /// <summary>
        /// Fades to black and calls a callback method
        /// </summary>
        /// <param name="duration">how long the fade should take</param>
        /// <param name="callbackOnceFaded">the callback to make</param>
        public void FadeToBlack( float duration, Game1.VoidCallback callbackOnceFaded )
        {
            // The timer is not reset here, so a fade started during a fade back in resumes from
            // the current darkness once that fade ends.
            mFadingToBlack = true;
            mFadeToBlackDuration = duration;
            mCallbackOnceFaded = callbackOnceFaded;
        }

        /// <summary>
        /// Update the menu
        /// </summary>
        public void Update( float timeStep )
        {
            if ( mFadingFromBlack )
            {
                mFadeToBlackTimer -= timeStep;
                // Clamped at 0 so the alpha in Draw never goes negative.
                if ( mFadeToBlackTimer < 0 )
                {
                    mFadeToBlackTimer = 0;
                    mFadingFromBlack = false;
                }
            }
            else if ( mFadingToBlack )
            {
                mFadeToBlackTimer += timeStep;
                // Clamping to the duration holds the screen at full black for the frame the
                // callback runs, and the same timer then counts back down.
                if ( mFadeToBlackTimer > mFadeToBlackDuration )
                {
                    mFadeToBlackTimer = mFadeToBlackDuration;
                    mFadingToBlack = false;
                    mFadingFromBlack = true;

                    if ( mCallbackOnceFaded != null )
                    {
                        // Cleared after the call so it runs once per fade even though the flags
                        // flip to fading back in.
                        mCallbackOnceFaded();
                        mCallbackOnceFaded = null;
                    }
                }
            }

            if ( !mEnabled )
            {
                //count how long the menu has been inactive
                if ( mTimeInactive < 10 )
                {
                    mTimeInactive += timeStep;
                }
                return;
            }

            //handle item selection
            if ( mHorizontalSelect )
            {
                if ( mGame.mInputController.wasButtonPressed( XNAInputController.XNAInputData.InputDataButtons.DPAD_RIGHT, (int)mActivePadIndex ) )
                {
                    ++mSelectedItemIndex;
                }
                else if ( mGame.mInputController.wasButtonPressed( XNAInputController.XNAInputData.InputDataButtons.DPAD_LEFT, (int)mActivePadIndex ) )
                {
                    --mSelectedItemIndex;
                }
            }
            else
            {
                if ( mGame.mInputController.wasButtonPressed( XNAInputController.XNAInputData.InputDataButtons.DPAD_DOWN, (int)mActivePadIndex ) )
                {
                    ++mSelectedItemIndex;
                }
                else if ( mGame.mInputController.wasButtonPressed( XNAInputController.XNAInputData.InputDataButtons.DPAD_UP, (int)mActivePadIndex ) )
                {
                    --mSelectedItemIndex;
                }
            }

            // B and Back both call the back callback, and B can also close the menu below on the
            // same frame.
            if ( mGame.mInputController.wasButtonPressed( XNAInputController.XNAInputData.InputDataButtons.BUTTON_B, (int)mActivePadIndex ) && mBackPressedCallback != null )
            {
                mBackPressedCallback();
            }

            if ( mGame.mInputController.wasButtonPressed( XNAInputController.XNAInputData.InputDataButtons.BUTTON_BACK, (int)mActivePadIndex ) && mBackPressedCallback != null )
            {
                mBackPressedCallback();
            }

            //update the tip coordinates
            if ( mGameTipActive )
            {
                // Scrolls left at 150 pixels per second; at 60 frames a step is 2.5 pixels, which
                // the cast cuts to 2.
                mCurrentTipXCoord -= (int)( 150.0f * timeStep );
            }
            else
            {
                mCurrentTipXCoord = mGame.mGraphics.PreferredBackBufferWidth + 50;
            }

            // Skipped on the first frame after enabling, since mTimeActive is 0 until the end of
            // this Update.
            if ( mTimeActive > 0 )
            {
                //check for disabling the menu
                if ( mGame.mInputController.wasButtonPressed( XNAInputController.XNAInputData.InputDataButtons.BUTTON_B, (int)mActivePadIndex ) )
                {
                    enable( false );
                    return;
                }

                mGame.mInputController.wasButtonPressed( XNAInputController.XNAInputData.InputDataButtons.BUTTON_START, (int)mActivePadIndex );
            }

            //check for select wrapping
            if ( mSelectedItemIndex >= maMenuItems.Count() )
            {
                if ( mHorizontalSelect )
                {
                    mSelectedItemIndex = maMenuItems.Count() - 1;
                }
                else
                {
                    mSelectedItemIndex = 0;
                }
            }
            // With no items, the lower branch sets the index to -1 in a vertical menu.
            if ( mSelectedItemIndex < 0 )
            {
                if ( mHorizontalSelect )
                {
                    mSelectedItemIndex = 0;
                }
                else
                {
                    mSelectedItemIndex = maMenuItems.Count() - 1;
                }
            }

            int j = 0;
            foreach ( MenuItem item in maMenuItems )
            {
                //if this item is selected
                item.Update( timeStep, j == mSelectedItemIndex );
                ++j;
            }

            if ( mHorizontalSelect )
            {
                float offsetAmount = 0.0f;

                //move the selected item towards the horizontal center
                if ( maMenuItems[mSelectedItemIndex].mPosition.X < mGame.mGraphics.PreferredBackBufferWidth / 2 )
                {
                    // Moves the whole row 1500 pixels per second so the selected item slides to
                    // screen center, clamped to avoid passing it. With a 1280 wide buffer the
                    // center is 640, and an item at 600 moves 25 pixels per 60 Hz frame, then the
                    // last 15.
                    offsetAmount = 1500.0f * timeStep;
                    if ( maMenuItems[mSelectedItemIndex].mPosition.X + offsetAmount > mGame.mGraphics.PreferredBackBufferWidth / 2 )
                    {
                        offsetAmount = mGame.mGraphics.PreferredBackBufferWidth / 2 - maMenuItems[mSelectedItemIndex].mPosition.X;
                    }
                }
                else if ( maMenuItems[mSelectedItemIndex].mPosition.X > mGame.mGraphics.PreferredBackBufferWidth / 2 )
                {
                    offsetAmount = -1500.0f * timeStep;
                    if ( maMenuItems[mSelectedItemIndex].mPosition.X + offsetAmount < mGame.mGraphics.PreferredBackBufferWidth / 2 )
                    {
                        offsetAmount = mGame.mGraphics.PreferredBackBufferWidth / 2 - maMenuItems[mSelectedItemIndex].mPosition.X;
                    }
                }

                foreach ( MenuItem item in maMenuItems )
                {
                    item.mPosition.X += offsetAmount;
                }
            }

            // Resets inactivity so Draw fades out from fully shown once the menu is disabled.
            mTimeInactive = 0;
            mTimeActive += timeStep;
        }

        /// <summary>
        /// Render the menu
        /// </summary>
        public void Draw()
        {
            // Draws for 3 seconds after disabling, though the fade-out only lasts 0.3 seconds.
            if ( mTimeInactive <= 3.0f )
            {
                // Straight alpha, since the text fades by lowering Color.A alone.
                mGame.mSpriteBatch.Begin( SpriteSortMode.Deferred, BlendState.NonPremultiplied );

                // Fades in over 0.3 seconds. At 0.15 seconds active the fraction is 0.5 and the
                // alpha is 127.
                float activeFraction = mTimeActive / 0.3f;

                if ( mTimeInactive > 0.0f )
                {
                    // While inactive the fraction runs back from 1 to 0 over 0.3 seconds.
                    activeFraction = 1.0f - ( mTimeInactive / 0.3f );
                }

                if ( activeFraction >= 1.0f )
                {
                    activeFraction = 1.0f;
                }

                if ( activeFraction < 0.0f )
                {
                    // Once fully faded out, the tip is moved back off-screen so it scrolls in
                    // again on the next open.
                    mCurrentTipXCoord = mGame.mGraphics.PreferredBackBufferWidth + 50;
                    activeFraction = 0.0f;
                }

                Color c = Color.Red;
                c.A = (byte)( 255.0f * activeFraction );
                mGame.DrawStringWithShadow( mGame.mRenderObjects.mFont, mTitlePosition, mMenuTitle, c, 2.0f );

                foreach ( MenuItem item in maMenuItems )
                {
                    item.Draw( activeFraction );
                }

                if ( mDrawOverlayBars )
                {
                    DrawOverlayBars( activeFraction );
                }

                mGame.mSpriteBatch.End();
            }

            if ( mForceOverlayBars )
            {
                mGame.mSpriteBatch.Begin();
                DrawOverlayBars( 1.0f );
                mGame.mSpriteBatch.End();
            }

            if ( mFadingFromBlack || mFadingToBlack )
            {
                mGame.mSpriteBatch.Begin();

                Color c = Color.Black;
                // Alpha follows the shared timer, going up while fading to black and down while
                // fading back in. A duration of 0 divides by zero here.
                c.A = (byte)( 255.0f * ( mFadeToBlackTimer / mFadeToBlackDuration ) );

                Rectangle r = new Rectangle( 0, 0, mGame.mGraphics.PreferredBackBufferWidth, mGame.mGraphics.PreferredBackBufferHeight );
                mGame.mSpriteBatch.Draw( mOverlayTexture, r, c );

                mGame.mSpriteBatch.End();
            }
        }

        /// <summary>
        /// Draws the overlay bars on the top and bottom of the screen
        /// </summary>
        private void DrawOverlayBars( float activeFraction )
        {
            // The top bar is a sixth of the screen height and the bottom bar a ninth. At 720 high
            // that is 120 and 80 pixels.
            int overlayHeight = mGame.mGraphics.PreferredBackBufferHeight / 6;
            int space = mGame.mGraphics.PreferredBackBufferHeight / 9;

            // The top bar slides down from above the screen as activeFraction goes from 0 to 1.
            Rectangle r = new Rectangle( 0, -overlayHeight + (int)( overlayHeight * activeFraction ), mGame.mGraphics.PreferredBackBufferWidth, overlayHeight );
            mGame.mSpriteBatch.Draw( mOverlayTexture, r, Color.Black );

            if ( mGameTipActive )
            {
                Color c = Color.Black;
                c.A = 127;

                // Half-transparent tip band that slides up from the bottom with its top at height
                // minus overlayHeight. Its height of overlayHeight minus space is 40 at 720 high.
                Rectangle r2 = new Rectangle( 0,overlayHeight - (int)( overlayHeight * activeFraction ) + mGame.mGraphics.PreferredBackBufferHeight - overlayHeight, mGame.mGraphics.PreferredBackBufferWidth , overlayHeight - space );
                mGame.mSpriteBatch.Draw( mOverlayTexture, r2, c );
            }

            // The bottom bar slides up from below the screen and ends flush with the bottom edge.
            Rectangle r3 = new Rectangle( 0, space - (int)( space * activeFraction ) + mGame.mGraphics.PreferredBackBufferHeight - space, mGame.mGraphics.PreferredBackBufferWidth, space );
            mGame.mSpriteBatch.Draw( mOverlayTexture, r3, Color.Black );
        }

        /// <summary>
        /// Updates the item positions for the current vertical spacing
        /// </summary>
        private void updateItemPositions()
        {
            if ( !mHorizontalSelect )
            {
                int x = mGame.mGraphics.PreferredBackBufferWidth / 2;
                // Integer division centers the stack around mid screen. Three items at spacing 70
                // start 70 pixels above center, and the title sits 70 above the first item.
                int y = mYOffset + mGame.mGraphics.PreferredBackBufferHeight / 2 - maMenuItems.Count / 2 * mItemSpacing;

                mTitlePosition = new Vector2( x, y - 70 );

                foreach ( MenuItem item in maMenuItems )
                {
                    item.setPosition( new Vector2( x, y ) );
                    y += mItemSpacing;
                }
            }
            else
            {
                int xStart = mGame.mGraphics.PreferredBackBufferWidth / 2 - ( maMenuItems.Count / 2 ) * mItemSpacing;
                // The horizontal row sits at the top of the bottom sixth of the screen, shifted by
                // mYOffset.
                int yStart = mYOffset + mGame.mGraphics.PreferredBackBufferHeight - mGame.mGraphics.PreferredBackBufferHeight / 6;

                mTitlePosition = new Vector2( xStart, yStart - 70 );

                foreach ( MenuItem item in maMenuItems )
                {
                    // Each item takes half its title length times the spacing on both sides, so
                    // longer titles get more room. The width uses integer division, so a
                    // one-letter title gets none.
                    xStart += item.mTitle.Length / 2 * mItemSpacing;
                    item.setPosition( new Vector2( xStart, yStart ) );
                    xStart += item.mTitle.Length / 2 * mItemSpacing;
                }
            }
        }

        /// <summary>
        /// Creates a callback button in the menu
        /// </summary>
        public void addStartGameCallbackButton( String itemTitle )
        {
            MenuButton button = new MenuButton( this, mGame, itemTitle, maMenuItems.Count == 0, mGame.StartGame );
            // These buttons fade to black before their callback runs and also disable this menu;
            // the quit button below fades but leaves the menu enabled.
            button.mFadeBeforeCallback = true;
            button.mDisableParentMenuOnSelect = true;
            maMenuItems.Add( button );
            updateItemPositions();
        }

        /// <summary>
        /// Creates a callback button in the menu
        /// </summary>
        public void addLoadGameCallbackButton( String itemTitle )
        {
            MenuButton button = new MenuButton( this, mGame, itemTitle, maMenuItems.Count == 0, mGame.LoadGame );
            button.mFadeBeforeCallback = true;
            button.mDisableParentMenuOnSelect = true;
            maMenuItems.Add( button );
            updateItemPositions();
        }

        /// <summary>
        /// Creates a callback button in the menu
        /// </summary>
        public void addQuitGameCallbackButton( String itemTitle )
        {
            MenuButton button = new MenuButton( this, mGame, itemTitle, maMenuItems.Count == 0, mGame.QuitGame );
            button.mFadeBeforeCallback = true;
            maMenuItems.Add( button );
            updateItemPositions();
        }
    }
}
