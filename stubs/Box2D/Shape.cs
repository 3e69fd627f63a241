// Part of the Box2D.XNA stand-in: base of the fixture shapes, in the body's local frame.
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public abstract class Shape
    {
        public float _radius;

        internal abstract float area();
        internal abstract Vector2 centroid();

        /// <summary>
        /// Where the segment p1-p2 enters the shape, as a fraction of the segment, with the outward
        /// normal there. A segment that starts inside does not hit.
        /// </summary>
        internal abstract bool rayCast(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal);
    }
}
