// Part of the XNA 3.1 stand-in: a snapshot of the keys held.
using System;

namespace Microsoft.Xna.Framework.Input
{
    public struct KeyboardState
    {
        private Keys[] m_keys;

        public KeyboardState(params Keys[] keys) { m_keys = keys; }

        public bool IsKeyDown(Keys key) { return m_keys != null && Array.IndexOf(m_keys, key) >= 0; }

        public Keys[] GetPressedKeys() { return m_keys == null ? new Keys[0] : (Keys[])m_keys.Clone(); }
    }
}
