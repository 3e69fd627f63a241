// Part of the Box2D.XNA stand-in: a convex polygon, vertices counter-clockwise.
using System;
using Microsoft.Xna.Framework;

namespace Box2D.XNA
{
    public class PolygonShape : Shape
    {
        internal Vector2[] _vertices;

        /// <summary>
        /// This only copies the first count vertices. Box2D's Set also computes the edge normals
        /// and the centroid, which this stub works out from the vertices each time normal or
        /// centroid is called.
        /// </summary>
        public void Set(Vector2[] vertices, int count)
        {
            _vertices = new Vector2[count];
            Array.Copy(vertices, _vertices, count);
        }

        /// <summary>
        /// The outward normal of the edge from vertex i to the next.
        /// </summary>
        internal Vector2 normal(int i)
        {
            Vector2 e = _vertices[(i + 1) % _vertices.Length] - _vertices[i];
            return new Vector2(e.Y, -e.X) / e.Length();
        }

        internal override float area()
        {
            float a = 0;
            for (int i = 0; i < _vertices.Length; i++)
            {
                a += cross(_vertices[i], _vertices[(i + 1) % _vertices.Length]);
            }
            return a / 2;
        }

        internal override Vector2 centroid()
        {
            Vector2 c = Vector2.Zero;
            for (int i = 0; i < _vertices.Length; i++)
            {
                Vector2 v = _vertices[i], w = _vertices[(i + 1) % _vertices.Length];
                c += (v + w) * cross(v, w);
            }
            return c / (6 * area());
        }

        internal static float cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        /// <summary>
        /// Clips the segment against each edge's half-plane; the hit is the last entering edge.
        /// </summary>
        internal override bool rayCast(Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            Vector2 d = p2 - p1;
            float enter = 0, leave = 1;
            int edge = -1;
            fraction = 0;
            normal = Vector2.Zero;
            for (int i = 0; i < _vertices.Length; i++)
            {
                Vector2 n = this.normal(i);
                float dist = Vector2.Dot(n, _vertices[i] - p1);
                float speed = Vector2.Dot(n, d);
                if (speed == 0)
                {
                    if (dist < 0)
                    {
                        return false;
                    }
                }
                else if (speed < 0 && dist < enter * speed)
                {
                    enter = dist / speed;
                    edge = i;
                }
                else if (speed > 0 && dist < leave * speed)
                {
                    leave = dist / speed;
                }
                if (leave < enter)
                {
                    return false;
                }
            }
            if (edge < 0)
            {
                return false;
            }
            fraction = enter;
            normal = this.normal(edge);
            return true;
        }
    }
}
