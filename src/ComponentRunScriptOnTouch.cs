/*
 * Queues a script when an object whose "run_scripts" value is 1 touches the owner, passing the
 * owner's tag name to the script manager. m_touched blocks a repeat until that object leaves
 * contact, and "once" limits the script to a single run in total. Cutscene start and end messages
 * disable and re-enable the component.
 */
using System;

namespace ExcruciatingGuitarVoyage
{
    class ComponentRunScriptOnTouch:GameComponent
    {
        private bool m_once;
        private bool m_done;
        private String m_script;

        private bool m_touched;

        private bool m_enabled;

        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_once = node.getNode("once").getValueB();
            m_done = false;
            m_script = node.getNode("script").getValue();
            m_enabled = true;
        }

        public override void unregisterAll()
        {
        }        

        public override void sendMessage(Message msg)
        {
            if (msg is MessageCutsceneEnd)
            {
                m_enabled = true;
            }
            if (msg is MessageCutsceneStart)
            {
                m_enabled = false;
            }
            if (msg is MessageContact)
            {
                // A contact that arrives during a cutscene is ignored and is not recorded as a
                // touch.
                if (m_enabled && !m_touched)
                {
                    MessageContact mcontact = (MessageContact)msg;
                    GameObject o = (GameObject)mcontact.getOther();
                    int runScripts = o.getValue("run_scripts", 0);
                    if (runScripts==1)
                    {
                        // With "once" false the script runs again on each new contact. With "once"
                        // true, m_done blocks every run after the first.
                        if (!m_once || !m_done)
                        {
                            getGameResource().getScriptManager().queueScript(m_script, getRootObject().getTagName());
                            m_done = true;
                            m_touched = true;
                        }
                    }
                }
            }
            if (msg is MessageUncontact)
            {
            MessageUncontact mcontact = (MessageUncontact)msg;
                GameObject o = (GameObject)mcontact.getOther();
                int runScripts = o.getValue("run_scripts", 0);
                if (runScripts==1)
                {
                    // The touch flag is cleared on any qualifying uncontact, even while the
                    // component is disabled.
                    m_touched = false;
                }

            }
        }

    }
}
