// Part of the XNA 3.1 stand-in: MathHelper (only the members the game calls).
namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        public const float TwoPi = (float)(System.Math.PI * 2);

        public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float ToRadians(float degrees) { return (float)(degrees * System.Math.PI / 180); }
    }
}
