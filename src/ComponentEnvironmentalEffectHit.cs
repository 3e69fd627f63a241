/*
 * Applies an environmental effect of fire, electric or frozen to whatever touches this object. The
 * effect kind and an optional loop flag are read at initialisation. On contact, the other object
 * receives a MessageEnvironmental carrying them. On uncontact, it receives a
 * MessageEnvironmentalEndLoop.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentEnvironmentalEffectHit : GameComponent
    {
        private ComponentEnvironmentalEffect.State m_effect;
        private bool m_loop;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            String effect = node.getNode("effect").getValue();
            // The loop node is optional; without it m_loop keeps its default of false.
            if (node.getNode("loop") != null)
            {
                m_loop = node.getNode("loop").getValueB();
            }

            if (effect == "fire")
            {
                m_effect = ComponentEnvironmentalEffect.State.eFire;
            }
            else if (effect == "electric")
            {
                m_effect = ComponentEnvironmentalEffect.State.eElectric;
            }
            else
            {
                m_effect = ComponentEnvironmentalEffect.State.eFrozen;
            }
        }

        public override void sendMessage(Message msg)				// recieve a message
        {
            if (msg is MessageContact)
            {
                MessageContact m = (MessageContact)msg;
                GameObject other = (GameObject)m.getOther();

                other.sendMessage(new MessageEnvironmental(m_effect, null, m_loop));
            }

            if (msg is MessageUncontact)
            {
                MessageUncontact m = (MessageUncontact)msg;
                GameObject other = (GameObject)m.getOther();

                // The end-loop message is sent on every uncontact, even when m_loop is false.
                other.sendMessage(new MessageEnvironmentalEndLoop());
            }
        }
    }
}
