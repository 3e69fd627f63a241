/*
 * Animates a lever arm and fires a trigger once the lever has been pulled. A touching object is
 * offered a "Use lever" action, and pressing that action switches the lever on. While the lever is
 * on, each update moves m_interp from 0 toward 1, which takes about one second of dt. The arm pose
 * is written into a second position component, placed relative to the first one as a pivot. When
 * the swing is complete, every object with the trigger tag gets one MessageTrigger.
 * MessageUntrigger swings the lever back and offers the action again.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentLever : GameComponent, IGameUpdateable
    {
        private int m_inputPosition;
        private int m_outputPosition;
        private ComponentPosition m_posCompIn;
        private ComponentPosition m_posCompOut;
        /// <summary>
        /// Arm length from the pivot and the half-swing in radians. The arm sweeps from -0.5 to
        /// +0.5 rad.
        /// </summary>
        private float m_length = 1.5f;
        private float m_angle = 0.5f;
        private bool m_on;
        private bool m_done;
        private float m_interp;
        private string m_trigger;

        private GameObject m_touchObj;
        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_inputPosition = node.getNode("in_pos").getValueI();
            m_outputPosition = node.getNode("out_pos").getValueI();
            m_trigger = node.getNode("trigger").getValue();
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);            
        }
        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            m_posCompIn  = (ComponentPosition)getRootObject().getComponent("position",m_inputPosition);
            m_posCompOut = (ComponentPosition)getRootObject().getComponent("position", m_outputPosition);
        }
        public override void sendMessage(Message msg)
        {
            if (msg is MessageContact)
            {
                MessageContact mcontact = (MessageContact)msg;
                GameObject go = (GameObject)mcontact.getOther();
                if (!m_on)
                {
                    go.sendMessage(new MessageAddAction(getRootObject(), "Use lever", null, "lever"));
                }
                // The toucher is remembered even while the lever is on, so an untrigger can offer
                // the action again to whoever is still in contact.
                m_touchObj = go;
            }
            if (msg is MessageUncontact)
            {
                MessageUncontact muncontact = (MessageUncontact)msg;
                GameObject go = (GameObject)muncontact.getOther();
                go.sendMessage(new MessageRemoveAction(getRootObject(),"Use lever",null));
                m_touchObj = null;
            }
            if (msg is MessageActionPress)
            {
                // The sound plays only on the press that switches the lever from off to on.
                // Repeated presses while it is on are silent.
                if (!m_on)
                {
                    getGameResource().getAudioManager().playAndDispose("lever");
                }
                m_on = true;
                MessageActionPress mpress = (MessageActionPress)msg;
                GameObject u = mpress.getUser();
                u.sendMessage(new MessageRemoveAction(getRootObject(),"Use lever",null));
            }
            if (msg is MessageUntrigger)
            {
                if (m_on)
                {
                    m_on = false;
                    // Clearing m_done lets the next full swing send the trigger again.
                    m_done = false;
                    if (m_touchObj!=null)
                    {
                        m_touchObj.sendMessage(new MessageAddAction(getRootObject(), "Use lever",null, "lever"));
                    }
                }
            }
        }
        public void update(float dt)
        {
            if (m_on)
            {
                if (m_interp<1)
                {
                    m_interp+=dt;
                }
                else if (!m_done)
                {
                    m_done = true;
                    List<GameObject> tagged = getObjectManager().getObjectsByTagName(m_trigger);
                    foreach(GameObject o in tagged)
                    {
                        o.sendMessage(new MessageTrigger());
                    }
                }
            }
            else
            {
                // While off, the arm swings back at the same rate, and the clamp stops it at 0.
                if (m_interp>0)
                {
                    m_interp-=dt;
                }
            }

            m_interp = MathHelper.Clamp(m_interp, 0, 1);

            // Maps m_interp to an angle: 0 gives -0.5, 0.5 gives 0 and 1 gives 0.5.
            float ang = -m_angle + m_angle*2*m_interp;

            // Places the arm end relative to the pivot. At angle 0 the offset is (0, -1.5, 0); at
            // -0.5 it is about (-0.72, -1.32, 0).
            Vector3 pos = m_posCompIn.getPosition() + new Vector3((float)Math.Sin(ang), -(float)Math.Cos(ang), 0) * m_length;

            m_posCompOut.setPosition(pos);
            // A Z rotation of 90° plus the swing angle turns the output's X axis to (-sin a, cos
            // a), so that axis points from the arm end back toward the pivot.
            m_posCompOut.setMatrix(Matrix.CreateRotationZ(MathHelper.ToRadians(90)+ang));
        }
    }
}
