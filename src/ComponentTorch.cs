/*
 * Lights a torch when it gets a fire environmental message. The message puts the component on the
 * update list, and the next update takes it off again and does the lighting work. Lighting spawns
 * a fire object at the owner's position plus the configured offset, using a brighter variant when
 * "extra_light" is set. It then sends MessageTrigger to objects with the trigger tag and queues an
 * optional script. MessageUntrigger deletes the fire and marks the torch unlit, so it can be lit
 * again.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ExcruciatingGuitarVoyage
{
    class ComponentTorch : GameComponent, IGameUpdateable
    {
        private bool m_lit;
        private Vector3 m_offset;
        private ComponentPosition m_posComp;
        private string m_trigger;
        private GameObject m_fireObj;
        private string m_script;
        private bool m_extraLight;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_lit = false;
            // The offset is the node's own vector value. "trigger", "script" and "extra_light" are
            // optional and stay null or false when they are absent.
            m_offset = node.getVector();
            if (node.getNode("trigger")!=null)
            {
                m_trigger = node.getNode("trigger").getValue();
            }
            if (node.getNode("script") != null)
            {
                m_script = node.getNode("script").getValue();
            }
            if (node.getNode("extra_light") != null)
            {
                m_extraLight = node.getNode("extra_light").getValueB();
            }
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void linkup()
        {
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
        }

        public void update(float dt)
        {
            // Removing itself first makes this a one-shot callback. The component stays off the
            // update list until another fire message arrives.
            getGameResource().getUpdateManager().removeUpdatable(this);

            // m_lit keeps a second fire from spawning if update runs again while the torch is
            // already lit.
            if (!m_lit)
            {
                m_lit = true;
                String objectName = "Content\\Objects\\Object_fire.object";
                if (m_extraLight)
                {
                    objectName = "Content\\Objects\\Object_fire_el.object";
                }
                m_fireObj = getObjectManager().addObject(objectName);
                Vector3 pos = m_posComp.getPosition()+m_offset;
                // The teleport puts the new fire at the torch offset with angle 0.
                m_fireObj.sendMessage(new MessageTeleport(pos, 0));

                if (m_trigger!=null)
                {
                    List<GameObject> tagged = getObjectManager().getObjectsByTagName(m_trigger);
                    foreach(GameObject o in tagged)
                    {
                        o.sendMessage(new MessageTrigger());
                    }
                }

                if (m_script!=null)
                {
                    getGameResource().getScriptManager().queueScript(m_script, getRootObject().getTagName());
                }
            }
        }
        
        public override void sendMessage(Message msg)
        {
            if (msg is MessageEnvironmental)
            {
                MessageEnvironmental menv = (MessageEnvironmental)msg;
                // Other environmental states, and fire that arrives while the torch is already
                // lit, are ignored.
                if (menv.getType()==ComponentEnvironmentalEffect.State.eFire && !m_lit)
                {
                    getGameResource().getUpdateManager().addUpdatable(this);                
                }
            }
            if (msg is MessageUntrigger)
            {
                if (m_fireObj!=null)
                {
                    m_fireObj.markForDelete();
                    m_fireObj = null;
                }
                m_lit = false;
            }
        }
        
        

    }
}
