// Part of the XNA 3.1 stand-in: keyboard; the window (and tests) report keys with SetKeyDown.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public static class Keyboard
    {
        private static readonly List<Keys> s_held = new List<Keys>();

        public static KeyboardState GetState()
        {
            lock (s_held) return new KeyboardState(s_held.ToArray());
        }

        public static void SetKeyDown(Keys key, bool down)
        {
            lock (s_held)
            {
                s_held.Remove(key);
                if (down) s_held.Add(key);
            }
        }

        public static void Clear()
        {
            lock (s_held) s_held.Clear();
        }
    }
}
