// Part of the XNA 3.1 stand-in: the one adapter, whose display mode is the primary screen's size.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsAdapter
    {
        private static readonly ReadOnlyCollection<GraphicsAdapter> s_adapters =
            new ReadOnlyCollection<GraphicsAdapter>(new GraphicsAdapter[] { new GraphicsAdapter() });

        public static ReadOnlyCollection<GraphicsAdapter> Adapters { get { return s_adapters; } }
        public static GraphicsAdapter DefaultAdapter { get { return s_adapters[0]; } }

        public string Description { get { return "XNA 3.1 stand-in (Windows Forms)"; } }

        /// <summary>The primary screen's size; 1280x720 when there is no display to ask.</summary>
        public DisplayMode CurrentDisplayMode
        {
            get
            {
                try
                {
                    System.Drawing.Rectangle r = Screen.PrimaryScreen.Bounds;
                    return new DisplayMode(r.Width, r.Height);
                }
                catch
                {
                    return new DisplayMode(1280, 720);
                }
            }
        }
    }

    public class DisplayMode
    {
        internal DisplayMode(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
