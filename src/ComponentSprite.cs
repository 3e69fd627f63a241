using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Draws one textured quad, "sx" and "sy" from its centre, at the object's position on its
    /// layer; the texture can be swapped by name.
    /// </summary>
    class ComponentSprite : GameComponent, IGameRenderable
    {
        private Texture2D m_texture;
        private Vector3 m_size;
        private int m_layer;
        private ComponentPosition m_posComp;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            setSprite(node.getNode("texture").getValue());
            m_size = new Vector3(node.getVector("sx", "sy"), 1);
            m_layer = node.getNode("layer").getValueI();
        }

        public override void linkup()
        {
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
            getGameResource().getRenderScene().registerRenderable(this, m_layer);
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, m_layer);
        }

        /// <summary>
        /// Loads as ComponentTexture.setTexture does: the name up to its first '.' under "Data\".
        /// </summary>
        public void setSprite(string textureName)
        {
            textureName = textureName.Substring(0, textureName.IndexOf("."));
            m_texture = getGameResource().getContentManager().Load<Texture2D>("Data\\" + textureName);
        }

        public void render(Camera c)
        {
            Vector3 pos = m_posComp.getLockPos();
            getGameResource().drawSquare(new Vector2(pos.X, pos.Y), 0, m_size, c, m_texture, Color.White);
        }
    }
}
