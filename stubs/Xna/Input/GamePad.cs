// Part of the XNA 3.1 stand-in: game pad; no pad is ever connected, so every state is the empty one.
namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex) { return new GamePadState(); }
    }
}
