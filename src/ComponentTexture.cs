/*
 * Renders a flat textured shape built from polygon data. At initialisation the polygons are
 * triangulated and their corners merged into one vertex list with 16-bit indices. Texture
 * coordinates come from each vertex position through an optional rotation, an offset and a scale,
 * and the result is uploaded to vertex and index buffers. Each render draws those triangles with a
 * BasicEffect, using the camera's view and projection and the owning object's locked transform, on
 * the layer read from data. If the points file cannot be loaded, the component still registers but
 * draws nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Box2D.XNA.Contributions.Utilities.ConvexDecomposition;

namespace ExcruciatingGuitarVoyage
{
    class ComponentTexture : GameComponent, IGameRenderable
    {
        ComponentPosition m_position;

        Vector2 m_textureScale;
        Vector2 m_textureOffset;

        Texture2D m_texture;
        VertexDeclaration m_vertexDeclaration;
        VertexBuffer m_vertexBuffer;
        IndexBuffer m_indexBuffer;
        int m_vertexCount;
        int m_indexCount;

        BasicEffect m_effect;

        int m_layer;

        /// <summary>
        /// When true, linkup registers this renderable at the front of its layer instead of the
        /// usual registration.
        /// </summary>
        bool m_first;

        static void addPoly(DataNode data, System.Collections.Generic.List<Vector2> points,
            System.Collections.Generic.Dictionary<Vector2, ushort> pointIndices,
            System.Collections.Generic.List<ushort> indexList)
        {
            int vertCount = data.getNodeCount();
            DataNode offsetxx = data.getNode("offsetx");
            DataNode offsetyy = data.getNode("offsety");
            float offX = (offsetxx != null) ? offsetxx.getValueF() : 0.0f;
            float offY = (offsetyy != null) ? offsetyy.getValueF() : 0.0f;

            if (offsetxx != null)
            {
                vertCount -= 1;
            }
            if (offsetyy != null)
            {
                vertCount -= 1;
            }
            float[] xx = new float[vertCount];
            float[] yy = new float[vertCount];

            for (int i = 0; i < vertCount; i += 1)
            {
                DataNode vert = data.getNode(i);
                xx[i] = vert.getNode("x").getValueF() + offX;
                yy[i] = vert.getNode("y").getValueF() + offY;
            }

            // A simple polygon with n vertices splits into n - 2 triangles, which sizes the array.
            // Only the count that the triangulator reports is used.
            Triangle[] tris = new Triangle[vertCount - 2];
            int numTris = Polygon.TriangulatePolygon(xx, yy, tris);

            for (int i = 0; i < numTris; i += 1)
            {
                Triangle tt = tris[i];
                for (int v = 0; v < 3; v += 1)
                {
                    Vector2 p = new Vector2(tt.x[v], tt.y[v]);
                    ushort pointIndex;
                    // Corners are merged by exact position, so corners shared across triangles and
                    // polygons reuse one vertex. Indices are ushort, so the vertex count has to
                    // stay within 65536.
                    if (pointIndices.ContainsKey(p))
                    {
                        pointIndex = pointIndices[p];
                    }
                    else
                    {
                        pointIndex = (ushort)points.Count;
                        points.Add(p);
                        pointIndices.Add(p, pointIndex);
                    }
                    indexList.Add(pointIndex);
                }
            }
        }

        public void setTexture(string filename)
        {
            // Drops everything from the first dot onward, so wall.png loads content Data\wall. A
            // name without a dot makes Substring throw.
            filename = filename.Substring(0, filename.IndexOf("."));
            m_texture = getGameResource().getContentManager().Load<Texture2D>("Data\\" + filename);
        }

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            string path = node.getNode("texture").getValue();
            path = path.Substring(0, path.IndexOf("."));
            m_texture = gameResource.getContentManager().Load<Texture2D>("Data\\" + path);

            m_textureScale = node.getVector("sx", "sy");
            m_textureOffset = node.getVector("ox", "oy");

            // The layer is read before the points file is checked, so linkup can register even
            // when no geometry is built.
            m_layer = node.getNode("layer").getValueI();

            float z = 0.0f;
            if (node.getNode("z") != null)
            {
                z = node.getNode("z").getValueF();
            }

            DataNode pl = DataNodeResource.getDataNode("Content\\Data\\" + node.getNode("points").getValue());
            if (pl == null)
            {
                // Points file not found - just render nothing instead of crashing.
                return;
            }
            
            float rot = 0.0f;
            if (node.getNode("rotate") != null)
            {
                rot = node.getNode("rotate").getValueF();
            }

            if (node.getNode("first") != null)
            {
                m_first = node.getNode("first").getValueB();
            }

            System.Collections.Generic.List<Vector2> points = new System.Collections.Generic.List<Vector2>();
            System.Collections.Generic.Dictionary<Vector2, ushort> pointIndices = new System.Collections.Generic.Dictionary<Vector2, ushort>();
            System.Collections.Generic.List<ushort> indexList = new System.Collections.Generic.List<ushort>();

            if (pl.getNode(0).getName() == "poly")
            {
                int polyCount = pl.getNodeCount();
                for (int j = 0; j < polyCount; j += 1)
                {
                    addPoly(pl.getNode(j), points, pointIndices, indexList);
                }
            }
            else
            {
                addPoly(pl, points, pointIndices, indexList);
            }

            // The vertex count is the number of distinct corners after merging, not three per
            // triangle.
            m_vertexCount = points.Count;

            GraphicsDevice gd = gameResource.getGraphicsDevice();
            m_vertexBuffer = new VertexBuffer(gd, typeof(VertexPositionTexture), m_vertexCount, BufferUsage.WriteOnly);
            m_indexBuffer = new IndexBuffer(gd, typeof(ushort), indexList.Count, BufferUsage.WriteOnly);

            VertexPositionTexture[] vertices = new VertexPositionTexture[m_vertexCount];
            for (int i = 0; i < m_vertexCount; i += 1)
            {
                Vector2 point = points[i];

                vertices[i].Position = new Vector3(point,z);
                // The rotation affects texture coordinates only; the stored position stays
                // unrotated. For example, rot 90 turns (1, 0) into about (0, 1), and with offset
                // (0, 0) and scale (0.5, 0.5) the coordinate becomes (0, 0.5).
                point = Vector2.Transform(point, Matrix.CreateRotationZ(MathHelper.ToRadians(rot)));

                vertices[i].TextureCoordinate = (m_textureOffset + point) * m_textureScale;
            }

            m_vertexDeclaration = new VertexDeclaration(gd, VertexPositionTexture.VertexElements);
            m_vertexBuffer.SetData<VertexPositionTexture>(vertices);
            m_indexBuffer.SetData<ushort>(indexList.ToArray());
            m_indexCount = indexList.Count;

            // The effect is created last, so a non-null effect means all buffers exist. Both
            // unregisterAll and render rely on that.
            m_effect = new BasicEffect(gd, null);
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, m_layer);
            if (m_effect != null)
            {
                m_vertexBuffer.Dispose();
                m_indexBuffer.Dispose();
                m_vertexDeclaration.Dispose();
                m_effect.Dispose();
            }
        }

        public override void linkup()
        {
            m_position = (ComponentPosition)getRootObject().getComponent("position");
            if (m_first)
            {
                getGameResource().getRenderScene().registerRenderableFirst(this, m_layer);
            }
            else
            {
                getGameResource().getRenderScene().registerRenderable(this, m_layer);
            }
        }

        public void render(Camera c)
        {
            if (m_effect == null)
            {
                // No vertex buffer - rendering nothing.
                return;
            }
            GameResource gr = getGameResource();
            GraphicsDevice gd = gr.getGraphicsDevice();

            Matrix parentTransform;
            if (m_position != null)
            {
                // The locked rotation is followed by a translation to the locked position.
                // Identity is used when the object has no position component.
                parentTransform = m_position.getLockRot() * Matrix.CreateTranslation(m_position.getLockPos());
            }
            else
            {
                parentTransform = Matrix.Identity;
            }

            m_effect.View = c.getView();
            m_effect.Projection = c.getProjection(gr.getRenderScene().getViewport().AspectRatio);
            m_effect.World = parentTransform;

            // Wrap addressing lets coordinates outside 0 to 1 tile the texture across the shape.
            gd.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            gd.SamplerStates[0].AddressV = TextureAddressMode.Wrap;

            gd.VertexDeclaration = m_vertexDeclaration;
            gd.Vertices[0].SetSource(m_vertexBuffer, 0, VertexPositionTexture.SizeInBytes);
            gd.Indices = m_indexBuffer;
            m_effect.Texture = m_texture;
            m_effect.TextureEnabled = true;

            m_effect.Begin();
            EffectPass pass = m_effect.CurrentTechnique.Passes[0];

            pass.Begin();

            // Every three indices form one triangle, hence the primitive count of m_indexCount /
            // 3.
            gd.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, m_vertexCount, 0, m_indexCount / 3);
            pass.End();
            m_effect.End();

            // Unbinds the buffers after drawing, so the device no longer holds this component's
            // buffers as its current source.
            gd.Vertices[0].SetSource(null, 0, 0);
            gd.Indices = null;
        }
    }
}
