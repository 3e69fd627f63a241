// Part of the XNA 3.1 stand-in: player index (root namespace, as in XNA); the game counts from 0 up to Four.
namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { Four = 3 }
}
