/*
 * Base for menu entries that cycle through options with the d-pad of the parent menu's active pad.
 * Subclasses set mNumOptions and override onItemChange to react to the new mCurrentOptionIndex.
 * Afterwards base.Update still runs the font scaling and the A-button handling.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

namespace BasicXNAProject
{
    class MenuHorizontalSelectItem : MenuItem
    {
        /// <summary>
        /// Subclasses decide what value they pass to this callback inside onItemChange.
        /// </summary>
        protected Game1.SetIntegerValue mIntegerValueCallback;
        protected int mNumOptions;
        public int mCurrentOptionIndex;
        /// <summary>
        /// Seconds since the option last changed; it resets to 0 on each change.
        /// </summary>
        protected float mTimeSinceHorzontalStateChange;
        public bool mWrapValues;

        public MenuHorizontalSelectItem(Menu parentMenu, Game1 game, string title, Boolean selected, Game1.SetIntegerValue callback) : base(parentMenu, game, title, selected)
        {
            mCurrentOptionIndex = 0;
            mTimeSinceHorzontalStateChange = 0;
            mIntegerValueCallback = callback;
        }

        public virtual void onItemChange()
        {

        }

        public override void Update(float timeStep, bool selected)
        {
            int prevItemIndex = mCurrentOptionIndex;

            // Checks mSelected, which still holds the last update's state, because base.Update
            // only stores the new selection after this block.
            if (mSelected)
            {
                if (mGame.mInputController.wasButtonPressed(XNACommon.XNAInputController.XNAInputData.InputDataButtons.DPAD_LEFT, (int)mParentMenu.mActivePadIndex)) { mCurrentOptionIndex--; }
                else if (mGame.mInputController.wasButtonPressed(XNACommon.XNAInputController.XNAInputData.InputDataButtons.DPAD_RIGHT, (int)mParentMenu.mActivePadIndex)) { mCurrentOptionIndex++; }

                // With 3 options, pressing right at index 2 gives 3, which becomes 0 when wrapping
                // or stays at 2 when not. In the second case the index is unchanged, so
                // onItemChange is not called.
                if (mCurrentOptionIndex >= mNumOptions)
                {
                    if (mWrapValues)
                    {
                        mCurrentOptionIndex = 0;
                    }
                    else
                    {
                        mCurrentOptionIndex = mNumOptions - 1;
                    }
                }
                if (mCurrentOptionIndex < 0)
                {
                    if (mWrapValues)
                    {
                        mCurrentOptionIndex = mNumOptions - 1;
                    }
                    else
                    {
                        mCurrentOptionIndex = 0;
                    }
                }
                // onItemChange runs only when the index really changed, not on a press that was
                // clamped away.
                if (mCurrentOptionIndex != prevItemIndex)
                {
                    mTimeSinceHorzontalStateChange = 0;
                    onItemChange();
                }
                else
                {
                    mTimeSinceHorzontalStateChange += timeStep;
                }
            }
            
            base.Update(timeStep, selected);
        }
    }
}
