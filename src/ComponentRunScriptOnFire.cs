/*
 * Runs a named script when its object is hit by fire. Only a MessageEnvironmental of type eFire
 * counts. Each such message queues another instance of the activation script with the root
 * object's tag name as caller, so repeated fire messages start repeated runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage
{
    class ComponentRunScriptOnFire : GameComponent
    {
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_scriptActivate = node.getNode("script_activate").getValue();
            // Read here but never used.
            m_scriptDeactivate = node.getNode("script_deactivate").getValue();
        }

        /// <summary>
        /// Nothing is registered with any manager, so there is nothing to remove.
        /// </summary>
        public override void unregisterAll()
        {
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageEnvironmental)
            {
                MessageEnvironmental me = (MessageEnvironmental)msg;
                if (me.getType() == ComponentEnvironmentalEffect.State.eFire)
                {
                    getGameResource().getScriptManager().queueScript(m_scriptActivate, getRootObject().getTagName());
                }
            }
        }

        string m_scriptActivate;
        string m_scriptDeactivate;
    }
}
