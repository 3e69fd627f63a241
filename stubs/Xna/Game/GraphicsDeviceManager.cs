// Part of the XNA 3.1 stand-in: the device settings; a change of size resizes the game window.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework
{
    public class GraphicsDeviceManager
    {
        private Game m_game;
        private GraphicsDevice m_device;

        public GraphicsDeviceManager(Game game)
        {
            m_game = game;
            game.m_graphics = this;
        }

        public int PreferredBackBufferWidth { get; set; } = 800;
        public int PreferredBackBufferHeight { get; set; } = 600;
        public SurfaceFormat PreferredBackBufferFormat { get; set; } = SurfaceFormat.Color;
        public DepthFormat PreferredDepthStencilFormat { get; set; } = DepthFormat.Depth24Stencil8;
        /// <summary>Here a borderless window of the back buffer's size at the screen's corner.</summary>
        public bool IsFullScreen { get; set; }
        public bool SynchronizeWithVerticalRetrace { get; set; } = true;

        internal GraphicsDevice GraphicsDevice
        {
            get
            {
                if (m_device == null)
                {
                    m_device = new GraphicsDevice();
                    ApplyChanges();
                }
                return m_device;
            }
        }

        /// <summary>
        /// XNA resets or recreates the device here, but this stub only copies the size and format
        /// and resizes the window.
        /// </summary>
        public void ApplyChanges()
        {
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            pp.BackBufferWidth = PreferredBackBufferWidth;
            pp.BackBufferHeight = PreferredBackBufferHeight;
            pp.BackBufferFormat = PreferredBackBufferFormat;
            if (m_game.m_form != null)
            {
                // Full screen is a borderless window at the screen's corner.
                m_game.m_form.FormBorderStyle = IsFullScreen ? FormBorderStyle.None : FormBorderStyle.FixedSingle;
                if (IsFullScreen) m_game.m_form.Location = Point.Empty;
                m_game.m_form.ClientSize = new Size(pp.BackBufferWidth, pp.BackBufferHeight);
            }
        }
    }

    public class GraphicsDeviceInformation
    {
        public GraphicsAdapter Adapter { get; set; }
        public DeviceType DeviceType { get; set; }
    }

    public class PreparingDeviceSettingsEventArgs : EventArgs
    {
        /// <summary>
        /// This is never assigned, so it is always null here, while in XNA it carries the settings
        /// of the device about to be created.
        /// </summary>
        public GraphicsDeviceInformation GraphicsDeviceInformation { get; private set; }
    }
}
