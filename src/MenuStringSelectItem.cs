/*
 * Horizontal select item that cycles through strings added with addString. It draws the current
 * string after the title and reports the chosen index, not the string, to its callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BasicXNAProject
{
    class MenuStringSelectItem : MenuHorizontalSelectItem
    {
        List<string> mStrings;

        public MenuStringSelectItem(Menu parentMenu, Game1 game, string title, Boolean selected, Game1.SetIntegerValue callback) : base(parentMenu, game, title, selected, callback)
        {
            mCurrentOptionIndex = 0;
            mStrings = new List<string>();
        }

        public void addString(string newString)
        {
            mStrings.Add(newString);
            // mNumOptions grows with each added string, so the d-pad range in the base class
            // follows the list.
            mNumOptions = mStrings.Count();
        }

        public override void Draw(float alphaFraction)
        {
            // Nothing is drawn until at least one string has been added.
            if (mNumOptions == 0)
            {
                return;
            }

            Color tmpColor = Color.White;
            if (mSelected)
            {
                tmpColor = Color.Red;
            }
            tmpColor.A = (byte)(255.0f * alphaFraction);

            if (mCurrentOptionIndex == 0)
            {
                mGame.DrawStringWithShadow(mGame.mRenderObjects.mFont, mPosition, mTitle + ": " + mStrings[mCurrentOptionIndex], tmpColor, mFontScale);
            }
            else
            {
                mGame.DrawStringWithShadow(mGame.mRenderObjects.mFont, mPosition, mTitle + ": " + mStrings[mCurrentOptionIndex], tmpColor, mFontScale);
            }
        }

        public override void onItemChange()
        {
            if (mIntegerValueCallback != null)
            {
                // The caller gets the index and must map it back to the order in which the strings
                // were added.
                mIntegerValueCallback(mCurrentOptionIndex);
            }
        }
    }
}
