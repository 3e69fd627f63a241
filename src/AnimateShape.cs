/*
 * Builds one animated shape part from a DataNode: a placement transform, a LineShape outline,
 * named Animation tracks and, when texture nodes are present, a set of textures plus a single
 * textured quad held in GPU buffers. The constructor does all loading and buffer setup, so
 * renderTexture only binds that state, draws and unbinds. Callers look up tracks with
 * getAnimation, read corners through the shape transformed by m_transform, and pass a world matrix
 * and texture index to renderTexture. The quad, effect and declaration exist only for nodes with
 * textures; otherwise renderTexture returns without drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ExcruciatingGuitarVoyage
{
    class AnimateShape
    {
        public LineShape m_shape;

        // Texture Stuff
        private Vector2 m_textureScale;
        private VertexDeclaration m_vertexDeclaration;
        private VertexBuffer m_vertexBuffer;
        private IndexBuffer m_indexBuffer;
        private int m_vertexCount;

        /// <summary>
        /// Set to 6 when textures exist; the draw call derives its triangle count as 6 / 3 = 2.
        /// </summary>
        private int m_indexCount;

        private BasicEffect m_effect;

        private GameResource m_resource;

        public bool isEnabledByDefault()
        {
            return m_enableByDefault;
        }

        /// <summary>
        /// Rotation about Z followed by translation, built once in the constructor; getCorner
        /// applies it to the shape's corners.
        /// </summary>
        public Matrix m_transform = Matrix.Identity;
        private List<Texture2D> m_texture = new List<Texture2D>();

        /// <summary>
        /// Keyed by each animation node's name child; a repeated name replaces the earlier track.
        /// </summary>
        private Dictionary<string, Animation> m_animations = new Dictionary<string, Animation>();

        /// <summary>
        /// Stays true unless the node has an enabled child that says otherwise.
        /// </summary>
        private bool m_enableByDefault = true;

        public AnimateShape(GameResource resource, DataNode node)
        {
            m_resource = resource;

            if (node.getNode("enabled") != null)
            {
                m_enableByDefault = node.getNode("enabled").getValueB();
            }

            // The r child is in degrees; the rotation is applied first and then the move to the
            // node's vector, since XNA multiplies row vectors left to right. For r = 90 a point at
            // (1,0,0) goes to (0,1,0) before translation.
            m_transform = Matrix.CreateRotationZ(MathHelper.ToRadians(node.getNode("r").getValueF())) * Matrix.CreateTranslation(node.getVector());

            m_shape = new LineShape(resource, node);
            for (int i = 0, e = node.getNodeCount(); i < e; ++i)
            {
                if (node.getNode(i).getName() == "animation")
                {
                    m_animations[node.getNode(i).getNode("name").getValue()] = new Animation(node.getNode(i));
                }
            }

            // Texture loading and quad setup run only when at least one texture child exists;
            // m_effect stays null otherwise, which renderTexture checks.
            if (node.getNode("texture") != null)
            {
                for (int i = 0; i < node.getNodeCount(); ++i)
                {
                    if (node.getNode(i).getName() == "texture")
                    {
                        string tmp = node.getNode(i).getValue();
                        // A texture node may give its file as its own value or, when that is
                        // empty, in a filename child.
                        if (tmp == null || tmp == "")
                        {
                            tmp = node.getNode(i).getNode("filename").getValue();
                        }
                        // The name must contain a dot; everything from the first dot on is dropped
                        // and the rest is loaded from the data folder, so shape.png becomes
                        // data\shape.
                        tmp = tmp.Substring(0, tmp.IndexOf("."));
                        // Textures are kept in file order; the index passed to renderTexture
                        // selects from this list.
                        m_texture.Add(resource.getContentManager().Load<Texture2D>("data\\" + tmp));
                    }
                }
                // tx and ty are half-extents: with tx = 2 and ty = 1 the quad runs from (-2,-1) to
                // (2,1), four units wide and two high.
                m_textureScale = node.getVector("tx", "ty");

                m_vertexCount = 4;

                // Declaration
                GraphicsDevice device = resource.getGraphicsDevice();

                m_vertexBuffer = new VertexBuffer(device, typeof(VertexPositionTexture), m_vertexCount, BufferUsage.WriteOnly);
                m_indexBuffer = new IndexBuffer(device, typeof(ushort), 6, BufferUsage.WriteOnly);

                float z = 0.0f;

                // Define vertices of a quad.
                VertexPositionTexture[] vertices = new VertexPositionTexture[m_vertexCount];
                // Corners go counter-clockwise from bottom-left, with texture coordinate (0,0) at
                // the bottom-left corner and (1,1) at the top-right.
                vertices[0].Position = new Vector3(-m_textureScale.X, -m_textureScale.Y, z);
                vertices[0].TextureCoordinate = new Vector2(0.0f, 0.0f);

                vertices[1].Position = new Vector3(m_textureScale.X, -m_textureScale.Y, z);
                vertices[1].TextureCoordinate = new Vector2(1.0f, 0.0f);

                vertices[2].Position = new Vector3(m_textureScale.X, m_textureScale.Y, z);
                vertices[2].TextureCoordinate = new Vector2(1.0f, 1.0f);

                vertices[3].Position = new Vector3(-m_textureScale.X, m_textureScale.Y, z);
                vertices[3].TextureCoordinate = new Vector2(0.0f, 1.0f);

                m_vertexDeclaration = new VertexDeclaration(device, VertexPositionTexture.VertexElements);

                // Define indices.
                ushort[] indices = new ushort[6];
                // Two triangles, 0-1-3 and 1-2-3, share the diagonal from corner 1 to corner 3 and
                // together cover the quad.
                indices[0] = 0;
                indices[1] = 1;
                indices[2] = 3;
                indices[3] = 1;
                indices[4] = 2;
                indices[5] = 3;

                // Set vertex and index buffer data.
                m_vertexBuffer.SetData<VertexPositionTexture>(vertices);
                m_indexBuffer.SetData<ushort>(indices);

                m_indexCount = 6;

                // Create the effect used to draw the textured quad.
                m_effect = new BasicEffect(device, null);
            }
        }

        /// <summary>
        /// Returns null for an unknown name rather than throwing.
        /// </summary>
        public Animation getAnimation(string name)
        {
            if (m_animations.Keys.Contains(name))
            {
                return m_animations[name];
            }
            return null;
        }

        public Vector3 getCorner(VectorCharacter.Corners whichCorner)
        {
            return m_shape.getCorner(whichCorner, m_transform);
        }

        /// <summary>
        /// index must be a valid position in m_texture. Sampler addressing and cull mode are
        /// changed and left as set; only the vertex and index buffers are unbound at the end.
        /// </summary>
        public void renderTexture(Matrix model, Camera c, int index)
        {
            // Shapes without texture nodes have no effect, so they draw nothing here.
            if (m_effect == null || m_texture == null)
                return;

            GameResource resource = m_resource;
            GraphicsDevice device = resource.getGraphicsDevice();

            m_effect.View = c.getView();
            m_effect.Projection = c.getProjection(resource.getRenderScene().getViewport().AspectRatio);
            m_effect.World = model;

            // Clamp texture coordinates.
            device.SamplerStates[0].AddressU = TextureAddressMode.Clamp;
            // Clamping keeps samples at the quad's border from wrapping across to the opposite
            // edge of the texture.
            device.SamplerStates[0].AddressV = TextureAddressMode.Clamp;

            // Set the vertex declaration, vertex and index buffer.
            device.VertexDeclaration = m_vertexDeclaration;
            device.Vertices[0].SetSource(m_vertexBuffer, 0, VertexPositionTexture.SizeInBytes);
            device.Indices = m_indexBuffer;

            m_effect.Texture = m_texture[index];
            m_effect.TextureEnabled = true;

            // Culling is off so the quad shows from either side, which matters once the model
            // matrix turns it away from the camera.
            device.RenderState.CullMode = CullMode.None;

            m_effect.Begin();

            // Draw the sprite effect.
            EffectPass pass = m_effect.CurrentTechnique.Passes[0];
            pass.Begin();

            // Draws m_indexCount / 3 = 2 triangles from the four vertices.
            device.DrawIndexedPrimitives(PrimitiveType.TriangleList, 0, 0, m_vertexCount, 0, m_indexCount / 3);

            pass.End();

            m_effect.End();

            // Unset the vertex buffer object.
            device.Vertices[0].SetSource(null, 0, 0);

            // Unset the index buffer.
            device.Indices = null;
        }
    }
}
