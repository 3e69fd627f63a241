// Part of the XNA 3.1 stand-in: wave bank; reads no file.
namespace Microsoft.Xna.Framework.Audio
{
    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }
}
