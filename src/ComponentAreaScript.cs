/*
 * Queues a script when something enters this area and an "unscript" when it leaves. Entry and exit
 * come either from contact messages or from direct trigger and untrigger messages. Both script
 * names are read from the data node, and every script is queued with the root object's tag name.
 * Contacts count only when the other object has run_scripts set to 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentAreaScript : GameComponent
    {
        private string m_script;
        private string m_unscript;
        /// <summary>
        /// A single flag covers the whole area, so the two scripts always alternate. While it is
        /// set, further qualifying contacts queue nothing, and the first qualifying uncontact runs
        /// the unscript even if other objects are still touching.
        /// </summary>
        private bool m_touched = false;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_script = node.getNode("script").getValue();
            m_unscript = node.getNode("unscript").getValue();
        }

        public override void unregisterAll()
        {

        }

        public override void sendMessage(Message msg)				// recieve a message
        {
            if (msg is MessageContact && !m_touched)
            {
                MessageContact m = (MessageContact)msg;
                GameObject obj = (GameObject)m.getOther();
                // Objects without a run_scripts value default to 0 and are ignored.
                int trigger = obj.getValue("run_scripts", 0);
                if (trigger == 1)
                {
                    getGameResource().getScriptManager().queueScript(m_script, getRootObject().getTagName());
                    m_touched = true;
                }
            }

            if (msg is MessageUncontact && m_touched)
            {
                MessageUncontact m = (MessageUncontact)msg;
                GameObject obj = (GameObject)m.getOther();
                int trigger = obj.getValue("run_scripts", 0);
                if (trigger == 1)
                {
                    getGameResource().getScriptManager().queueScript(m_unscript, getRootObject().getTagName());
                    m_touched = false;
                }
            }

            // Trigger messages skip the run_scripts check but share the same flag, so they also
            // respect the alternation.
            if (msg is MessageTrigger && !m_touched)
            {
                getGameResource().getScriptManager().queueScript(m_script, getRootObject().getTagName());
                m_touched = true;
            }

            if (msg is MessageUntrigger && m_touched)
            {
                getGameResource().getScriptManager().queueScript(m_unscript, getRootObject().getTagName());
                m_touched = false;
            }
        }
    }
}
