/*
 * Two-option horizontal select item that shows On for index 0 and Off for index 1. It starts on
 * Off and reports the raw index to its callback.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BasicXNAProject
{
    class MenuOnOffSelectItem : MenuHorizontalSelectItem
    {

        public MenuOnOffSelectItem(Menu parentMenu, Game1 game, string title, Boolean selected, Game1.SetIntegerValue callback) : base(parentMenu, game, title, selected, callback)
        {
            mNumOptions = 2;
            // Index 1 means Off, so the item starts showing Off.
            mCurrentOptionIndex = 1;
        }

        public override void Draw(float alphaFraction)
        {
            Color tmpColor = Color.White;
            if (mSelected)
            {
                tmpColor = Color.Red;
            }
            tmpColor.A = (byte)(255.0f * alphaFraction);

            if (mCurrentOptionIndex == 0)
            {
                mGame.DrawStringWithShadow(mGame.mRenderObjects.mFont, mPosition, mTitle + ": On", tmpColor, mFontScale);
            }
            else
            {
                mGame.DrawStringWithShadow(mGame.mRenderObjects.mFont, mPosition, mTitle + ": Off", tmpColor, mFontScale);
            }
        }

        public override void onItemChange()
        {
            if (mIntegerValueCallback != null)
            {
                // The callback receives 0 for On and 1 for Off, the reverse of a usual boolean
                // value.
                mIntegerValueCallback(mCurrentOptionIndex);
            }
        }
    }
}
