// Part of the XNA 3.1 stand-in: thumb sticks of a game pad that is not connected (centred).
namespace Microsoft.Xna.Framework.Input
{
    public struct GamePadThumbSticks
    {
        public Vector2 Left { get { return Vector2.Zero; } }
        public Vector2 Right { get { return Vector2.Zero; } }
    }
}
