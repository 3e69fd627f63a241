// Part of the XNA 3.1 stand-in: the viewport, with real projection math.

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Viewport
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public float AspectRatio { get { return (float)Width / Height; } }

        /// <summary>
        /// World to screen: transforms by world*view*projection (row vectors), divides by w and maps
        /// x and y from -1..1 to pixels (y down); z stays in the 0..1 depth range.
        /// </summary>
        public Vector3 Project(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix m = world * view * projection;
            float x = source.X * m.M11 + source.Y * m.M21 + source.Z * m.M31 + m.M41;
            float y = source.X * m.M12 + source.Y * m.M22 + source.Z * m.M32 + m.M42;
            float z = source.X * m.M13 + source.Y * m.M23 + source.Z * m.M33 + m.M43;
            float w = source.X * m.M14 + source.Y * m.M24 + source.Z * m.M34 + m.M44;
            return new Vector3((x / w + 1) * 0.5f * Width, (1 - y / w) * 0.5f * Height, z / w);
        }
    }
}
