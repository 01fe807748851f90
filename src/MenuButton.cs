/*
 * Menu entry that runs a callback when pressed. It can first disable its parent menu, and it can
 * either call the callback directly or hand it to the parent's one-second fade to black.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BasicXNAProject
{
    class MenuButton : MenuItem
    {
        Game1.VoidCallback mCallback;
        public Boolean mFadeBeforeCallback, mDisableParentMenuOnSelect;

        public MenuButton(Menu parentMenu, Game1 game, string title, Boolean selected, Game1.VoidCallback callback) : base(parentMenu, game, title, selected)
        {
            mCallback = callback;
        }

        public override void onItemPressed()
        {
            if (mCallback != null)
            {
                if (mDisableParentMenuOnSelect)
                {
                    mParentMenu.mEnabled = false;
                }

                if (mFadeBeforeCallback)
                {
                    // The parent menu is left to run mCallback once the fade ends, rather than it
                    // being called here.
                    mParentMenu.FadeToBlack(1.0f, mCallback);
                }
                else
                {
                    mCallback();
                }
                
            }
        }
    }
}
