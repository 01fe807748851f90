/*
 * Horizontal select item whose options are a run of consecutive integers. It passes the chosen
 * integer, not its index, to the callback and shows it after the title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BasicXNAProject
{
    class MenuNumberSelectItem : MenuHorizontalSelectItem
    {
        List<int> mValidChoices;

        public MenuNumberSelectItem(Menu parentMenu, Game1 game, string title, Boolean selected, Game1.SetIntegerValue callback) : base(parentMenu, game, title, selected, callback)
        {
            mValidChoices = new List<int>();
        }

        public void addChoices(int startIndex, int numItems)
        {
            // addChoices(5, 3) appends 5, 6 and 7. Repeated calls add to the list, and mNumOptions
            // tracks the total.
            for (int i = startIndex; i < startIndex + numItems; i++)
            {
                mValidChoices.Add(i);
            }

            mNumOptions = mValidChoices.Count();
        }

        override public void onItemChange()
        {
            if (mIntegerValueCallback != null)
            {
                // The callback runs only when the user changes the option, not at construction.
                mIntegerValueCallback(mValidChoices[mCurrentOptionIndex]);
            }
        }

        public override void Draw(float alphaFraction)
        {
            Color tmpColor = Color.White;
            if (mSelected)
            {
                tmpColor = Color.Red;
            }
            tmpColor.A = (byte)(255.0f * alphaFraction);

            mGame.DrawStringWithShadow(mGame.mRenderObjects.mFont, mPosition, mTitle + ": " + mValidChoices[mCurrentOptionIndex], tmpColor, mFontScale);
        }
    }
}
