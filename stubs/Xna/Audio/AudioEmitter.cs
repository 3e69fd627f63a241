// Part of the XNA 3.1 stand-in: 3D emitter.
namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEmitter
    {
        public Vector3 Position { get; set; }
        public Vector3 Up { get; set; }
        public Vector3 Forward { get; set; }
    }
}
