/*
 * Deletes its game object a set time after a trigger message, fading an optional alpha component
 * during the countdown. The delay comes from data, and the instant flag can start the countdown at
 * once. linkup registers for updates and finds the alpha component, and each update subtracts
 * elapsed time once the countdown is triggered.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentDelayedDestroyOnTrigger : GameComponent, IGameUpdateable
    {
        float m_delay;
        float m_startDelay;
        bool m_triggered;

        ComponentAlpha m_compAlpha;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_startDelay = m_delay = node.getNode("delay").getValueF();

            if (node.getNode("instant") != null)
            {
                m_triggered = node.getNode("instant").getValueB();
            }
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            m_compAlpha = (ComponentAlpha)getRootObject().getComponent("alpha");
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageTrigger)
            {
                m_triggered = true;
            }
        }

        /// <summary>
        /// Fraction of the delay left: a delay of 2 after 0.5 seconds gives 1.5 / 2 = 0.75.
        /// </summary>
        public float getDecay()
        {
            return m_delay / m_startDelay;
        }

        public void update(float dt)
        {
            if (m_triggered)
            {
                m_delay -= dt;
                
                if(m_compAlpha != null)
                {
                    m_compAlpha.setAlpha(getDecay());
                }
                
                // The root object is only marked here; the object manager's removeMarked later
                // unregisters and drops it.
                if (m_delay < 0)
                {
                    getRootObject().markForDelete();
                }
            }
        }
    }
}
