// Part of the XNA 3.1 stand-in: how a cue stops.
namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { AsAuthored, Immediate }
}
