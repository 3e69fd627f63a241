// Part of the XNA 3.1 stand-in: XACT audio engine; plays nothing and reads no settings file.
namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { }

        public AudioCategory GetCategory(string name) { return new AudioCategory(); }

        public void Update() { }
    }
}
