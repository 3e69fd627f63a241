// Part of the XNA 3.1 stand-in: the graphics device; it keeps the state it is given and draws nothing.
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        private PresentationParameters m_presentation = new PresentationParameters();
        private RenderTarget2D m_target;
        internal GameForm m_window;

        /// <summary>The primary screen's size; 1280x720 when there is no display to ask.</summary>
        public DisplayMode DisplayMode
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

        public PresentationParameters PresentationParameters { get { return m_presentation; } }
        public DepthStencilBuffer DepthStencilBuffer { get; set; }
        public IndexBuffer Indices { get; set; }
        public VertexDeclaration VertexDeclaration { get; set; }
        public RenderState RenderState { get; } = new RenderState();
        public SamplerStateCollection SamplerStates { get; } = new SamplerStateCollection();
        public TextureCollection Textures { get; } = new TextureCollection();
        public VertexStreamCollection Vertices { get; } = new VertexStreamCollection();

        /// <summary>The whole of the current render target, or of the back buffer.</summary>
        public Viewport Viewport
        {
            // This is rebuilt on each read and has no setter, so it always covers the full target,
            // while XNA lets the game set a smaller viewport.
            get
            {
                Viewport v = new Viewport();
                v.Width = m_target != null ? m_target.m_width : m_presentation.BackBufferWidth;
                v.Height = m_target != null ? m_target.m_height : m_presentation.BackBufferHeight;
                return v;
            }
        }

        public void Clear(Color color) { }

        public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primitiveCount) { }

        /// <summary>
        /// This leaves the resolve target as it was, while in XNA it receives a copy of the back
        /// buffer.
        /// </summary>
        public void ResolveBackBuffer(ResolveTexture2D resolveTarget) { }

        public void SetRenderTarget(int renderTargetIndex, RenderTarget2D renderTarget)
        {
            // Only slot 0 is kept, and a null target returns Viewport to the back buffer's size,
            // while XNA also keeps the other slots for multiple render targets.
            if (renderTargetIndex == 0) m_target = renderTarget;
        }

        /// <summary>Hands a string to the game window with the size of the target it is drawn to.</summary>
        internal void drawText(string text, Vector2 position, float lineHeight, Color color)
        {
            if (m_window == null) return;
            Viewport v = Viewport;
            m_window.addText(text, position.X, position.Y, lineHeight, v.Width, v.Height,
                System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B));
        }
    }

    public class PresentationParameters
    {
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public SurfaceFormat BackBufferFormat { get; set; }
    }

    public class RenderState
    {
        public Blend SourceBlend { get; set; } = Blend.One;
        public Blend DestinationBlend { get; set; } = Blend.Zero;
        public Blend AlphaSourceBlend { get; set; }
        public CullMode CullMode { get; set; }
        public bool DepthBufferEnable { get; set; }
    }

    public class SamplerState
    {
        public TextureAddressMode AddressU { get; set; }
        public TextureAddressMode AddressV { get; set; }
        public TextureAddressMode AddressW { get; set; }
        public Color BorderColor { get; set; }
    }

    public class SamplerStateCollection
    {
        private SamplerState[] m_states = new SamplerState[16];

        public SamplerState this[int index]
        {
            get { return m_states[index] ?? (m_states[index] = new SamplerState()); }
        }
    }

    public class TextureCollection
    {
        private Texture[] m_textures = new Texture[16];

        public Texture this[int index]
        {
            get { return m_textures[index]; }
            set { m_textures[index] = value; }
        }
    }

    public class VertexStream
    {
        public void SetSource(VertexBuffer vb, int offsetInBytes, int vertexStride) { }
    }

    public class VertexStreamCollection
    {
        private VertexStream[] m_streams = new VertexStream[16];

        public VertexStream this[int index]
        {
            get { return m_streams[index] ?? (m_streams[index] = new VertexStream()); }
        }
    }
}
