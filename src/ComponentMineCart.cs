/*
 * Moves a cart along chains of track nodes, carrying a rider and placing two wheel objects. A
 * contact offers a "Use cart" action. Pressing it, or a navigation hint, starts the ride, disables
 * the rider's humanoid physics and plays a looping sound. Each update interpolates between the
 * current node and the next one in the travel direction, tilts the cart toward the slope and
 * changes speed with it. At a track's end the cart moves onto a connected track, or releases the
 * rider and turns around.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentMineCart : GameComponent, IGameUpdateable
    {
        private ComponentMineTrack m_track;
        private float m_speed;
        private float m_offset;
        private float m_transOffset;

        private string m_trackTag;

        /// <summary>
        /// Index of the node the cart is leaving; m_amt is the fraction of the way to the next node
        /// in direction m_dir, which is 1 or -1.
        /// </summary>
        private int m_posIndex;
        private float m_amt;

        private int m_dir;
        
        /// <summary>
        /// Smoothed tilt in radians, eased toward each segment's slope angle in update.
        /// </summary>
        private float m_ang;

        private float m_minSpeed = 15;

        /// <summary>
        /// The carried object, or null; transport only picks up a new one while this is null.
        /// </summary>
        private GameObject m_transporting;

        private bool m_active;
        /// <summary>
        /// With reverse set, a cart that turns around keeps moving back, and stops only when it
        /// turns around at index 0.
        /// </summary>
        private bool m_reverse;

        private String m_useScript;

        private Cue m_cue;

        /// <summary>
        /// Cleared during cutscenes, which stops the action being offered or pressed; a cart
        /// already moving keeps moving.
        /// </summary>
        private bool m_enabled;

        private ComponentPosition m_posComp;
        private ComponentPosition m_posCompWheelA;
        private ComponentPosition m_posCompWheelB;
        private Vector3 m_wheelOffsetA;
        private Vector3 m_wheelOffsetB;
        private float m_wheelAng;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_trackTag = node.getNode("track").getValue();

            m_wheelOffsetA = node.getVector("ax","ay","az");
            m_wheelOffsetB = node.getVector("bx", "by", "bz");

            m_posIndex = 0;
            m_amt = 0;
            m_dir = 1;

            // Negative offsets along the cart's tilted local Y axis, added to the track point for
            // the cart body and for the carried object.
            m_offset = -1.8f;
            m_transOffset = -3.2f;
            
            m_speed = m_minSpeed;

            m_active = false;

            if (node.getNode("reverse") != null)
            {
                m_reverse = node.getNode("reverse").getValueB();
            }

            if (node.getNode("use_script") != null)
            {
                m_useScript = node.getNode("use_script").getValue();
            }

            m_enabled = true;
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");

            // Position components 1 and 2 are the two wheels, which update moves along with the
            // cart.
            m_posCompWheelA = (ComponentPosition)getRootObject().getComponent("position", 1);
            m_posCompWheelB = (ComponentPosition)getRootObject().getComponent("position", 2);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);

            if (m_cue != null && m_cue.IsPlaying)
            {
                m_cue.Stop(AudioStopOptions.AsAuthored);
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

            // The action is offered only while the cart is idle and not disabled by a cutscene;
            // losing contact always withdraws it.
            if (msg is MessageContact && !m_active && m_enabled)
            {
                MessageContact msgContact = (MessageContact)msg;
                GameObject other = (GameObject)msgContact.getOther();
                other.sendMessage(new MessageAddAction(getRootObject(), "Use cart", null, "cart"));
            }
            if (msg is MessageUncontact)
            {
                MessageUncontact msgUncontact = (MessageUncontact)msg;
                GameObject other = (GameObject)msgUncontact.getOther();
                other.sendMessage(new MessageRemoveAction(getRootObject(), "Use cart", null));
            }

            // A press takes the pressing user as rider, starts the cart, queues the optional use
            // script and restarts the loop sound after stopping any playing cue.
            if (msg is MessageActionPress && m_enabled)
            {
                MessageActionPress msgAction = (MessageActionPress)msg;
                GameObject other = msgAction.getUser();

                other.sendMessage(new MessageRemoveAction(getRootObject(), "Use cart", null));
                transport(other.getTagName());

                m_active = true;

                if (m_useScript != null)
                {
                    getGameResource().getScriptManager().queueScript(m_useScript, getRootObject().getTagName());
                }


                if (m_cue != null && m_cue.IsPlaying)
                {
                    m_cue.Stop(AudioStopOptions.AsAuthored);
                }
                m_cue = getGameResource().getAudioManager().playAndDispose("cartloop", m_posComp.getPosition());
                    
            }

            // A navigation hint names the rider by tag and does the same as a press, without
            // checking m_enabled.
            if (msg is MessageNavHint)
            {
                MessageNavHint msgNav = (MessageNavHint)msg;

                string tag = msgNav.getNode();

                GameObject other = getObjectManager().getObjectByTagName(tag);

                other.sendMessage(new MessageRemoveAction(getRootObject(), "Use cart", null));
                transport(tag);
                

                m_active = true;

                if (m_useScript != null)
                {
                    getGameResource().getScriptManager().queueScript(m_useScript, getRootObject().getTagName());
                }

                if (m_cue != null && m_cue.IsPlaying)
                {
                    m_cue.Stop(AudioStopOptions.AsAuthored);
                }
                m_cue = getGameResource().getAudioManager().playAndDispose("cartloop", m_posComp.getPosition());
            }

        }

        public void transport(String name)
        {
            // Does nothing while already carrying someone, or when the name is null or matches no
            // object; the rider's humanoid physics is turned off while update places it directly.
            if (m_transporting == null && name != null)
            {
                m_transporting = getObjectManager().getObjectByTagName(name);

                if (m_transporting != null)
                {
                    ComponentHumanoidPhysics physicsComponent = (ComponentHumanoidPhysics)m_transporting.getComponent("humanoid_physics");
                    physicsComponent.setEnabled(false);
                }
            }
        }

        public void release()
        {
            // Teleports the rider to where the cart last placed it, with angle 0, turns its
            // physics back on and withdraws the action.
            if (m_transporting != null)
            {
                ComponentPosition posComponent = (ComponentPosition)m_transporting.getComponent("position");
                ComponentHumanoidPhysics physicsComponent = (ComponentHumanoidPhysics)m_transporting.getComponent("humanoid_physics");

                m_transporting.sendMessage(new MessageTeleport(posComponent.getPosition(), 0f));
                physicsComponent.setEnabled(true);
                
                m_transporting.sendMessage(new MessageRemoveAction(getRootObject(), "Use cart", null));

                m_transporting = null;
            }
        }

        public void update(float dt)
        {
            if (m_track == null)
            {
                GameObject trackObj = getObjectManager().getObjectByTagName(m_trackTag);

                m_track = (ComponentMineTrack)trackObj.getComponent("mine_track");

                return;
            }

            if (m_cue != null && m_cue.IsPlaying)
            {
                getGameResource().getAudioManager().apply3D(m_cue, m_posComp.getPosition());
            }

            List<GameObject> list = m_track.getList();

            if (list == null || list.Count == 0) return;

            GameObject a = list[m_posIndex];
            GameObject b = null;

            ComponentPosition compA = (ComponentPosition)a.getComponent("position");
            ComponentPosition compB = null;

            // b is the next node in the travel direction; it stays null past either end of the
            // list, which sends control to the track-change branch below.
            if(list.Count > m_posIndex + m_dir)
            {
                if (m_posIndex == 0 && m_dir == -1)
                {
                }
                else
                {
                    b = list[m_posIndex + m_dir];
                    compB = (ComponentPosition)b.getComponent("position");
                }
            }

            if (a != null && b != null)
            {
                Vector3 dir = compB.getPosition() - compA.getPosition();
                float len = dir.Length();

                if (m_active)
                {
                    // m_amt advances by distance over segment length: speed 15 with dt 0.1 on a
                    // segment of length 5 adds 0.3.
                    m_amt = m_amt + (dt / len) * m_speed;
                    m_wheelAng += m_speed * dt * m_dir * 0.5f;
                }

                ComponentPosition p = (ComponentPosition)getRootObject().getComponent("position");

                // Using |dx| and multiplying dy by m_dir gives the slope as seen in the travel
                // direction, kept within ±π/2.
                float rAng = (float)Math.Atan2(dir.Y * m_dir, Math.Abs(dir.X));
                // Eases toward the target at a rate of 5 per second: with dt 0.02 the gap closes
                // by 10% that frame.
                m_ang += (rAng - m_ang) * dt * 5f;

                p.setMatrix(Matrix.CreateRotationZ(m_ang));

                Vector3 newOff = Vector3.Transform(new Vector3(0, m_offset, 0), Matrix.CreateRotationZ(m_ang));

                // The cart is placed by blending the two node positions by m_amt and adding the
                // tilted offset, sent as a teleport with the tilt angle.
                getRootObject().sendMessage(
                    new MessageTeleport(
                        compA.getPosition() * (1 - m_amt) + compB.getPosition() * m_amt + newOff
                        , m_ang));

                if (m_transporting != null)
                {
                    Vector3 transOff = Vector3.Transform(new Vector3(0, m_transOffset, 0), Matrix.CreateRotationZ(m_ang));

                    ComponentPosition transPos = (ComponentPosition)m_transporting.getComponent("position");
                    transPos.setMatrix(Matrix.CreateRotationZ(m_ang));
                    transPos.setPosition(compA.getPosition() * (1 - m_amt) + compB.getPosition() * m_amt + transOff);
                }

                Vector3 wheelLoc = Vector3.Transform(m_wheelOffsetA, Matrix.CreateRotationZ(m_ang));
                m_posCompWheelA.setMatrix(Matrix.CreateRotationZ(m_wheelAng + m_ang));
                m_posCompWheelA.setPosition(
                    compA.getPosition() * (1 - m_amt) + compB.getPosition() * m_amt + wheelLoc);


                Vector3 wheelLoc2 = Vector3.Transform(m_wheelOffsetB, Matrix.CreateRotationZ(m_ang));
                m_posCompWheelB.setMatrix(Matrix.CreateRotationZ(m_wheelAng + m_ang));
                m_posCompWheelB.setPosition(
                    compA.getPosition() * (1 - m_amt) + compB.getPosition() * m_amt + wheelLoc2);
                

                // Overflow carries into later segments: m_amt 1.3 becomes 0.3, with m_posIndex
                // stepped once along m_dir.
                while (m_amt > 1)
                {
                    m_amt -= 1;
                    m_posIndex += m_dir;
                }

                // Slope w is dy / |dx|, or 0 for a vertical segment. Speed changes by 20·w per
                // second, then keeps 99.5% each update, never dropping below m_minSpeed. Example:
                // w 0.5, dt 0.1 and speed 15 give 16 × 0.995 = 15.92.
                float w = 0;

                if (dir.X != 0)
                {
                    w = dir.Y / Math.Abs(dir.X);
                }
                m_speed += w * dt * 20;
                m_speed *= 0.995f;

                if (m_speed < m_minSpeed)
                {
                    m_speed = m_minSpeed;
                }
            }
            else
            {
                bool changeTrack = false;
                // Going forward, the cart enters the connected track at its first node; no
                // connection means it has reached the end.
                if (m_dir == 1)
                {
                    GameObject o = m_track.getConnection();

                    if (o == null)
                    {
                        changeTrack = true;
                    }
                    else
                    {
                        m_track = (ComponentMineTrack)o.getComponent("mine_track");
                        m_posIndex = 0;
                        m_amt = 0;
                    }
                }
                else
                {
                    changeTrack = true;

                    // Going backward, every mine_track is searched for one whose connection is the
                    // current track, and that track is entered at its last node. With several
                    // matches the last one found wins; with none the cart turns around.
                    List<GameComponent> comps = getObjectManager().getComponentsByComponentName("mine_track");
                    ComponentMineTrack current = m_track;

                    foreach (GameComponent c in comps)
                    {
                        ComponentMineTrack track = (ComponentMineTrack)c;


                        if (track.getConnection() != null && track.getConnection().getComponent("mine_track") == current)
                        {
                            changeTrack = false;
                            m_track = track;
                            m_posIndex = track.getList().Count - 1;
                            m_amt = 0;
                        }
                    }
                }

                // Turning around releases the rider, reverses m_dir and resets speed; the cart
                // stops and its sound ends unless reverse is set and m_posIndex is not 0.
                if (changeTrack)
                {
                    release();
                    m_dir = -1 * m_dir;
                    m_speed = m_minSpeed;

                    if (!m_reverse || m_posIndex == 0)
                    {
                        m_active = false;

                        if (m_cue != null && m_cue.IsPlaying)
                        {
                            m_cue.Stop(AudioStopOptions.AsAuthored);
                        }
                        
                    }
                }
            }
        }
    }
}
