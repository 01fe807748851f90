/*
 * Drives Menu and its item types directly by writing pad 0's current and previous states into the
 * game's XNAInputController, so that each Menu.Update sees a chosen press. The tests check the
 * fade-to-black timer and its single callback, selection that wraps vertically and clamps
 * horizontally, and back handling. They also check button callbacks with and without a fade, and
 * the values that select items report. Draw renders a menu over a cleared back buffer and reads
 * the pixels back for colour checks.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BasicXNAProject.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Leaves pad 0's button down now and the other button down before, as
        /// XNAInputController.Update would. The menus read it until the game's next update.
        /// </summary>
        static void PressPad(GameHarness h, Buttons button, Buttons before = Buttons.None)
        {
            // Get returns the controller's own array, so writing an element changes what
            // wasButtonPressed compares. A press counts only when before lacks the button.
            GameHarness.Get<GamePadState[]>(h.mGame.mInputController, "maPreviousPadStates")[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, before);
            GameHarness.Get<GamePadState[]>(h.mGame.mInputController, "maPadStates")[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, button);
        }

        /// <summary>
        /// The menu drawn over a cleared back buffer.
        /// </summary>
        static Color[] Draw(GameHarness h, Menu menu, Color background)
        {
            h.mGame.GraphicsDevice.Clear(background);
            menu.Draw();
            Color[] lFrame = new Color[1280 * 768];
            h.mGame.GraphicsDevice.GetBackBufferData(lFrame);
            return lFrame;
        }

        [Fact]
        public void FadeToBlackCallsBackOnceAtBlackThenFadesBack()
        {
            GameThread.RunGame(h =>
            {
                Menu lMenu = new Menu(h.mGame, "Title", false);
                lMenu.LoadContent();
                int lCalls = 0;
                lMenu.FadeToBlack(1.0f, () => lCalls++);

                lMenu.Update(0.6f);
                Assert.Equal(0.6f, lMenu.mFadeToBlackTimer, 3);
                Assert.Equal(0, lCalls);
                // The fade lasts 1.0 s, so after 0.6 s the overlay is 60% black and white is drawn
                // as 255 × 0.4 = 102 per channel.
                GameHarness.AssertColor(new Color(102, 102, 102), Draw(h, lMenu, Color.White)[0]);
                lMenu.Update(0.6f);
                // The second 0.6 s step overshoots to 1.2 s. The timer is held at 1.0, the
                // callback runs once, and the fade turns around to fade from black.
                Assert.Equal(1.0f, lMenu.mFadeToBlackTimer);
                Assert.Equal(1, lCalls);
                GameHarness.AssertColor(Color.Black, Draw(h, lMenu, Color.White)[0]);
                Assert.False(lMenu.mFadingToBlack);
                Assert.True(lMenu.mFadingFromBlack);

                lMenu.Update(0.6f);
                // Fading back, the timer counts down from 1.0: 1.0 − 0.6 = 0.4. The next step
                // clamps it at 0 without calling back again.
                Assert.Equal(0.4f, lMenu.mFadeToBlackTimer, 3);
                lMenu.Update(0.6f);
                Assert.Equal(0.0f, lMenu.mFadeToBlackTimer);
                Assert.False(lMenu.mFadingFromBlack);
                Assert.Equal(1, lCalls);
            });
        }

        [Fact]
        public void VerticalSelectionWrapsHorizontalClampsAndBackCloses()
        {
            GameThread.RunGame(h =>
            {
                foreach (bool lHorizontal in new[] { false, true })
                {
                    Menu lMenu = new Menu(h.mGame, "Title", lHorizontal);
                    lMenu.LoadContent();
                    lMenu.addSimpleMenuItem("One");
                    lMenu.addSimpleMenuItem("Two");
                    lMenu.addSimpleMenuItem("Three");
                    int lBacks = 0;
                    lMenu.mBackPressedCallback = () => lBacks++;
                    lMenu.enable(true);
                    // A first update with nothing pressed, because the menu ignores input on the
                    // update that opened it.
                    PressPad(h, Buttons.None);
                    lMenu.Update(0.05f);

                    PressPad(h, lHorizontal ? Buttons.DPadLeft : Buttons.DPadUp);
                    lMenu.Update(0.05f);
                    // Up from item 0 wraps to the last item, 2, while left in a horizontal menu
                    // stays at 0.
                    Assert.Equal(lHorizontal ? 0 : 2, GameHarness.Get<int>(lMenu, "mSelectedItemIndex"));
                    for (int i = 0; i < 3; i++)
                    {
                        PressPad(h, lHorizontal ? Buttons.DPadRight : Buttons.DPadDown);
                        lMenu.Update(0.05f);
                    }
                    // In three more steps, vertical goes 0, 1, 2 and horizontal goes 1, 2, then
                    // holds at 2, so both end on the last item.
                    Assert.Equal(2, GameHarness.Get<int>(lMenu, "mSelectedItemIndex"));
                    PressPad(h, lHorizontal ? Buttons.DPadRight : Buttons.DPadDown);
                    lMenu.Update(0.05f);
                    // One step past the end wraps a vertical menu to 0 and leaves a horizontal one
                    // at 2.
                    Assert.Equal(lHorizontal ? 2 : 0, GameHarness.Get<int>(lMenu, "mSelectedItemIndex"));

                    // A held B is no new press.
                    PressPad(h, Buttons.B, Buttons.B);
                    lMenu.Update(0.05f);
                    Assert.Equal(0, lBacks);
                    PressPad(h, Buttons.B);
                    lMenu.Update(0.05f);
                    Assert.Equal(1, lBacks);
                    Assert.False(lMenu.mEnabled);

                    // Once closed, its red title and items fade out of the frame over 0.3 s.
                    lMenu.Update(0.35f);
                    // Over black, any pixel with red above 8 would be left over from the red title
                    // or items.
                    Assert.DoesNotContain(Draw(h, lMenu, Color.Black), c => c.R > 8);
                }
            });
        }

        [Fact]
        public void ButtonsCallBackAfterTheirFadeAndDisableTheirMenuWhenSet()
        {
            GameThread.RunGame(h =>
            {
                Menu lMenu = new Menu(h.mGame, "Title", false);
                lMenu.enable(true);
                int lCalls = 0;
                MenuButton lFading = new MenuButton(lMenu, h.mGame, "Fade", true, () => lCalls++);
                lFading.mFadeBeforeCallback = true;
                lFading.mDisableParentMenuOnSelect = true;
                // With both flags set, the press disables the menu at once and starts its fade to
                // black instead of calling back.
                lFading.onItemPressed();
                Assert.False(lMenu.mEnabled);
                Assert.True(lMenu.mFadingToBlack);
                lMenu.Update(0.9f);
                // The callback waits for the fade: it has not run after 0.9 s and has run after
                // 1.1 s.
                Assert.Equal(0, lCalls);
                lMenu.Update(0.2f);
                Assert.Equal(1, lCalls);

                // Without the fade it calls back at once; the menu stays enabled unless set, and
                // a button with no callback ignores the press.
                lMenu.enable(true);
                new MenuButton(lMenu, h.mGame, "Now", true, () => lCalls++).onItemPressed();
                Assert.Equal(2, lCalls);
                Assert.True(lMenu.mEnabled);
                MenuButton lNone = new MenuButton(lMenu, h.mGame, "None", true, null);
                lNone.mDisableParentMenuOnSelect = true;
                lNone.onItemPressed();
                // lNone has mDisableParentMenuOnSelect set but no callback, and the menu stays
                // enabled.
                Assert.True(lMenu.mEnabled);

                // In a menu, A presses the selected item, but not on the update that opened it.
                Menu lGameMenu = new Menu(h.mGame, "Title", false);
                lGameMenu.addStartGameCallbackButton("New Game");
                lGameMenu.enable(true);
                PressPad(h, Buttons.A);
                // This first update after enable is the one that opened the menu, so the A press
                // is ignored.
                lGameMenu.Update(0.05f);
                Assert.True(lGameMenu.mEnabled);
                PressPad(h, Buttons.A);
                lGameMenu.Update(0.05f);
                // The second A presses the selected start-game button, which disables the menu and
                // starts a fade.
                Assert.False(lGameMenu.mEnabled);
                Assert.True(lGameMenu.mFadingToBlack);
            });
        }

        [Fact]
        public void SelectItemsWrapOrClampAndReportValueOrIndex()
        {
            GameThread.RunGame(h =>
            {
                Menu lMenu = new Menu(h.mGame, "Title", false);
                List<int> lReported = new List<int>();

                MenuNumberSelectItem lNumber = new MenuNumberSelectItem(lMenu, h.mGame, "Number", false, v => lReported.Add(v));
                // The choices are 5, 6 and 7; the values reported below are 7 and 5, the ends of
                // that range.
                lNumber.addChoices(5, 3);
                // Ignored on the update that selects it, then clamped at the first choice.
                PressPad(h, Buttons.DPadRight);
                lNumber.Update(0.05f, true);
                PressPad(h, Buttons.DPadLeft);
                lNumber.Update(0.05f, true);
                // Left from index 0 with wrapping off stays at 0 and reports nothing, as the final
                // contents of lReported show.
                Assert.Equal(0, lNumber.mCurrentOptionIndex);
                lNumber.mWrapValues = true;
                PressPad(h, Buttons.DPadLeft);
                lNumber.Update(0.05f, true);
                PressPad(h, Buttons.DPadRight);
                lNumber.Update(0.05f, true);
                // With mWrapValues on, left from 5 wraps to 7 and right from 7 wraps back to 5.
                // Number items report the value, not the index.
                Assert.Equal(new[] { 7, 5 }, lReported);

                lReported.Clear();
                MenuStringSelectItem lString = new MenuStringSelectItem(lMenu, h.mGame, "String", true, v => lReported.Add(v));
                lString.addString("Low");
                lString.addString("High");
                PressPad(h, Buttons.DPadRight);
                lString.Update(0.05f, true);
                PressPad(h, Buttons.DPadRight);
                lString.Update(0.05f, true);
                // String items report the index of the choice: the list ends on High, and 1 is
                // what lReported then holds.
                Assert.Equal(1, lString.mCurrentOptionIndex);

                // On/off starts on Off (1), and On is 0.
                MenuOnOffSelectItem lOnOff = new MenuOnOffSelectItem(lMenu, h.mGame, "Sound", true, v => lReported.Add(v));
                Assert.Equal(1, lOnOff.mCurrentOptionIndex);
                PressPad(h, Buttons.DPadLeft);
                lOnOff.Update(0.05f, true);
                // Left moves Off (1) to On (0) and reports 0, so lReported holds the string item's
                // 1 followed by this 0.
                Assert.Equal(new[] { 1, 0 }, lReported);
            });
        }
    }
}
