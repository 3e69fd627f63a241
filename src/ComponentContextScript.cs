/*
 * Makes a game object an interaction spot for other objects. On contact it offers the toucher a
 * localised action prompt, plus an optional inventory-item prompt, and when the toucher presses
 * the action it queues a script. Prompts go out as MessageAddAction and are withdrawn with
 * MessageRemoveAction on uncontact, after a script is queued, and on unregister. Cutscene start
 * disables offering and running. Cutscene end re-enables both, as does an untrigger unless
 * ignore_untrigger is set, and an untrigger also re-offers the prompts to an object still
 * touching.
 */
using System;
using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage
{
    class ComponentContextScript : GameComponent
    {
        /// <summary>
        /// The object that prompts are re-sent to or removed from on untrigger and unregister. On
        /// contact it is set only while enabled and only if the other object's run_scripts value is
        /// 1; every enabled action press also sets it.
        /// </summary>
        GameObject m_touchObj;
        bool m_contact;
        String m_script;
        String m_description;
        String m_descriptionItem;
        String m_fallbackScript;
        bool m_ignoreUntrigger;
        bool m_enabled;
        String m_name;

        /// <summary>
        /// Maps the key carried by an action press to the script that key runs. A later key_script
        /// entry with the same key overwrites an earlier one.
        /// </summary>
        Dictionary<String, String> m_keyScripts = new Dictionary<String, String>();

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            // Fallback name sent with each prompt when the node has no name child.
            m_name = "(UNNAMED)";
            if (node.getNode("name") != null)
            {
                m_name = node.getNode("name").getValue();
            }
            // script and description are read without a null check. The optional children below
            // stay null when absent, which later code uses to skip the item prompt and the
            // fallback.
            m_script = node.getNode("script").getValue();
            m_description = node.getNode("description").getValue();
            if (node.getNode("description_item") != null)
            {
                m_descriptionItem = node.getNode("description_item").getValue();
            }
            if (node.getNode("fallback_script") != null)
            {
                m_fallbackScript = node.getNode("fallback_script").getValue();
            }
            if (node.getNode("ignore_untrigger") != null)
            {
                m_ignoreUntrigger = node.getNode("ignore_untrigger").getValueB();
            }

            for (int i = 0; i < node.getNodeCount(); ++i)
            {
                DataNode child = node.getNode(i);
                if(child.getName() == "key_script")
                {
                    m_keyScripts[child.getNode("key").getValue()] = child.getNode("script").getValue();
                }
            }

            m_enabled = true;
        }

        public override void unregisterAll()
        {
            if (m_touchObj != null
                && m_contact)
            {
                // Withdraws both prompts from an object still in contact, so neither outlives this
                // component.
                m_touchObj.sendMessage(new MessageRemoveAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_description).getText(), null));
                if (m_descriptionItem != null)
                {
                    // The item prompt is tagged "[[INVENTORY]]" while the base prompt carries
                    // null, so each removal names the prompt it matches.
                    m_touchObj.sendMessage(new MessageRemoveAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_descriptionItem).getText(), "[[INVENTORY]]"));
                }
            }
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageCutsceneStart)
            {
                m_enabled = false;
            }
            if (msg is MessageCutsceneEnd)
            {
                m_enabled = true;
            }

            if (msg is MessageContact)
            {
                // Contact is recorded even while disabled; only the prompts and the capture of
                // m_touchObj depend on m_enabled.
                m_contact = true;
                MessageContact m = (MessageContact)msg;
                GameObject obj = (GameObject)(m.getOther());
                if (m_enabled)
                {
                    obj.sendMessage(new MessageAddAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_description).getText(), null, m_name));
                    if (m_descriptionItem != null)
                    {
                        obj.sendMessage(new MessageAddAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_descriptionItem).getText(), "[[INVENTORY]]", m_name));
                    }

                    if (obj.getValue("run_scripts", 0) == 1)
                    {
                        m_touchObj = obj;
                    }
                }
            }

            if (msg is MessageUncontact)
            {
                // Forgetting the toucher stops untrigger and unregister from addressing an object
                // that has left.
                m_contact = false;
                m_touchObj = null;
                MessageUncontact m = (MessageUncontact)msg;
                GameObject obj = (GameObject)(m.getOther());
                obj.sendMessage(new MessageRemoveAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_description).getText(), null));
                if (m_descriptionItem != null)
                {
                    obj.sendMessage(new MessageRemoveAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_descriptionItem).getText(), "[[INVENTORY]]"));
                }
            }

            if (msg is MessageActionPress)
            {
                if (m_enabled)
                {
                    MessageActionPress m = (MessageActionPress)msg;
                    GameObject obj = m.getUser();
                    m_touchObj = obj;
                    bool done = false;
                    // A press without a key runs the main script. A keyed press runs that key's
                    // script, else the fallback, else nothing. Example: a key with no entry and no
                    // fallback queues nothing and leaves both prompts offered.
                    if (m.getKey() == null)
                    {
                        // Scripts are queued under this object's tag name rather than run
                        // immediately.
                        getGameResource().getScriptManager().queueScript(m_script, getRootObject().getTagName());
                        done = true;
                    }
                    else
                    {
                        String script = null;
                        m_keyScripts.TryGetValue(m.getKey(), out script);
                        if (script != null)
                        {
                            getGameResource().getScriptManager().queueScript(script, getRootObject().getTagName());
                            done = true;
                        }
                        else if (m_fallbackScript != null)
                        {
                            getGameResource().getScriptManager().queueScript(m_fallbackScript, getRootObject().getTagName());
                            done = true;
                        }
                    }

                    // Prompts are withdrawn only when a script was queued. m_enabled is left as it
                    // is, so the prompts come back only with a new contact or an untrigger.
                    if (done)
                    {
                        obj.sendMessage(new MessageRemoveAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_description).getText(), null));
                        if (m_descriptionItem != null)
                        {
                            obj.sendMessage(new MessageRemoveAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_descriptionItem).getText(), "[[INVENTORY]]"));
                        }
                    }
                    
                }
            }

            if (msg is MessageUntrigger)
            {
                // With ignore_untrigger set, untrigger messages change nothing here.
                if (!m_ignoreUntrigger)
                {
                    m_enabled = true;
                    if (m_touchObj != null
                        && m_contact)
                    {

                        //only re-send the message if the object was still in contact when untriggered
                        m_touchObj.sendMessage(new MessageAddAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_description).getText(), null, m_name));
                        if (m_descriptionItem != null)
                        {
                            m_touchObj.sendMessage(new MessageAddAction(getRootObject(), getGameResource().getLanguage().getLanguage(m_descriptionItem).getText(), "[[INVENTORY]]", m_name));
                        }
                    }
                }
            }
        }
    }
}
