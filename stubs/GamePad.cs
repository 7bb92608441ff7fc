// Stand-in for the console gamepads, which this machine lacks. It replaces MonoGame's GamePad
// (the project's own type wins, warning CS0436). All four pads report connected; the keyboard
// presses the buttons of one of them (F1-F4 choose which), and a test may set a pad's state.
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        static int keyboardPad = 0;
        static readonly GamePadState?[] setStates = new GamePadState?[4];

        /// <summary>
        /// For tests: the state pad index reports until it is set back to null.
        /// </summary>
        public static void SetState(PlayerIndex index, GamePadState? state)
        {
            setStates[(int)index] = state;
        }

        public static GamePadState GetState(PlayerIndex index)
        {
            if (setStates[(int)index].HasValue)
                return setStates[(int)index].Value;

            KeyboardState keys = Keyboard.GetState();
            if (keys.IsKeyDown(Keys.F1)) keyboardPad = 0;
            if (keys.IsKeyDown(Keys.F2)) keyboardPad = 1;
            if (keys.IsKeyDown(Keys.F3)) keyboardPad = 2;
            if (keys.IsKeyDown(Keys.F4)) keyboardPad = 3;
            if ((int)index != keyboardPad)
                keys = new KeyboardState();

            Buttons buttons = 0;
            if (keys.IsKeyDown(Keys.Space)) buttons |= Buttons.A;
            if (keys.IsKeyDown(Keys.Back)) buttons |= Buttons.B;
            if (keys.IsKeyDown(Keys.X)) buttons |= Buttons.X;
            if (keys.IsKeyDown(Keys.Y)) buttons |= Buttons.Y;
            if (keys.IsKeyDown(Keys.Enter)) buttons |= Buttons.Start;
            if (keys.IsKeyDown(Keys.Tab)) buttons |= Buttons.Back;
            if (keys.IsKeyDown(Keys.Q)) buttons |= Buttons.LeftShoulder;
            if (keys.IsKeyDown(Keys.E)) buttons |= Buttons.RightShoulder;

            Vector2 left = new Vector2(axis(keys, Keys.Left, Keys.Right), axis(keys, Keys.Down, Keys.Up));
            Vector2 right = new Vector2(axis(keys, Keys.A, Keys.D), axis(keys, Keys.S, Keys.W));
            GamePadDPad dPad = new GamePadDPad(press(keys, Keys.I), press(keys, Keys.K), press(keys, Keys.J), press(keys, Keys.L));
            GamePadTriggers triggers = new GamePadTriggers(keys.IsKeyDown(Keys.Z) ? 1f : 0f, keys.IsKeyDown(Keys.C) ? 1f : 0f);

            return new GamePadState(new GamePadThumbSticks(left, right), triggers, new GamePadButtons(buttons), dPad);
        }

        static float axis(KeyboardState keys, Keys negative, Keys positive)
        {
            return (keys.IsKeyDown(positive) ? 1f : 0f) - (keys.IsKeyDown(negative) ? 1f : 0f);
        }

        static ButtonState press(KeyboardState keys, Keys key)
        {
            return keys.IsKeyDown(key) ? ButtonState.Pressed : ButtonState.Released;
        }
    }
}
