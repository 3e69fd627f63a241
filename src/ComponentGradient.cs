/*
 * Builds a static mesh from one or more polygons in a data resource and draws it with a two-color
 * gradient effect. componentInitialise reads the colors, the gradient's start and end points and a
 * z depth. It then triangulates each polygon through addPoly into shared vertex and index lists,
 * and uploads the vertex and index buffers once. Each vertex stores its projected distance along
 * the gradient as a fraction of the gradient length, which reaches the shader as a blend weight
 * alongside ColorA and ColorB. linkup registers the renderer and looks up the position component,
 * whose transform render applies when it is present.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Box2D.XNA.Contributions.Utilities.ConvexDecomposition;

namespace ExcruciatingGuitarVoyage
{
    class ComponentGradient : GameComponent, IGameRenderable
    {
        /// <summary>
        /// A 16-byte vertex: a Vector3 position at offset 0 and one float at offset 12 tagged as
        /// blend weight, so the field order must match VertexElements.
        /// </summary>
        private struct GradientVertex
        {
            static public int SizeInBytes { get { return (3 + 1) * sizeof(float); } } // per vertex position storage
            static public readonly VertexElement[] VertexElements = new VertexElement[] {
        new VertexElement(0, 0, VertexElementFormat.Vector3, VertexElementMethod.Default, VertexElementUsage.Position, 0),
        new VertexElement(0, sizeof(float) * 3, VertexElementFormat.Single, VertexElementMethod.Default, VertexElementUsage.BlendWeight, 0), };

            public Vector3 m_position;
            public float m_lengthAlongGradient;
        }

        /// <summary>
        /// Appends one polygon's triangles to the shared lists. Vertices are read from children 0
        /// to nodeCount-1, so offsetx and offsety must come after the vertex nodes.
        /// </summary>
        private static void addPoly(DataNode data, List<Vector2> points, List<float> lengthAlongGradient, Dictionary<Vector2, UInt16> pointIndices, List<ushort> indexList, Vector2 gradientStart, Vector2 gradientDirection, float gradientLength)
        {
            int nodeCount = data.getNodeCount();
            DataNode offsetXNode = data.getNode("offsetx");
            float offsetX = offsetXNode != null ? offsetXNode.getValueF() : 0;
            DataNode offsetYNode = data.getNode("offsety");
            float offsetY = offsetYNode != null ? offsetYNode.getValueF() : 0;
            if (offsetXNode != null)
            {
                nodeCount--;
            }
            if (offsetYNode != null)
            {
                nodeCount--;
            }
            float[] x = new float[nodeCount];
            float[] y = new float[nodeCount];
            for (int i = 0; i < nodeCount; ++i)
            {
                DataNode node = data.getNode(i);
                x[i] = node.getNode("x").getValueF() + offsetX;
                y[i] = node.getNode("y").getValueF() + offsetY;

            }

            // A simple polygon of n vertices gives n-2 triangles, so a square gives 2; only the
            // first tris_produced entries are used afterwards.
            int nTris = nodeCount - 2;

            Triangle[] tris = new Triangle[nTris];

            int tris_produced = Polygon.TriangulatePolygon(x, y, tris);

            for (int i = 0; i < tris_produced; i++)
            {
                Triangle t = tris[i];
                for (int j = 0; j < 3; j++)
                {
                    Vector2 newPoint = new Vector2(t.x[j], t.y[j]);
                    UInt16 index;
                    // The dictionary is shared across all polygons, so an exactly equal position
                    // reuses its index even when it belongs to a different polygon.
                    if (pointIndices.ContainsKey(newPoint))
                    {
                        index = pointIndices[newPoint];
                    }
                    else
                    {
                        // The checked cast throws OverflowException rather than wrapping once
                        // there are more than 65,536 distinct vertices, because the indices are
                        // 16-bit.
                        index = checked((UInt16)points.Count);
                        points.Add(newPoint);
                        // The offset is subtracted again, so the gradient is measured in the
                        // polygon's unshifted coordinates.
                        Vector2 distFromStart = new Vector2(newPoint.X - offsetX, newPoint.Y - offsetY);
                        // Example: with start (0,0), end (0,1) and a point at (0,0.5), the
                        // fraction is dot((0,0.5),(0,1))/1 = 0.5. Points before the start give
                        // negative values and points past the end give values above 1.
                        lengthAlongGradient.Add(Vector2.Dot(distFromStart - gradientStart, gradientDirection) / gradientLength);
                        pointIndices.Add(newPoint, index);
                    }
                    indexList.Add(index);
                }
            }
        }

        Vector4 m_color1;
        Vector4 m_color2;
        VertexBuffer m_vertexBuffer;
        IndexBuffer m_indexBuffer;
        int m_vertexCount;
        int m_indexCount;
        Effect m_effect;
        VertexDeclaration m_vertexDeclaration;

        ComponentPosition m_position;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            byte aa;
            DataNode aNode = node.getNode("a1");
            // Alpha defaults to 255 when a1 or a2 is absent; the r, g and b nodes are always read
            // and must exist.
            aa = aNode != null ? Convert.ToByte(aNode.getValue()) : (byte)255;
            aNode = node.getNode("a2");
            byte ab;
            ab = aNode != null ? Convert.ToByte(aNode.getValue()) : (byte)255;
            m_color1 = new Color(Convert.ToByte(node.getNode("r1").getValue()),
                Convert.ToByte(node.getNode("g1").getValue()),
                Convert.ToByte(node.getNode("b1").getValue()),
                aa).ToVector4();
            m_color2 = new Color(Convert.ToByte(node.getNode("r2").getValue()),
                Convert.ToByte(node.getNode("g2").getValue()),
                Convert.ToByte(node.getNode("b2").getValue()),
                ab).ToVector4();
            DataNode xNode = node.getNode("x1");
            float ax = xNode != null ? xNode.getValueF() : 0.0f;
            DataNode yNode = node.getNode("y1");
            float ay = yNode != null ? yNode.getValueF() : 0.0f;
            DataNode xNode2 = node.getNode("x2");
            float bx = xNode2 != null ? xNode2.getValueF() : 0.0f;
            DataNode yNode2 = node.getNode("y2");
            // The defaults give a gradient from (0,0) to (0,1) with length 1. If both points are
            // equal, gradientLength is 0 and the direction and every fraction become NaN.
            float by = yNode2 != null ? yNode2.getValueF() : 1.0f;
            Vector2 gradientStart = new Vector2(ax, ay);
            Vector2 gradientEnd = new Vector2(bx, by);
            Vector2 gradientDirection = gradientEnd - gradientStart;
            float gradientLength = gradientDirection.Length();
            // After normalising, the dot product in addPoly gives a distance in world units, which
            // addPoly then divides by the length to get a fraction.
            gradientDirection /= gradientLength;
            List<Vector2> points = new List<Vector2>();
            List<float> lengthAlongGradient = new List<float>();
            Dictionary<Vector2, UInt16> pointIndices = new Dictionary<Vector2, UInt16>();
            List<ushort> indexList = new List<ushort>();

            DataNode dataNode = DataNodeResource.getDataNode(node.getNode("points").getValue());
            // A first child named poly marks a list of polygons; otherwise the whole node is read
            // as one polygon. The resource needs at least one child in either case.
            if (dataNode.getNode(0).getName() == "poly")
            {
                int nPolys = dataNode.getNodeCount();
                for (int i = 0; i < nPolys; ++i)
                {
                    addPoly(dataNode.getNode(i), points, lengthAlongGradient, pointIndices, indexList, gradientStart, gradientDirection, gradientLength);
                }
            }
            else
            {
                addPoly(dataNode, points, lengthAlongGradient, pointIndices, indexList, gradientStart, gradientDirection, gradientLength);
            }

            float zVal;
            DataNode zNode = node.getNode("z");
            zVal = zNode != null ? zNode.getValueF() : 0.0f;

            m_vertexCount = points.Count;
            GraphicsDevice device = gameResource.getGraphicsDevice();
            // Sized from the de-duplicated vertex count and the full index count, which is three
            // per triangle.
            m_vertexBuffer = new VertexBuffer(device, typeof(GradientVertex), m_vertexCount, BufferUsage.WriteOnly);
            m_indexBuffer = new IndexBuffer(device, typeof(ushort), indexList.Count, BufferUsage.WriteOnly);
            GradientVertex[] data = new GradientVertex[m_vertexCount];
            for (int i = 0; i < m_vertexCount; ++i)
            {
                Vector2 point = points[i];
                data[i].m_position = new Vector3(point, zVal);
                data[i].m_lengthAlongGradient = lengthAlongGradient[i];
            }

            // render binds this declaration, and unregisterAll disposes it together with both
            // buffers.
            m_vertexDeclaration = new VertexDeclaration(device, GradientVertex.VertexElements);

            m_vertexBuffer.SetData(data);
            m_indexBuffer.SetData(indexList.ToArray());
            m_indexCount = indexList.Count;

            m_effect = gameResource.getContentManager().Load<Effect>("Gradient");
        }

        public override void linkup()
        {
            // render falls back to the identity matrix when this is null.
            m_position = (ComponentPosition)getRootObject().getComponent("position");
            getGameResource().getRenderScene().registerRenderable(this, RenderPriority.GRADIENT);
        }

        public Color getColor1()
        {
            // The colors are stored as Vector4 for the effect and converted back to Color here.
            return new Color(m_color1);
        }

        public Color getColor2()
        {
            return new Color(m_color2);
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, RenderPriority.GRADIENT);
            // The effect is shared through the content manager; the buffers are this object's own.
            m_vertexBuffer.Dispose();
            m_indexBuffer.Dispose();
            m_vertexDeclaration.Dispose();
        }

        /// <summary>
        /// Takes effect on the next render, which passes both colors to the effect every frame; the
        /// mesh is not touched.
        /// </summary>
        public void setColors(Color col, Color colb)
        {
            m_color1 = col.ToVector4();
            m_color2 = colb.ToVector4();
        }

        public void render(Camera c)
        {
            GameResource gr = getGameResource();
            GraphicsDevice device = gr.getGraphicsDevice();

            Matrix world;
            if (m_position != null)
            {
                // The position component's matrix is applied first, followed by a translation to
                // its position.
                world = m_position.getMatrix() * Matrix.CreateTranslation(m_position.getPosition());
            }
            else
            {
                world = Matrix.Identity;
            }
            // The aspect ratio is read from the render scene's viewport on every frame.
            m_effect.Parameters["WorldViewProjection"].SetValue(world * c.getView() * c.getProjection(gr.getRenderScene().getViewport().AspectRatio));

            m_effect.Parameters["ColorA"].SetValue(m_color1);
            m_effect.Parameters["ColorB"].SetValue(m_color2);

            device.VertexDeclaration = m_vertexDeclaration;
            device.Vertices[0].SetSource(m_vertexBuffer, 0, GradientVertex.SizeInBytes);
            device.Indices = m_indexBuffer;
            m_effect.Begin();
            EffectPass pass = m_effect.CurrentTechnique.Passes[0];
            pass.Begin();
            // A triangle list with m_indexCount / 3 primitives; for example, 12 indices draw 4
            // triangles.
            device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, m_vertexCount, 0, m_indexCount / 3);
            pass.End();
            m_effect.End();

            // Unbinds stream 0 and the index buffer after drawing, so the device keeps no
            // reference to these buffers.
            device.Vertices[0].SetSource(null, 0, 0);
            device.Indices = null;
        }
    }
}
