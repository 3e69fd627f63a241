// Part of the XNA 3.1 stand-in: textures and render targets; they hold a size and no pixels.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class Texture : GraphicsResource
    {
    }

    public class Texture2D : Texture
    {
        private int m_width;
        private int m_height;

        /// <summary>The blank placeholder ContentManager loads in place of missing art.</summary>
        internal Texture2D() : this(256, 256) { }

        internal Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
        }

        public int Width { get { return m_width; } }
        public int Height { get { return m_height; } }
    }

    public class ResolveTexture2D : Texture2D
    {
        public ResolveTexture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : base(width, height) { }
    }

    public class RenderTarget2D
    {
        internal int m_width;
        internal int m_height;
        private Texture2D m_texture;

        public RenderTarget2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format, RenderTargetUsage usage)
        {
            m_width = width;
            m_height = height;
            m_texture = new Texture2D(width, height);
        }

        public MultiSampleType MultiSampleType { get { return MultiSampleType.None; } }
        public int MultiSampleQuality { get { return 0; } }

        /// <summary>
        /// Each call returns the same blank texture of the target's size; XNA's holds what was
        /// drawn into the target.
        /// </summary>
        public Texture2D GetTexture()
        {
            return m_texture;
        }
    }

    public class DepthStencilBuffer : IDisposable
    {
        public DepthStencilBuffer(GraphicsDevice graphicsDevice, int width, int height, DepthFormat format, MultiSampleType multiSampleType, int multiSampleQuality) { }

        public void Dispose() { }
    }
}
