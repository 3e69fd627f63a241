// Part of the XNA 3.1 stand-in: sound bank; reads no file and hands out a fresh cue for each name.
namespace Microsoft.Xna.Framework.Audio
{
    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }

        public Cue GetCue(string name) { return new Cue(); }
    }
}
