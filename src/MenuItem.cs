/*
 * Base menu entry that animates its text scale between 1.0 and mMaxFontScale as it gains or loses
 * selection, and calls onItemPressed when the A button of the parent menu's active pad is pressed
 * while it is selected. Draw renders the title red when selected and white otherwise, with alpha
 * set by the caller.
 */
using System;
using XNACommon;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BasicXNAProject
{
    class MenuItem
    {
        private float mMaxFontScale = 1.7f;
        private float mFontScaleTime = 0.2f;

        public string mTitle;
        protected Boolean mSelected;
        protected Game1 mGame;
        protected float mFontScale;
        public Vector2 mPosition;
        protected Menu mParentMenu;
        private float mTimeSinceStateChange;
        private int mUpdatesSinceStateChange;

        public MenuItem(Menu parentMenu, Game1 game, string title, Boolean topItem)
        {
            mParentMenu = parentMenu;
            mGame = game;
            mTitle = title;
            mFontScale = 1.0f;
            // The starting selection is applied with a full elapsed time, so the first update
            // shows the final scale instead of animating to it.
            resetScaleTime(topItem);
        }

        public void resetScaleTime(bool currentlySelected)
        {
            mUpdatesSinceStateChange = 0;
            // Starting at the full duration makes the next update's fraction 1, so the scale jumps
            // straight to its end value.
            mTimeSinceStateChange = mFontScaleTime;
            mSelected = currentlySelected;
        }

        public void setPosition(Vector2 position)
        {
            mPosition = position;
        }

        public virtual void Update(float timeStep, bool selected)
        {

            if (selected != mSelected)
            {
                // On the frame the selection changes, only the timers reset; the scale keeps its
                // old value until the next update.
                mTimeSinceStateChange = 0;
                mUpdatesSinceStateChange = 0;
            }
            else
            {
                mTimeSinceStateChange += timeStep;
                float fontScaleFraction = mTimeSinceStateChange / mFontScaleTime;
                if (fontScaleFraction > 1.0f)
                {
                    fontScaleFraction = 1.0f;
                }

                if (mSelected)
                {
                    // Example: 0.1 s after being selected, the fraction is 0.1 / 0.2 = 0.5, so the
                    // scale is 1 + 0.7 * 0.5 = 1.35.
                    mFontScale = 1.0f + (mMaxFontScale - 1.0f) * fontScaleFraction;
                }
                else
                {
                    mFontScale = mMaxFontScale - (mMaxFontScale - 1.0f) * fontScaleFraction;
                }
            }

            mSelected = selected;
            // Presses are ignored on the frame the item becomes selected, because the counter was
            // reset to 0 above.
            if (mSelected && mUpdatesSinceStateChange > 0)
            {
                if (mGame.mInputController.wasButtonPressed(XNAInputController.XNAInputData.InputDataButtons.BUTTON_A, (int)mParentMenu.mActivePadIndex))
                {
                    onItemPressed();
                }
            }

            mUpdatesSinceStateChange += 1;
        }

        public virtual void onItemPressed()
        {

        }

        public virtual void Draw(float alphaFraction)
        {
            Color tmpColor = Color.Red;
            if (!mSelected)
            {
                tmpColor = Color.White;
            }
            // alphaFraction is expected in 0 to 1, and it maps to a byte alpha of 0 to 255.
            tmpColor.A = (byte)(255.0f * alphaFraction);
            if (mSelected)
            {
                mGame.DrawStringWithShadow(mGame.mRenderObjects.mFont, mPosition, mTitle, tmpColor, mFontScale);
            }
            else
            {
                mGame.DrawStringWithShadow(mGame.mRenderObjects.mFont, mPosition, mTitle, tmpColor, mFontScale);
            }
        }
    }
}
