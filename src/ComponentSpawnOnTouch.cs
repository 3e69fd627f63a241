using System;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Adds an object at this object's position when an object whose "run_scripts" value is 1
    /// touches it; with "once" only the first time. Staying in contact spawns only once.
    /// </summary>
    class ComponentSpawnOnTouch : GameComponent, IGameUpdateable
    {
        private bool m_once;
        private bool m_done;
        private bool m_touched;
        private String m_object;

        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_object = node.getNode("object").getValue();
            if (node.getNode("once") != null)
            {
                m_once = node.getNode("once").getValueB();
            }
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        /// <summary>
        /// Registered only from sendMessage, so this runs for a single frame and unregisters itself.
        /// </summary>
        public void update(float dt)
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
            Vector3 pos = ((ComponentPosition)getRootObject().getComponent("position")).getPosition();
            GameObject spawned = getObjectManager().addObject("Content\\Objects\\" + m_object);
            spawned.sendMessage(new MessageTeleport(pos, 0));
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageContact)
            {
                GameObject o = (GameObject)((MessageContact)msg).getOther();
                if (!m_touched && o.getValue("run_scripts", 0) == 1 && (!m_once || !m_done))
                {
                    // Spawning is deferred to update, as the torch does, instead of adding an
                    // object inside the physics step.
                    getGameResource().getUpdateManager().addUpdatable(this);
                    m_done = true;
                    m_touched = true;
                }
            }
            if (msg is MessageUncontact)
            {
                GameObject o = (GameObject)((MessageUncontact)msg).getOther();
                if (o.getValue("run_scripts", 0) == 1)
                {
                    m_touched = false;
                }
            }
        }
    }
}
