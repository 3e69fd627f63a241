// Part of the XNA 3.1 stand-in: game pad; no pad is connected, and a button is down only while a test holds it with SetButtonDown.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        private static readonly List<Buttons>[] s_held = { new List<Buttons>(), new List<Buttons>(), new List<Buttons>(), new List<Buttons>() };

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            lock (s_held) return new GamePadState(s_held[(int)playerIndex].ToArray());
        }

        public static void SetButtonDown(PlayerIndex playerIndex, Buttons button, bool down)
        {
            lock (s_held)
            {
                s_held[(int)playerIndex].Remove(button);
                if (down) s_held[(int)playerIndex].Add(button);
            }
        }
    }
}
