/*
 * Stores a triangle's three vertices as parallel x and y arrays, ordered so that the signed area
 * is never negative, and tests whether a point lies inside. The constructor picks the vertex order
 * from the sign of a cross product. IsInside first rejects points outside the bounding box, then
 * solves for barycentric weights. Set copies another triangle's vertices into this one, pair by
 * pair.
 */
namespace Box2D.XNA.Contributions.Utilities.ConvexDecomposition
{
    public struct Triangle
    {
        public FixedArray3<float> x;
        public FixedArray3<float> y;

        public Triangle(float x1, float y1,
                        float x2, float y2,
                        float x3, float y3)
        {
            x = new FixedArray3<float>();
            y = new FixedArray3<float>();
            // compute area of the parallelogram.
            float area = ((x2 - x1)*(y3 - y1)) - ((x3 - x1)*(y2 - y1));
            bool sign = area > 0;

            if (sign)
            {
                x[0] = x1;
                x[1] = x2;
                x[2] = x3;

                y[0] = y1;
                y[1] = y2;
                y[2] = y3;
            }
            else
            {
                x[0] = x1;
                x[2] = x2;
                x[1] = x3;

                y[0] = y1;
                y[2] = y2;
                y[1] = y3;
            }
        }
        
        // returns true if the point is inside the triangle
        public bool IsInside(float _x, float _y)
        {
            // A point lying beyond all three vertices on one side of x or y is outside the
            // bounding box, so it cannot be inside.
            if ((_x < x[0]) && (_x < x[1]) && (_x < x[2])) return false;
            if ((_x > x[0]) && (_x > x[1]) && (_x > x[2])) return false;
            if ((_y < y[0]) && (_y < y[1]) && (_y < y[2])) return false;
            if ((_y > y[0]) && (_y > y[1]) && (_y > y[2])) return false;

            float ax = _x - x[0];
            float ay = _y - y[0];

            float bx = x[1] - x[0];
            float by = y[1] - y[0];

            float cx = x[2] - x[0];
            float cy = y[2] - y[0];

            float v, u;


            float dotCC = cx*cx + cy*cy;

            float dotCB = cx*bx + cy*by;

            float dotCA = cx*ax + cy*ay;

            float dotBB = bx*bx + by*by;
            float dotBA = bx*ax + by*ay;

            // Solves a = u*c + v*b, where u is the weight toward vertex 2 and v the weight toward
            // vertex 1. Example: triangle (0,0),(1,0),(0,1) and point (0.25,0.25) give dotCC=1,
            // dotBB=1, dotCB=0, dotCA=dotBA=0.25, so u=v=0.25.
            float oneOverDenom = 1.0f/(dotCC*dotBB - dotCB*dotCB);

            u = (dotBB*dotCA - dotCB*dotBA)*oneOverDenom;
            v = (dotCC*dotBA - dotCB*dotCA)*oneOverDenom;

            // The tests are inclusive, so points on an edge or a vertex count as inside.
            if ((u >= 0) && (v >= 0) && ((u + v) <= 1))
                return true;
            return false;
        }
        
        public void Set(
            ref Triangle toMe)
        {
            for (int i = 0; i < 3; ++i)
            {
                x[i] = toMe.x[i];
                y[i] = toMe.y[i];
            }
        }
    }
}
