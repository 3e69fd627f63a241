/*
 * Batches thick 2D lines with rounded ends into one indexed triangle strip. Each drawLine call
 * writes eight vertices (a cap, a body and a cap) into a CPU-side array. render uploads the array,
 * draws every batched line with a circle texture in one call, and empties the batch.
 * calculateLineScalar converts thicknesses to screen pixels for the current camera; it should run
 * before the frame's drawLine calls, since they read the scalar it sets. The depth overload
 * spreads points out by depth before handing them to the flat one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class LineTool
    {
        /// <summary>
        /// Per line: two start-cap corners, four body corners (two at each end point) and two
        /// end-cap corners.
        /// </summary>
        private const int s_lineVertexCount = 8;
        /// <summary>
        /// The batch holds at most this many lines between render calls.
        /// </summary>
        private const int s_maxLines = 5000;
        private const int s_lineIndexCount = 12;
        /// <summary>
        /// Equals s_maxLines * s_lineIndexCount (5000 * 12). The highest vertex index, 39999, fits
        /// in a ushort.
        /// </summary>
        private const int s_indexBufferLength = 60000;

        private GameResource m_resource;
        private Texture2D m_circle;
        private BasicEffect m_effect;
        private DynamicVertexBuffer m_vertexBuffer;
        private IndexBuffer m_indexBuffer;
        private VertexDeclaration m_vertexDeclaration;
        private VertexPositionColorTexture[] m_vertices;
        private int m_vertexCount;

        /// <summary>
        /// World units per screen pixel, set by calculateLineScalar. Every thickness is multiplied
        /// by it.
        /// </summary>
        private float m_lineScalar = 1;
        
        /// <summary>
        /// When false the scalar stays 1, so thickness is measured in world units.
        /// </summary>
        private bool m_pixelThicknesses = true;

        public LineTool(GameResource gameResource)
        {
            m_resource = gameResource;
            m_circle = gameResource.getContentManager().Load<Texture2D>("gfx\\Circle");
            GraphicsDevice device = gameResource.getGraphicsDevice();
            m_effect = new BasicEffect(device, null);
            m_effect.World = Matrix.Identity;
            m_effect.TextureEnabled = true;
            m_effect.Texture = m_circle;
            m_effect.VertexColorEnabled = true;

            m_vertexDeclaration = new VertexDeclaration(device, VertexPositionColorTexture.VertexElements);

            m_vertices = new VertexPositionColorTexture[s_maxLines * s_lineVertexCount];
            int len = m_vertices.Length;
            Vector2 [] texCoords = new Vector2[s_lineVertexCount];
            // U runs from 1 to 0 across the width. V is 0 at the start cap, 0.5 along both body
            // rows and 1 at the end cap. The circle's two halves therefore round the ends, and its
            // middle row stretches along the body.
            texCoords[0] = new Vector2(1, 0);
            texCoords[1] = new Vector2(0, 0);
            texCoords[2] = new Vector2(1, 0.5f);
            texCoords[3] = new Vector2(0, 0.5f);
            texCoords[4] = new Vector2(1, 0.5f);
            texCoords[5] = new Vector2(0, 0.5f);
            texCoords[6] = new Vector2(1, 1);
            texCoords[7] = new Vector2(0, 1);
            // Z and texture coordinates never change per line, so they are filled once here.
            // drawLine writes only X, Y and colour.
            for (int i = 0; i < len; i++)
            {
                m_vertices[i].Position.Z = 0;
                m_vertices[i].TextureCoordinate = texCoords[i % s_lineVertexCount];
            }

            m_vertexBuffer = new DynamicVertexBuffer(device,
                typeof(VertexPositionColorTexture), m_vertices.Length, BufferUsage.WriteOnly);
            m_indexBuffer = new IndexBuffer(device, typeof(ushort), s_indexBufferLength, BufferUsage.WriteOnly);

            ushort [] indices = new ushort[s_indexBufferLength];
            ushort index = 0;
            int quadIndex = 0;
            for (int i = 0; i < s_indexBufferLength; i++)
            {
                indices[i] = index;
                // Vertices 0 and 7 of each line are written three times. The repeats form
                // zero-area triangles that join consecutive lines into one strip without drawing
                // anything between them, e.g. ...7,7,7,8,8,8,9...
                if (quadIndex == 0 || quadIndex == 7)
                {
                    indices[++i] = index;
                    indices[++i] = index;
                }
                index++;
                if (++quadIndex == s_lineVertexCount)
                {
                    quadIndex = 0;
                }
            }
            m_indexBuffer.SetData(indices);
        }

        public void calculateLineScalar(Camera c)
        {
            if (m_pixelThicknesses)
            {
                Viewport vp = m_resource.getRenderScene().getViewport();
                Matrix pp = c.getProjection(vp.AspectRatio);
                Matrix view = c.getView();

                // Projects a one-unit step along X to the screen. The pixel distance between the
                // two projections is how many pixels one world unit covers.
                Vector3 scaleTestA = vp.Project(new Vector3(1, 0, 0), pp, view, Matrix.Identity);
                Vector3 scaleTestB = vp.Project(new Vector3(0, 0, 0), pp, view, Matrix.Identity);
                float distance = (scaleTestA - scaleTestB).Length();
                if (distance != 0)
                {
                    // For example, 4 pixels per unit gives 0.25, so a thickness of 2 becomes 0.5
                    // units, which draws 2 pixels wide.
                    m_lineScalar = 1 / distance;
                }
                else
                {
                    // A zero distance would mean dividing by zero, so the scalar falls back to 1.
                    m_lineScalar = 1;
                }
            }
            else
            {
                m_lineScalar = 1;
            }
        }
        
        public void drawLine(float aX, float aY, float bX, float bY, float aZ, float bZ, float thickness, Color col)
        {
            Camera c = m_resource.getRenderScene().getCamera();
            // Points are shifted by the view translation (X added, Y subtracted), scaled, then
            // shifted back. The point whose shifted value is zero stays put, while other points
            // move away from it as depth grows.
            Vector3 camPos = c.getView().Translation;
            aX += camPos.X;
            aY -= camPos.Y;
            bX += camPos.X;
            bY -= camPos.Y;

            // Each unit of depth scales X by 0.45% and Y by 0.8%. For example, depth 100 turns a
            // shifted X of 10 into 14.5 and a shifted Y of 10 into 18.
            aX *= (1 + (aZ * 0.0045f));
            aY *= (1 + (aZ * 0.0080f));
            bX *= (1 + (bZ * 0.0045f));
            bY *= (1 + (bZ * 0.0080f));

            aX -= camPos.X;
            aY += camPos.Y;
            bX -= camPos.X;
            bY += camPos.Y;
            drawLine(aX, aY, bX, bY, thickness, col);
        }

        public void drawLine(float aX, float aY, float bX, float bY, float thickness, Color col)
        {
            thickness *= m_lineScalar;

            float dx = bX - aX;
            float dy = bY - aY;
            // The direction is scaled to half the thickness as d, and n is its perpendicular. For
            // example, a=(0,0), b=(10,0), thickness 2 and scalar 1 give d=(1,0) and n=(0,1). That
            // yields start caps at (-1,±1), body corners at (0,±1) and (10,±1), and end caps at
            // (11,±1).
            float lengthInverse = 1 / (float)Math.Sqrt(dx * dx + dy * dy);
            float normalScale = lengthInverse * thickness * 0.5f;
            dx *= normalScale;
            dy *= normalScale;
            float nx = -dy;
            float ny = dx;

            // Appends after the lines already batched this frame.
            int offset = m_vertexCount;
            m_vertices[offset].Position.X = aX - dx + nx;
            m_vertices[offset].Position.Y = aY - dy + ny;
            m_vertices[offset].Color = col;
            offset++;
            m_vertices[offset].Position.X = aX - dx - nx;
            m_vertices[offset].Position.Y = aY - dy - ny;
            m_vertices[offset].Color = col;
            offset++;
            m_vertices[offset].Position.X = aX + nx;
            m_vertices[offset].Position.Y = aY + ny;
            m_vertices[offset].Color = col;
            offset++;
            m_vertices[offset].Position.X = aX - nx;
            m_vertices[offset].Position.Y = aY - ny;
            m_vertices[offset].Color = col;
            offset++;
            m_vertices[offset].Position.X = bX + nx;
            m_vertices[offset].Position.Y = bY + ny;
            m_vertices[offset].Color = col;
            offset++;
            m_vertices[offset].Position.X = bX - nx;
            m_vertices[offset].Position.Y = bY - ny;
            m_vertices[offset].Color = col;
            offset++;
            m_vertices[offset].Position.X = bX + dx + nx;
            m_vertices[offset].Position.Y = bY + dy + ny;
            m_vertices[offset].Color = col;
            offset++;
            m_vertices[offset].Position.X = bX + dx - nx;
            m_vertices[offset].Position.Y = bY + dy - ny;
            m_vertices[offset].Color = col;
            offset++;
            m_vertexCount += s_lineVertexCount;
        }

        public void render(Camera c)
        {
            // With nothing batched, nothing is drawn.
            if (m_vertexCount == 0)
            {
                return;
            }

            // Uploads the whole array, including slots past m_vertexCount. Only the first
            // m_vertexCount vertices are drawn.
            m_vertexBuffer.SetData(m_vertices);
            GraphicsDevice device = m_resource.getGraphicsDevice();
            m_effect.View = c.getView();
            m_effect.Projection = c.getProjection(m_resource.getRenderScene().getViewport().AspectRatio);

            device.VertexDeclaration = m_vertexDeclaration;
            // Border addressing with a transparent border stops edge samples from wrapping onto
            // the circle's opposite side. Wrap mode is restored after drawing.
            device.SamplerStates[0].BorderColor = new Color(0, 0, 0, 0);
            device.SamplerStates[0].AddressU = TextureAddressMode.Border;
            device.SamplerStates[0].AddressV = TextureAddressMode.Border;
            device.SamplerStates[0].AddressW = TextureAddressMode.Border;
            device.Vertices[0].SetSource(m_vertexBuffer, 0, VertexPositionColorTexture.SizeInBytes);
            device.Indices = m_indexBuffer;
            m_effect.Begin();
            EffectPass pass = m_effect.CurrentTechnique.Passes[0];
            pass.Begin();
            // The primitive count is the number of indices used minus 2, as for any strip. One
            // line gives 12 - 2 = 10 triangles: six visible ones and four joining ones.
            device.DrawIndexedPrimitives(PrimitiveType.TriangleStrip, 0, 0,
                m_vertexCount, 0, m_vertexCount / s_lineVertexCount * s_lineIndexCount - 2);
            pass.End();
            m_effect.End();
            device.SamplerStates[0].AddressU = TextureAddressMode.Wrap;
            device.SamplerStates[0].AddressV = TextureAddressMode.Wrap;
            device.SamplerStates[0].AddressW = TextureAddressMode.Wrap;
            // Unbinds the buffers so later drawing does not pick them up.
            device.Vertices[0].SetSource(null, 0, 0);
            device.Indices = null;

            // Empties the batch, so the next frame's drawLine calls start from slot 0.
            m_vertexCount = 0;
        }
    }
}
