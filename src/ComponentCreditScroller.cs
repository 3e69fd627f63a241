/*
 * Scrolls its object down on each update and, once the object has moved below minus the configured
 * size, queues the configured script a single time.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentCreditScroller : GameComponent, IGameUpdateable
    {
        /// <summary>
        /// World units per unit of dt: at 0.13, Y goes from 0 to below -10 after about 77 units of
        /// dt.
        /// </summary>
        private float m_speed = 0.13f;
        private ComponentPosition m_posComp;
        private float m_size;
        private string m_script;
        /// <summary>
        /// Set when the script is queued so it is queued only once; the object keeps scrolling
        /// afterwards.
        /// </summary>
        private bool m_run;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_size = node.getNode("size").getValueF();
            m_script = node.getNode("script").getValue();
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void update(float dt)
        {
            Vector3 pos = m_posComp.getPosition();
            pos.Y = pos.Y - (dt * m_speed);
            m_posComp.setPosition(pos);

            if (pos.Y < -m_size && m_run == false)
            {
                m_run = true;
                getGameResource().getScriptManager().queueScript(m_script, null);
            }
        }
    }
}
