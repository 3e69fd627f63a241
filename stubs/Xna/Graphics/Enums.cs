// Part of the XNA 3.1 stand-in: the graphics enumerations, with the members the game names.

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Zero is 0 here; XNA's Blend starts at Zero = 1.
    /// </summary>
    public enum Blend { Zero, One, SourceColor, SourceAlpha, InverseSourceAlpha }
    public enum BufferUsage { WriteOnly }
    public enum CullMode { None }
    public enum DepthFormat { Depth24Stencil8 }
    public enum DeviceType { Reference }
    public enum MultiSampleType { None }
    public enum PrimitiveType { TriangleList, TriangleStrip }
    public enum RenderTargetUsage { PreserveContents }
    public enum SaveStateMode { None }
    public enum SpriteBlendMode { AlphaBlend, Additive }
    public enum SpriteSortMode { Deferred, Immediate }
    public enum SurfaceFormat { Color }
    public enum TextureAddressMode { Wrap, Clamp, Border }
    public enum VertexElementFormat { Single, Vector2, Vector3, Color }
    public enum VertexElementMethod { Default }
    public enum VertexElementUsage { Position, BlendWeight, Color, TextureCoordinate }
}
