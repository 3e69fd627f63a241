/*
 * Queues a configured script under its object's tag name each time the object receives a trigger
 * message, or only on the first trigger when the once flag is set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentRunScriptOnTrigger : GameComponent
    {
        bool m_once;
        bool m_done;
        String m_script;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_once = node.getNode("once").getValueB();
            m_done = false;
            m_script = node.getNode("script").getValue();
        }

        public override void unregisterAll()
        {
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageTrigger)
            {
                // m_done is set on every run but checked only when m_once is true, and nothing
                // here resets it.
                if (!m_once || !m_done)
                {
                    getGameResource().getScriptManager().queueScript(m_script, getRootObject().getTagName());
                    m_done = true;
                }
            }
        }
    }
}
