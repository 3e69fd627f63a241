/*
 * Draws a textured rectangle over a level area with a soft edge by stacking nine offset copies.
 * Its corners and texture name come from the data node. linkup registers it in the level render
 * layer and unregisterAll removes it. render sets alpha blending, draws the copies, then sets
 * destination blend back to One.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentLightMap : GameComponent, IGameRenderable
    {
        private Vector2 m_topLeft;
        private Vector2 m_botRight;
        private Vector2 m_midPoint;
        private Vector3 m_size;
        private Texture2D m_texture;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_topLeft = node.getVector("x1", "y1");
            m_botRight = node.getVector("x2", "y2");
            m_midPoint = (m_topLeft + m_botRight) / 2;
            // m_size holds half the width and height, with Z as 2/2 = 1. Example: corners (0,0)
            // and (10,4) give a midpoint of (5,2) and a size of (5,2,1).
            m_size = new Vector3(m_botRight - m_topLeft, 2) / 2;
            String texture = node.getNode("name").getValue();
            // The name must contain a '.', and everything from the first '.' onward is dropped, so
            // "light.png" loads Data\light.
            texture = texture.Substring(0, texture.IndexOf("."));
            m_texture = gameResource.getContentManager().Load<Texture2D>(@"Data\" + texture);
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, (int)GameResource.RenderLayers.eLevel_layer);
        }

        public override void linkup()
        {
            getGameResource().getRenderScene().registerRenderableFirst(this, (int)GameResource.RenderLayers.eLevel_layer);
        }

        public void render(Camera c)
        {
            // With an inverse-source-alpha destination, each copy is alpha-blended over what is
            // already drawn.
            getGameResource().getGraphicsDevice().RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            getGameResource().getGraphicsDevice().RenderState.AlphaSourceBlend = Blend.SourceAlpha;

            // One opaque copy sits at the centre, four half-alpha copies are shifted 0.5 along
            // each axis, and four quarter-alpha copies are shifted 0.3 diagonally.
            getGameResource().drawSquare(m_midPoint, 0, m_size, c, m_texture, new Color(255, 255, 255, 255));
            getGameResource().drawSquare(m_midPoint + new Vector2(0.5f, 0), 0, m_size, c, m_texture, new Color(255, 255, 255, 128));
            getGameResource().drawSquare(m_midPoint + new Vector2(-0.5f, 0), 0, m_size, c, m_texture, new Color(255, 255, 255, 128));
            getGameResource().drawSquare(m_midPoint + new Vector2(0, 0.5f), 0, m_size, c, m_texture, new Color(255, 255, 255, 128));
            getGameResource().drawSquare(m_midPoint + new Vector2(0, -0.5f), 0, m_size, c, m_texture, new Color(255, 255, 255, 128));

            getGameResource().drawSquare(m_midPoint + new Vector2(0.3f, 0.3f), 0, m_size, c, m_texture, new Color(255, 255, 255, 64));
            getGameResource().drawSquare(m_midPoint + new Vector2(-0.3f, 0.3f), 0, m_size, c, m_texture, new Color(255, 255, 255, 64));
            getGameResource().drawSquare(m_midPoint + new Vector2(0.3f, -0.3f), 0, m_size, c, m_texture, new Color(255, 255, 255, 64));
            getGameResource().drawSquare(m_midPoint + new Vector2(-0.3f, -0.3f), 0, m_size, c, m_texture, new Color(255, 255, 255, 64));
            
            // Destination blend is reset to One once the copies are drawn.
            getGameResource().getGraphicsDevice().RenderState.DestinationBlend = Blend.One;
            getGameResource().getGraphicsDevice().RenderState.AlphaSourceBlend = Blend.SourceAlpha;
        }
    }
}
