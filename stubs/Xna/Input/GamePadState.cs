// Part of the XNA 3.1 stand-in: state of a game pad that is not connected (nothing pressed).
namespace Microsoft.Xna.Framework.Input
{
    public struct GamePadState
    {
        public GamePadThumbSticks ThumbSticks { get { return new GamePadThumbSticks(); } }

        public bool IsButtonDown(Buttons button) { return false; }
    }
}
