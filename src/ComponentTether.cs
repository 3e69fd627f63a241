/*
 * Moves its object toward a target object plus a fixed offset at up to 18 units per second,
 * playing a pulley sound while it travels. The offset is read at initialisation, and a navigation
 * hint chooses the target and plays a swish. Each update sets the position directly rather than
 * going through physics. linkup registers for updates and fetches the position component;
 * unregisterAll deregisters and stops any playing loop.
 */
using System;
using Box2D.XNA;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
namespace ExcruciatingGuitarVoyage
{
    class ComponentTether : GameComponent, IGameUpdateable
    {
        private float m_speed = 18.0f;
        /// <summary>
        /// The target stays set after arrival, so the object keeps following it on every update.
        /// </summary>
        private GameObject m_targObj;
        private Vector3 m_offset;
        private ComponentPosition m_movePos;
        private Cue m_loop;
        
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            // This is the offset from the target's position at which this object settles.
            m_offset = node.getVector();
        }
        
        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            m_movePos = (ComponentPosition)getRootObject().getComponent("position");
        }
        
        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
            if(m_loop != null)
            {
                if(m_loop.IsPlaying)
                    m_loop.Stop(AudioStopOptions.AsAuthored);
            }
        }
        
        public override void sendMessage(Message msg)				// recieve a message
        {
            if(msg is MessageNavHint)
            {
                MessageNavHint m = (MessageNavHint)msg;
                string node = m.getNode();
                m_targObj = getObjectManager().getObjectByTagName(node);

                // play the sound of the tether moving 
                getGameResource().getAudioManager().playAndDispose("rope_swish");
            }
        }
        
        public void update(float dt)
        {
            if (m_targObj != null)
            {
                ComponentPosition comPos = (ComponentPosition)m_targObj.getComponent("position");
                // Beyond one unit, each step moves at full speed. Within one unit the raw offset
                // is used, so the approach slows. Example: 0.5 remaining at dt = 1/60 moves 0.5 *
                // 18 / 60 = 0.15.
                Vector3 move = comPos.getPosition() + m_offset - m_movePos.getPosition();
                bool far = move.Length() > 1;
                if (far)
                {
                    move.Normalize();
                }
                
                m_movePos.setPosition(m_movePos.getPosition() + move * dt * m_speed);

                // Far means the target was more than one unit away before normalising. The loop
                // is started once per trip and then kept, not restarted every frame.
                if (m_loop == null && far)
                {
                    m_loop = getGameResource().getAudioManager().playAndDispose("pulley_loop");
                }

                // Stopping and clearing the cue on arrival lets a later far trip start a fresh
                // loop.
                if (!far && m_loop != null)
                {
                    if (m_loop.IsPlaying)
                        m_loop.Stop(AudioStopOptions.AsAuthored);
                    m_loop = null;
                }
            }
            else
            {
                // end the loop 
                if (m_loop != null)
                {
                    if (m_loop.IsPlaying)
                        m_loop.Stop(AudioStopOptions.AsAuthored);
                    m_loop = null;
                }
            }
        }
    }
}
