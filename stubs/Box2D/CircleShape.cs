// Part of the Box2D.XNA stand-in: a circle of _radius about the body origin.
using System;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class CircleShape : Shape
    {
        internal override float area()
        {
            return (float)Math.PI * _radius * _radius;
        }

        internal override Vector2 centroid()
        {
            return Vector2.Zero;
        }

        /// <summary>
        /// Solves |p1 + t(p2 - p1)| = r for the smaller t.
        /// </summary>
        internal override bool rayCast(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            Vector2 d = p2 - p1;
            float dd = Vector2.Dot(d, d);
            float pd = Vector2.Dot(p1, d);
            float disc = pd * pd - dd * (Vector2.Dot(p1, p1) - _radius * _radius);
            fraction = 0;
            normal = Vector2.Zero;
            if (dd == 0 || disc < 0)
            {
                return false;
            }
            float t = (-pd - (float)Math.Sqrt(disc)) / dd;
            if (t < 0 || t > 1)
            {
                return false;
            }
            fraction = t;
            normal = (p1 + d * t) / _radius;
            return true;
        }
    }
}
