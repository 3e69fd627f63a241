// Part of the XNA 3.1 stand-in: the game window; it feeds the keyboard and shows the text SpriteBatch draws.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Input;
using WinKeys = System.Windows.Forms.Keys;
using XnaKeys = Microsoft.Xna.Framework.Input.Keys;

namespace Microsoft.Xna.Framework
{
    class GameForm : Form
    {
        /// <summary>A string drawn this frame, in the pixels of the target (width by height) it was drawn to.</summary>
        internal struct Line
        {
            public string m_text;
            public float m_x, m_y, m_lineHeight, m_width, m_height;
            public Color m_color;
        }

        private Game m_game;
        internal List<Line> m_drawing = new List<Line>();
        private List<Line> m_shown = new List<Line>();
        private Font m_font;

        public GameForm(Game game)
        {
            m_game = game;
            Text = System.IO.Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
            BackColor = Color.Black;
            DoubleBuffered = true;
            StartPosition = FormStartPosition.Manual;
        }

        internal void addText(string text, float x, float y, float lineHeight, float width, float height, Color color)
        {
            m_drawing.Add(new Line { m_text = text, m_x = x, m_y = y, m_lineHeight = lineHeight, m_width = width, m_height = height, m_color = color });
        }

        /// <summary>Shows the strings drawn since the last call and starts a new frame.</summary>
        internal void present()
        {
            List<Line> t = m_shown;
            m_shown = m_drawing;
            m_drawing = t;
            m_drawing.Clear();
            Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);
            Size size = ClientSize;
            foreach (Line t in m_shown)
            {
                // Scaled from the target to the window. A monospace glyph is about 0.6 em wide, so 0.75 of
                // the line height keeps it within the measured width; the smaller scale keeps it inside.
                float sx = (float)size.Width / t.m_width, sy = (float)size.Height / t.m_height;
                float em = t.m_lineHeight * 0.75f * Math.Min(sx, sy);
                if (em < 1) continue;
                if (m_font == null || m_font.Size != em)
                {
                    if (m_font != null) m_font.Dispose();
                    m_font = new Font(FontFamily.GenericMonospace, em, GraphicsUnit.Pixel);
                }
                // Line by line, so lines sit LineSpacing apart as SpriteFont measures them.
                string[] lines = t.m_text.Split('\n');
                using (SolidBrush b = new SolidBrush(t.m_color))
                {
                    for (int i = 0; i < lines.Length; i++)
                    {
                        e.Graphics.DrawString(lines[i], m_font, b, t.m_x * sx, (t.m_y + i * t.m_lineHeight) * sy, StringFormat.GenericTypographic);
                    }
                }
            }
        }

        // Every key goes to OnKeyDown, none is taken as a dialog key.
        protected override bool IsInputKey(WinKeys keyData)
        {
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            setKey(e, true);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            setKey(e, false);
        }

        /// <summary>
        /// Keys carry the Windows key codes; the generic Shift, Control and Alt codes count as the left keys.
        /// Alt may arrive only as a modifier (Alt+Enter), so LeftAlt follows the modifier on every key.
        /// </summary>
        private void setKey(KeyEventArgs e, bool down)
        {
            XnaKeys key = (XnaKeys)(int)e.KeyCode;
            if (e.KeyCode == WinKeys.ShiftKey) key = XnaKeys.LeftShift;
            if (e.KeyCode == WinKeys.ControlKey) key = XnaKeys.LeftControl;
            if (e.KeyCode == WinKeys.Menu) key = XnaKeys.LeftAlt;
            Keyboard.SetKeyDown(key, down);
            if (key != XnaKeys.RightAlt) Keyboard.SetKeyDown(XnaKeys.LeftAlt, e.Alt);
            e.Handled = true;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Keyboard.Clear();
            base.OnLostFocus(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_game.Exit();
            base.OnFormClosed(e);
        }
    }
}
