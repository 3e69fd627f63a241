// Part of the XNA 3.1 stand-in: 3D listener.
namespace Microsoft.Xna.Framework.Audio
{
    public class AudioListener
    {
        public Vector3 Position { get; set; }
        public Vector3 Up { get; set; }
        public Vector3 Forward { get; set; }
        public Vector3 Velocity { get; set; }
    }
}
