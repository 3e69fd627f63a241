// Part of the XNA 3.1 stand-in: content manager; the game's art, fonts and effects are missing, so every asset is a blank placeholder.
using System;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
