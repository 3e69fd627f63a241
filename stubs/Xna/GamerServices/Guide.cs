// Part of the XNA 3.1 stand-in: the game imports this namespace but calls nothing in it; the type lets the using lines compile.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
    }
}
