// Part of the XNA 3.1 stand-in: the game loop, run in a Windows Forms window.
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        /// <summary>
        /// XNA lets TargetElapsedTime be set, but here the step is fixed at one sixtieth of a
        /// second.
        /// </summary>
        static readonly TimeSpan s_step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        internal GraphicsDeviceManager m_graphics;
        internal GameForm m_form;
        private ContentManager m_content = new ContentManager();
        private bool m_exit;

        public ContentManager Content { get { return m_content; } }

        /// <summary>Created on first use, so it exists before Initialize even without Run.</summary>
        public GraphicsDevice GraphicsDevice { get { return m_graphics.GraphicsDevice; } }

        public bool IsActive { get { return m_form != null && m_form.Focused; } }

        public bool IsFixedTimeStep { get; set; } = true;

        /// <summary>
        /// Opens the window, initializes, then updates and draws until Exit or the window closes.
        /// A fixed time step or vertical sync holds frames to 60 per second.
        /// </summary>
        public void Run()
        {
            m_form = new GameForm(this);
            GraphicsDevice.m_window = m_form;
            m_graphics.ApplyChanges();
            Initialize();
            m_form.Show();

            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan last = TimeSpan.Zero;
            while (!m_exit)
            {
                Application.DoEvents();
                if (m_exit) break;
                // Unlike XNA, a late frame gets no catch-up Updates: each pass runs one Update and
                // one Draw, and with a fixed step the game time still reads one step.
                if (IsFixedTimeStep || m_graphics.SynchronizeWithVerticalRetrace)
                {
                    TimeSpan wait = last + s_step - clock.Elapsed;
                    if (wait > TimeSpan.Zero) Thread.Sleep(wait);
                }
                TimeSpan now = clock.Elapsed;
                GameTime time = new GameTime(IsFixedTimeStep ? s_step : now - last, now - last);
                last = now;
                Update(time);
                Draw(time);
                m_form.present();
            }
            OnExiting(this, EventArgs.Empty);
            GraphicsDevice.m_window = null;
            m_form.Dispose();
            m_form = null;
        }

        public void Exit()
        {
            m_exit = true;
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent() { }

        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime) { }

        protected virtual void Draw(GameTime gameTime) { }

        protected virtual void OnExiting(object sender, EventArgs args) { }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing) UnloadContent();
        }
    }
}
