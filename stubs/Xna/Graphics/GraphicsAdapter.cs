// Part of the XNA 3.1 stand-in: the one adapter, and the display mode GraphicsDevice reports.
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsAdapter
    {
        private static readonly ReadOnlyCollection<GraphicsAdapter> s_adapters =
            new ReadOnlyCollection<GraphicsAdapter>(new GraphicsAdapter[] { new GraphicsAdapter() });

        public static ReadOnlyCollection<GraphicsAdapter> Adapters { get { return s_adapters; } }

        /// <summary>
        /// This is a fixed string, while in XNA it is the display driver's description.
        /// </summary>
        public string Description { get { return "XNA 3.1 stand-in (Windows Forms)"; } }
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
