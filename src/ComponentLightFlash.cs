/*
 * Draws a fading square at its object's position on render layer 5. One timer drives both the fade
 * and the removal of the object once "time" has passed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// A short light: a square on the light pass whose alpha falls from 1 to 0 over "time" seconds,
    /// after which the object deletes itself.
    /// </summary>
    class ComponentLightFlash : GameComponent, IGameUpdateable, IGameRenderable
    {
        private float m_time;
        private float m_timer;
        private float m_size;
        private Texture2D m_texture;
        private ComponentPosition m_posComp;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_time = node.getNode("time").getValueF();
            m_size = node.getNode("size").getValueF();
            string texture = node.getNode("texture").getValue();
            // The texture name is cut at its first dot and loaded from the Data folder, because
            // content assets are named without extensions.
            m_texture = gameResource.getContentManager().Load<Texture2D>("Data\\" + texture.Substring(0, texture.IndexOf(".")));
        }

        public override void linkup()
        {
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
            getGameResource().getUpdateManager().addUpdatable(this);
            // The layer must match the one used in unregisterAll, or the renderable would not be
            // removed.
            getGameResource().getRenderScene().registerRenderable(this, 5);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
            getGameResource().getRenderScene().deregisterRenderable(this, 5);
        }

        public void update(float dt)
        {
            m_timer += dt;
            if (m_timer >= m_time)
            {
                getRootObject().markForDelete();
            }
        }

        public void render(Camera c)
        {
            // For example, time 0.5 and timer 0.125 give alpha 0.75, drawn as 191. The clamp holds
            // it at 0 once the timer passes time before the object is deleted.
            float alpha = MathHelper.Clamp(1.0f - m_timer / m_time, 0, 1);
            getGameResource().drawSquare(m_posComp.getLockPos(), 0, m_size, c, m_texture, new Color(255, 255, 255, (byte)(alpha * 255)));
        }
    }
}
