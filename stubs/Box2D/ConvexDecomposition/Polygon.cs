// Part of the Box2D.XNA stand-in: splits an outline into convex pieces (ear clipping with the vendored Triangle, then merging neighbours).
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Box2D.XNA.Contributions.Utilities.ConvexDecomposition
{
    public class Polygon
    {
        private float[] _x;
        private float[] _y;

        public Polygon(Vector2[] points)
        {
            _x = new float[points.Length];
            _y = new float[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                _x[i] = points[i].X;
                _y[i] = points[i].Y;
            }
        }

        /// <summary>
        /// Triangulates the outline, merges triangles that share an edge while the piece stays convex
        /// and within 8 vertices, and adds each piece to the body as a fixture made from prototype.
        /// </summary>
        public static void DecomposeConvexAndAddTo(Polygon p, Body bd, FixtureDef prototype)
        {
            Triangle[] tris = new Triangle[p._x.Length - 2];
            int count = TriangulatePolygon(p._x, p._y, tris);
            List<List<Vector2>> pieces = new List<List<Vector2>>();
            for (int i = 0; i < count; i++)
            {
                List<Vector2> piece = new List<Vector2>();
                for (int j = 0; j < 3; j++)
                {
                    piece.Add(new Vector2(tris[i].x[j], tris[i].y[j]));
                }
                pieces.Add(piece);
            }

            for (int i = 0; i < pieces.Count; i++)
            {
                for (int j = i + 1; j < pieces.Count; j++)
                {
                    List<Vector2> merged = merge(pieces[i], pieces[j]);
                    if (merged != null)
                    {
                        pieces[i] = merged;
                        pieces.RemoveAt(j);
                        j = i;
                    }
                }
            }

            foreach (List<Vector2> piece in pieces)
            {
                PolygonShape ps = new PolygonShape();
                ps.Set(piece.ToArray(), piece.Count);
                prototype.shape = ps;
                bd.CreateFixture(prototype);
            }
        }

        /// <summary>
        /// Joins two counter-clockwise pieces along an edge they share (a's p to q is b's q to p);
        /// null when they share none or the result is concave or has more than 8 vertices.
        /// </summary>
        private static List<Vector2> merge(List<Vector2> a, List<Vector2> b)
        {
            for (int i = 0; i < a.Count; i++)
            {
                Vector2 p = a[i], q = a[(i + 1) % a.Count];
                int j = b.IndexOf(q);
                if (j < 0 || !b[(j + 1) % b.Count].Equals(p))
                {
                    continue;
                }
                List<Vector2> m = new List<Vector2>();
                for (int k = 1; k <= a.Count; k++)
                {
                    m.Add(a[(i + k) % a.Count]);
                }
                for (int k = 2; k < b.Count; k++)
                {
                    m.Add(b[(j + k) % b.Count]);
                }
                if (m.Count > 8)
                {
                    return null;
                }
                for (int k = 0; k < m.Count; k++)
                {
                    if (PolygonShape.cross(m[(k + 1) % m.Count] - m[k], m[(k + 2) % m.Count] - m[(k + 1) % m.Count]) <= 0)
                    {
                        return null;
                    }
                }
                return m;
            }
            return null;
        }

        /// <summary>
        /// Ear clipping: cuts off a convex corner whose triangle holds no other remaining vertex until
        /// none is left. Fills results and returns the number of triangles, n - 2 for a simple outline
        /// of n points, fewer if it stops on a degenerate one.
        /// </summary>
        public static int TriangulatePolygon(float[] xv, float[] yv, Triangle[] results)
        {
            List<int> left = new List<int>();
            float area = 0;
            for (int i = 0; i < xv.Length; i++)
            {
                left.Add(i);
                int n = (i + 1) % xv.Length;
                area += xv[i] * yv[n] - xv[n] * yv[i];
            }
            if (area < 0)
            {
                left.Reverse();
            }

            int count = 0;
            while (left.Count >= 3)
            {
                int ear = -1;
                for (int i = 0; i < left.Count && ear < 0; i++)
                {
                    int a = left[(i + left.Count - 1) % left.Count], b = left[i], c = left[(i + 1) % left.Count];
                    if ((xv[b] - xv[a]) * (yv[c] - yv[b]) - (yv[b] - yv[a]) * (xv[c] - xv[b]) <= 0)
                    {
                        continue;
                    }
                    Triangle t = new Triangle(xv[a], yv[a], xv[b], yv[b], xv[c], yv[c]);
                    ear = i;
                    foreach (int k in left)
                    {
                        if (k != a && k != b && k != c && t.IsInside(xv[k], yv[k]))
                        {
                            ear = -1;
                            break;
                        }
                    }
                    if (ear >= 0)
                    {
                        results[count++] = t;
                    }
                }
                if (ear < 0)
                {
                    break;
                }
                left.RemoveAt(ear);
            }
            return count;
        }
    }
}
