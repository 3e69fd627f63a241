/*
 * Stores a shape as a flat list of 3D points read two at a time, each pair being one line segment,
 * and draws, measures or shatters those segments under a caller-supplied transform. Loading from a
 * data node fills the list from points outlines, circles and polys. Named points are recorded
 * separately so callers can locate them in world or screen space. render and breakUp walk the list
 * with the same toggle, so every adder must keep points in pairs; otherwise later pairs shift and
 * an unpaired last point is never drawn.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class LineShape
    {
        /// <summary>
        /// Thickness passed to the line tool for every segment this class draws.
        /// </summary>
        public const float s_lineThickness = 12;
        private GameResource m_gameResource;
        private List<Vector3> m_points = new List<Vector3>();
        /// <summary>
        /// Named points keep their raw data coordinates and are transformed only when fetched.
        /// </summary>
        private Dictionary<string, Vector3> m_namedPoints = new Dictionary<string, Vector3>();

        public LineShape(GameResource resource)
        {
            m_gameResource = resource;
        }

        public LineShape(GameResource resource, DataNode data)
        {
            // The part's own position; outline points subtract it so they become relative to the
            // part.
            Vector3 partPosition = data.getVector();
            m_gameResource = resource;
            int nodeCount = data.getNodeCount();
            for (int i = 0; i < nodeCount; i++)
            {
                DataNode node = data.getNode(i);
                
                if (node.getName() == "points")
                {
                    addPoints(node, partPosition);
                }
                if (node.getName() == "circle")
                {
                    addCircle(node);
                }
                else if (node.getName() == "poly")
                {
                    addPoly(node);
                }
            }
        }

        public void addCircle(DataNode node)
        {
            Vector3 p = node.getVector();
            float radius = node.getNode("radius").getValueF();
            // The default is 10 segments; for example, detail 4 gives segments between the points
            // at 0, 90, 180 and 270 degrees.
            int detail = 10;
            if (node.getNode("detail") != null)
            {
                detail = node.getNode("detail").getValueI();
            }
            for (int j = 0; j < detail; j++)
            {
                float cur = MathHelper.ToRadians(((float)j / detail) * 360);
                float next = MathHelper.ToRadians(((float)(j + 1) / detail) * 360);
                // Angle zero sits at (0, -radius) from the center because X uses sine and Y uses
                // negative cosine; at 90 degrees the point is (radius, 0). Each step adds both
                // ends of one segment, so a circle uses 2 × detail points.
                addPoint(p + new Vector3((float)Math.Sin(cur) * radius, -(float)Math.Cos(cur) * radius, 0));
                addPoint(p + new Vector3((float)Math.Sin(next) * radius, -(float)Math.Cos(next) * radius, 0));
            }
        }

        public void addPoly(DataNode node)
        {
            int numNodes = node.getNodeCount();

            for (int j = 0; j < numNodes; j++)
            {
                DataNode pointNode = node.getNode(j);

                // Poly points are added once each, so successive point children pair up as
                // separate segments: points 1 and 2 form one, 3 and 4 the next.
                if (pointNode.getName() == "point")
                {
                    addPoint(pointNode.getVector());
                }

                // Any child with a name subnode is recorded, whether or not it is a point; a
                // repeated name overwrites the earlier entry.
                if (pointNode.getNode("name") != null)
                {
                    m_namedPoints[pointNode.getNode("name").getValue()] = pointNode.getVector();
                }
            }
        }

        public void addPoints(DataNode node, Vector3 partPosition)
        {
            Vector2 partPosition2d = new Vector2(partPosition.X, partPosition.Y);
            // loadPoints gives one array per outline, and the arrays are shifted in place below.
            Vector2[][] points = ComponentOutline.loadPoints(node);
            foreach (Vector2[] array in points)
            {
                int numPoints = array.Length;
                array[0] = array[0] - partPosition2d;
                addPoint(array[0]);
                // Each later point is added twice so it ends one segment and starts the next; for
                // p0, p1, p2 the list gains p0 p1 p1 p2 p2 p0, a closed triangle.
                for (int i = 1; i < numPoints; i++)
                {
                    array[i] = array[i] - partPosition2d;
                    addPoint(array[i]);
                    addPoint(array[i]);
                }
                addPoint(array[0]);
            }
        }

        public void addPoint(Vector2 point)
        {
            m_points.Add(new Vector3(point, 0));
        }

        public void addPoint(Vector3 point)
        {
            m_points.Add(point);
        }

        public Vector3 getNamedPoint(string point, Matrix transform)
        {
            // The dictionary indexer throws KeyNotFoundException if no point was recorded under
            // that name.
            return Vector3.Transform(m_namedPoints[point], transform);
        }

        public Vector3 getNamedPointScreenSpace(string point, Matrix transform, Camera c)
        {
            // Builds the view and projection from the camera fields as Camera does, but takes the
            // aspect ratio from the scene viewport. The transform acts as the world matrix, so the
            // result holds X and Y in viewport pixels and Z as depth.
            Matrix view = Matrix.CreateLookAt(c.m_pos, c.m_lookAt, c.m_up);

            Viewport viewport = m_gameResource.getRenderScene().getViewport();
            Matrix projection = Matrix.CreatePerspectiveFieldOfView(
                MathHelper.ToRadians(c.m_fov), viewport.AspectRatio, 1, 2000);

            return viewport.Project(m_namedPoints[point], projection, view, transform);
        }

        public Vector3 getNamedPoint(string point)
        {
            return m_namedPoints[point];
        }

        public void breakUp(Matrix transform, Vector2 maxVel, float maxAngularVel, ComponentParticleManager cpm, Color color)
        {
            int count = 0;
            if (m_points.Count == 0)
            {
                return;
            }
            // The starting prevPoint is never drawn, because the first point always has draw
            // false.
            Vector3 prevPoint = m_points[m_points.Count - 1];
            bool draw = false;
            // draw flips on every point, so the segments are points 0–1, 2–3 and so on; each
            // becomes a particle that lives 3 seconds with a 1-second fade and random linear and
            // angular velocity.
            foreach (Vector3 worldPoint in m_points)
            {
                if (draw)
                {
                    Vector3 curr = Vector3.Transform(worldPoint, transform);
                    Vector3 prev = Vector3.Transform(prevPoint, transform);

                    cpm.addParticle(new Vector2(curr.X, curr.Y), new Vector2(prev.X, prev.Y),
                        3.0f, 1.0f, cpm.getRandVelocity(maxVel), cpm.getRandAngularVelocity(maxAngularVel), color, null, Microsoft.Xna.Framework.Vector2.Zero);

                    count++;
                }
                draw = !draw;
                prevPoint = worldPoint;
            }
        }

        public void render(Matrix transform, Camera c, Color col)
        {
            int i = 0;
            if (m_points.Count == 0)
            {
                return;
            }
            Vector3 prevPoint = m_points[m_points.Count - 1];
            bool draw = false;
            // Same pairing as breakUp: the segments are 0–1, 2–3 and so on, and the depth of both
            // ends is passed to the line tool.
            foreach (Vector3 worldPoint in m_points)
            {
                if (draw)
                {
                    Vector3 prev = Vector3.Transform(prevPoint, transform);
                    Vector3 curr = Vector3.Transform(worldPoint, transform);

                    m_gameResource.getLineTool().drawLine(prev.X, prev.Y, curr.X, curr.Y, prev.Z, 
                        curr.Z, s_lineThickness, col);
                }
                prevPoint = worldPoint;
                i++;
                draw = !draw;
            }
        }

        public Vector3 getCorner(VectorCharacter.Corners whichCorner, Matrix translation)
        {
            // Starts from the first transformed point, so the list must not be empty. Each axis is
            // reduced independently, so the result need not be one of the points, and any corner
            // value other than MinCorner yields the maximum.
            Vector3 p = Vector3.Transform(m_points[0], translation);
            foreach (Vector3 p_ in m_points)
            {
                Vector3 transP = Vector3.Transform(p_, translation);
                if (whichCorner == VectorCharacter.Corners.MinCorner)
                {
                    if (transP.X < p.X)
                    {
                        p.X = transP.X;
                    }
                    if (transP.Y < p.Y)
                    {
                        p.Y = transP.Y;
                    }
                    if (transP.Z < p.Z)
                    {
                        p.Z = transP.Z;
                    }
                }
                else
                {
                    if (transP.X > p.X)
                    {
                        p.X = transP.X;
                    }
                    if (transP.Y > p.Y)
                    {
                        p.Y = transP.Y;
                    }
                    if (transP.Z > p.Z)
                    {
                        p.Z = transP.Z;
                    }
                }
            }
            return p;
        }
    }
}
