// Part of the XNA 3.1 stand-in: sound category; there is no sound, so the volume goes nowhere.
namespace Microsoft.Xna.Framework.Audio
{
    public struct AudioCategory
    {
        public void SetVolume(float volume) { }
    }
}
