// Part of the XNA 3.1 stand-in: Color, which XNA 3.1 keeps in the Graphics namespace (byte and float constructors only).
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// No == operator or PackedValue here; XNA's Color has both.
    /// </summary>
    public struct Color
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public Color(byte r, byte g, byte b, byte a) : this() { R = r; G = g; B = b; A = a; }
        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
        public Color(Color rgb, byte a) : this(rgb.R, rgb.G, rgb.B, a) { }
        public Color(float r, float g, float b, float a) : this(toByte(r), toByte(g), toByte(b), toByte(a)) { }
        public Color(Vector3 v) : this(v.X, v.Y, v.Z, 1.0f) { }
        public Color(Vector4 v) : this(v.X, v.Y, v.Z, v.W) { }

        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color Blue { get { return new Color(0, 0, 255, 255); } }
        public static Color Gray { get { return new Color(128, 128, 128, 255); } }
        public static Color Green { get { return new Color(0, 128, 0, 255); } }
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
        public static Color TransparentBlack { get { return new Color(0, 0, 0, 0); } }
        public static Color TransparentWhite { get { return new Color(255, 255, 255, 0); } }
        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0, 255); } }

        public Vector3 ToVector3() { return new Vector3(R / 255.0f, G / 255.0f, B / 255.0f); }
        public Vector4 ToVector4() { return new Vector4(R / 255.0f, G / 255.0f, B / 255.0f, A / 255.0f); }

        static byte toByte(float v) { return (byte)Math.Round(Math.Max(0, Math.Min(1, v)) * 255); }
    }
}
