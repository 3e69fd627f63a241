// Part of the XNA 3.1 stand-in: player index (root namespace, as in XNA).
namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One = 0, Two = 1, Three = 2, Four = 3 }
}
