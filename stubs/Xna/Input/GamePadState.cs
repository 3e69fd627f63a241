// Part of the XNA 3.1 stand-in: a snapshot of the buttons held on a game pad (none unless a test holds them).
using System;

namespace Microsoft.Xna.Framework.Input
{
    public struct GamePadState
    {
        private Buttons[] m_buttons;

        public GamePadState(params Buttons[] buttons) { m_buttons = buttons; }

        public GamePadThumbSticks ThumbSticks { get { return new GamePadThumbSticks(); } }

        public bool IsButtonDown(Buttons button) { return m_buttons != null && Array.IndexOf(m_buttons, button) >= 0; }
    }
}
