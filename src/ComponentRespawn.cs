using System;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /* The Dead, and the Dying */

    /* An object that might have died in game, sends a contact message on touched by a disco/trigger. */
    class ComponentRespawn : GameComponent, IGameUpdateable
    {
        String m_node;
        GameObject m_respawnObj;

        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_node = node.getNode("node").getValue();
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        /// <summary>
        /// Registered only after a dying object touches this one, and removed again after one
        /// respawn.
        /// </summary>
        public void update(float dt)
        {
            if (getGameResource().getPostProcess().isFaded() == true)
            {
                // The target is looked up when the fade completes, so its position at that moment
                // is used.
                GameObject target = getObjectManager().getObjectByTagName(m_node);
                ComponentPosition p = (ComponentPosition)target.getComponent("position"); //expensive, but will only occur at the fade
                Vector3 pos = p.getPosition();       

                m_respawnObj.sendMessage(new MessageTeleport(pos, 0.0f));
                // Fades back in after the teleport, so the move happens while the screen is dark.
                getGameResource().getPostProcess().setFadeTarget(1.0f);

                
                getGameResource().getUpdateManager().removeUpdatable(this);
            }
        }


        public override void sendMessage(Message msg)
        {
            //an object which "could" be a respawn enabled object has touched us.. check below as a formality
            if (msg is MessageContact)
            {
                
                MessageContact messageContact = (MessageContact)msg;
                GameObject other = (GameObject)messageContact.getOther();
                
                /* run_scripts is set to 1, if the object is dying */
                int run_scripts = other.getValue("run_scripts", 0);

                // Only objects with run_scripts set to 1 are respawned. A later contact before the
                // fade ends replaces the stored object.
                if (run_scripts == 1)
                {
                    m_respawnObj = other;
                    /* start a fade game event */
                    getGameResource().getPostProcess().setFadeTarget(0.0f);

                    getGameResource().getUpdateManager().addUpdatable(this);
                }
                //else might be the other in which case, do nothing at all.....
            }

        }
    }
}
