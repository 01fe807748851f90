using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace XNACommon
{
    /// <summary>
    /// Reads the four pads and the keyboard once per Update. A button or key was pressed when it
    /// is down now and was up at the previous Update. Reading a press consumes nothing, so it can
    /// be read several times in one frame.
    /// </summary>
    public class XNAInputController
    {
        public class XNAInputData
        {
            public enum InputDataButtons
            {
                BUTTON_A,
                BUTTON_B,
                BUTTON_X,
                BUTTON_Y,
                BUTTON_BACK,
                BUTTON_START,
                DPAD_UP,
                DPAD_DOWN,
                DPAD_LEFT,
                DPAD_RIGHT
            }
        }

        // The pad button for each InputDataButtons value, in the same order.
        private static readonly Buttons[] maButtons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.Start, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        private GamePadState[] maPadStates;
        private GamePadState[] maPreviousPadStates;
        private KeyboardState mKeyboardState;
        private KeyboardState mPreviousKeyboardState;

        public XNAInputController()
        {
            maPadStates = new GamePadState[4];
            maPreviousPadStates = new GamePadState[4];
        }

        public void Update(float timeStep)
        {
            for (int index = 0; index < 4; index++)
            {
                maPreviousPadStates[index] = maPadStates[index];
                maPadStates[index] = GamePad.GetState((PlayerIndex)index);
            }

            mPreviousKeyboardState = mKeyboardState;
            mKeyboardState = Keyboard.GetState();
        }

        public bool wasButtonPressed(XNAInputData.InputDataButtons button, int padIndex)
        {
            Buttons lButton = maButtons[(int)button];
            return maPadStates[padIndex].IsButtonDown(lButton) && maPreviousPadStates[padIndex].IsButtonUp(lButton);
        }

        public bool wasKeyboardButtonPressed(Keys key)
        {
            return mKeyboardState.IsKeyDown(key) && mPreviousKeyboardState.IsKeyUp(key);
        }
    }
}
