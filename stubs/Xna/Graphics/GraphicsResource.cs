// Part of the XNA 3.1 stand-in: the base of resources held on the device; the stand-in keeps no device memory, so
// Dispose has nothing to free.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public abstract class GraphicsResource : IDisposable
    {
        public void Dispose() { }
    }
}
