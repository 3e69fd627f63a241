// Part of the Box2D.XNA stand-in: overlap tests between two fixtures in world space.
using System;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    /// <summary>
    /// Decides whether two fixtures overlap in world space: two circles by the distance between
    /// body origins, a circle and a polygon by containment or edge distance, and two polygons by a
    /// separating axis test on both polygons' edge normals. It answers only yes or no, without the
    /// contact points and normals that Box2D computes.
    /// </summary>
    internal static class Collision
    {
        /// <summary>
        /// Touching edges do not count as overlap.
        /// </summary>
        internal static bool overlap(Fixture a, Fixture b)
        {
            CircleShape ca = a._shape as CircleShape;
            CircleShape cb = b._shape as CircleShape;
            if (ca != null && cb != null)
            {
                return (a.GetBody().GetPosition() - b.GetBody().GetPosition()).Length() < ca._radius + cb._radius;
            }
            if (ca != null)
            {
                return circleOverlapsPolygon(a.GetBody().GetPosition(), ca._radius, worldVertices(b));
            }
            if (cb != null)
            {
                return circleOverlapsPolygon(b.GetBody().GetPosition(), cb._radius, worldVertices(a));
            }
            Vector2[] va = worldVertices(a), vb = worldVertices(b);
            return !separatedOnEdges(va, va, vb) && !separatedOnEdges(vb, va, vb);
        }

        private static Vector2[] worldVertices(Fixture f)
        {
            Vector2[] local = ((PolygonShape)f._shape)._vertices;
            Vector2[] world = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++)
            {
                world[i] = f.GetBody().GetWorldPoint(local[i]);
            }
            return world;
        }

        /// <summary>
        /// Separating axis test on the normals of poly's edges.
        /// </summary>
        private static bool separatedOnEdges(Vector2[] poly, Vector2[] va, Vector2[] vb)
        {
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 e = poly[(i + 1) % poly.Length] - poly[i];
                Vector2 axis = new Vector2(e.Y, -e.X);
                float minA, maxA, minB, maxB;
                project(va, axis, out minA, out maxA);
                project(vb, axis, out minB, out maxB);
                if (maxA <= minB || maxB <= minA)
                {
                    return true;
                }
            }
            return false;
        }

        private static void project(Vector2[] vs, Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            foreach (Vector2 v in vs)
            {
                float p = Vector2.Dot(v, axis);
                min = Math.Min(min, p);
                max = Math.Max(max, p);
            }
        }

        /// <summary>
        /// The centre is inside the counter-clockwise polygon, or nearer than r to one of its edges.
        /// </summary>
        private static bool circleOverlapsPolygon(Vector2 c, float r, Vector2[] poly)
        {
            bool inside = true;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 v = poly[i];
                Vector2 e = poly[(i + 1) % poly.Length] - v;
                if (PolygonShape.cross(e, c - v) < 0)
                {
                    inside = false;
                }
                float t = MathHelper.Clamp(Vector2.Dot(c - v, e) / Vector2.Dot(e, e), 0, 1);
                if ((c - (v + e * t)).Length() < r)
                {
                    return true;
                }
            }
            return inside;
        }
    }
}
