/*
 * Flies a physics body toward a target object named by navigation hints, tilting it with its
 * velocity, and turns it into a burning wreck on an impact contact. linkup fetches the body and
 * position and registers for updates, and unregisterAll stops the blade loop and deregisters. Each
 * update steers with unit impulses, adds random jitter and an upward push, feeds an "Effect" value
 * to the blade cue and spawns fire now and then. Setting should_crash to false halves the speed
 * and turns off the jitter, tilt, effect, fire and crash.
 */
using Microsoft.Xna.Framework;
using System;
using Box2D.XNA;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentHelicopter : GameComponent, IGameUpdateable
    {
        /// <summary>
        /// Scales the desired velocity toward a target. With no target, it scales the opposing
        /// velocity before that vector is normalised.
        /// </summary>
        private float m_speed = 32.0f;
        private ComponentPhysicsBody m_physBod;
        private ComponentPosition m_pos;
        /// <summary>
        /// This is null until a navigation hint names a target, and a crash resets it to null on
        /// every update from then on.
        /// </summary>
        private GameObject m_targetNode;
        private bool m_isMoving = true;
        private bool m_crashed = false;
        private float m_angle = 0;
        /// <summary>
        /// Seconds until the next fire spawn. It starts at 0, so the first spawn happens on the
        /// first update that has a target.
        /// </summary>
        private float m_fireSpawn;
        private bool m_doneCrash = false;
        private Cue m_bladeCue;
        /// <summary>
        /// Fed to the blade cue's "Effect" variable and kept within 0 to 100. It rises by 5 per
        /// second while flying to a target and by 10 per second after a crash.
        /// </summary>
        private float m_effect = 0;
        private bool m_shouldCrash;
        private ComponentParticleManager m_compPartMan;
        
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_compPartMan = (ComponentParticleManager)getObjectManager().getComponentsByComponentName("particle_manager")[0];
            m_shouldCrash = true;
            if (node.getNode("should_crash") != null)
            {
                m_shouldCrash = node.getNode("should_crash").getValueB();
            }

            if (!m_shouldCrash)
            {
                m_speed *= 0.5f;
            }
        }

        /// <summary>
        /// Returns false with no target. Otherwise it returns true while the target was more than 5
        /// units away at the last update.
        /// </summary>
        public bool isMoving()
        {
            if (m_targetNode == null)
                return false;

            return m_isMoving;
        }

        public override void sendMessage(Message msg)				// recieve a message
        {
            if (msg is MessageNavHint)
            {
                MessageNavHint m = (MessageNavHint) msg;
                // "#MUTE#" and "#FREEZE#" are reserved hint strings; any other string is looked up
                // as a target tag name.
                if (m.getNode() == "#MUTE#")
                {
                    // cut the cue
                    if (m_bladeCue != null && m_bladeCue.IsPlaying)
                    {
                        m_bladeCue.Stop(AudioStopOptions.AsAuthored);
                        m_bladeCue = null;
                    }
                }
                else if (m.getNode() == "#FREEZE#")
                {
                    // Velocity is zeroed only once; later updates keep applying impulses.
                    m_physBod.setVelocity(Vector2.Zero);
                }
                else
                {
                    m_targetNode = getObjectManager().getObjectByTagName(m.getNode());
                    m_isMoving = true;
                }
            }

            if (msg is MessageContact)
            {
                // Only contacts that carry an impulse cause a crash; plain touches do not.
                if (((MessageContact)msg).hasImpulse() && m_shouldCrash)
                {
                    m_crashed = true;
                }
            }

            if (msg is MessageTrigger)
            {
                // The blade loop starts on a trigger message, not at creation, and MessagePause
                // and MessageUnpause act on this cue.
                m_bladeCue = getGameResource().getAudioManager().playAndDispose("heli_loop");
            }

            if (msg is MessagePause)
            {
                if (m_bladeCue != null)
                {
                    if (m_bladeCue.IsPlaying)
                        m_bladeCue.Pause();
                }
            }

            if (msg is MessageUnpause)
            {
                if (m_bladeCue != null)
                {
                    if (m_bladeCue.IsPaused)
                        m_bladeCue.Resume();
                }
            }
        }

        public override void linkup()
        {
            m_physBod = (ComponentPhysicsBody)getRootObject().getComponent("physics_body");
            m_pos = (ComponentPosition)getRootObject().getComponent("position");
            getGameResource().getUpdateManager().addUpdatable(this);
        }
        
        public override void unregisterAll()
        {
            if (m_bladeCue != null && m_bladeCue.IsPlaying)
                m_bladeCue.Stop(AudioStopOptions.AsAuthored);
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        private void spawnExp()
        {
            if (m_shouldCrash)
            {
                GameObject fire = getObjectManager().addObject(@"Content\Objects\Object_fire.object");
                // Places the fire within ±3 units horizontally and 0 to 2 units up, then 3 units
                // left. Example: random values 0.75 and 0.5 give an offset of (1.5, 1, 0), so the
                // fire lands at position + (-1.5, 1, 0).
                Vector3 offset = new Vector3((float)(getGameResource().s_random.NextDouble() - 0.5) * 6f, (float)getGameResource().s_random.NextDouble() * 2, 0);
                Vector3 posFire = m_pos.getPosition() + offset + new Vector3(-3, 0, 0);
                fire.sendMessage(new MessageTeleport(posFire, 0));
                fire.sendMessage(new MessageTrigger());
            }
        }

        public void update(float dt)
        {
            if (m_crashed)
            {
                m_targetNode = null;
            }
            else
            {
                Vector2 vel = m_physBod.getVelocity();
                // Atan2(X, Y) is the velocity's angle from the +Y axis, and scaling by 0.3 limits
                // the tilt. The next line eases m_angle toward it by a dt fraction per update.
                // Example: velocity (1,1) gives π/4 * 0.3 ≈ 0.236 rad.
                float angleTarg = (float)Math.Atan2(vel.X, vel.Y) * 0.3f;
                m_angle += (angleTarg - m_angle) * dt;

                if (!m_shouldCrash)
                    m_angle = 0;

                m_physBod.getBody().Rotation = m_angle;
            }

            // With no target, this points against the current velocity, so the body brakes.
            Vector2 additionalMove = -m_physBod.getVelocity() * m_speed;

            if (m_targetNode != null)
            {
                ComponentPosition comp = (ComponentPosition)m_targetNode.getComponent("position");

                Vector3 move = comp.getPosition() - m_pos.getPosition();
                // The helicopter counts as moving while more than 5 units from the target. Within
                // 1 unit the offset is not normalised, so the desired speed shrinks: an offset of
                // length 0.5 gives 0.5 * 32 = 16.
                if (move.Length() > 5)
                {
                    m_isMoving = true;
                }
                else
                {
                    m_isMoving = false;
                }
                if (move.Length() > 1)
                {
                    move.Normalize();
                }
                
                Vector2 move2 = new Vector2(move.X, move.Y) * m_speed;
                Vector2 vel = m_physBod.getVelocity();
                // The steering direction is the gap between the desired and the current velocity.
                additionalMove = move2 - vel;
            }
            
            // Normalising gives each update's steering impulse a magnitude of 1, whatever the
            // error; a zero vector is left as it is.
            if (additionalMove.Length() > 0)
            {
                additionalMove.Normalize();
            }

            // Random jitter reaches up to ±1 horizontally and ±4 vertically on each update.
            Vector2 random = new Vector2((float)(getGameResource().s_random.NextDouble() - 0.5) * 2, (float)(getGameResource().s_random.NextDouble() - 0.5) * 8);
            if (!m_shouldCrash)
                random = Vector2.Zero;
            
            if (!m_crashed)
            {
                m_physBod.getBody().ApplyImpulse(additionalMove, m_physBod.getBody().GetWorldCenter());
                m_physBod.getBody().ApplyImpulse(random, m_physBod.getBody().GetWorldCenter());

                if (m_effect < 100 && m_targetNode != null)
                    m_effect += dt * 5;
            }
            else
            {
                // After a crash there is no steering or jitter, and velocity decays by 0.5% on
                // each update.
                m_physBod.getBody().SetLinearVelocity(m_physBod.getVelocity() * 0.995f);
                if (m_effect < 100)
                    m_effect += dt * 10;
            }

            if (m_crashed || m_targetNode != null)
            {
                // An upward impulse of 0.5 is applied while flying to a target and also after a
                // crash.
                m_physBod.getBody().ApplyImpulse(new Vector2(0, 0.5f), m_physBod.getBody().GetWorldCenter());
            }

            m_effect = MathHelper.Clamp(m_effect, 0, 100);

            if (!m_shouldCrash)
                m_effect = 0;

            if (m_bladeCue != null)
            {
                if (m_bladeCue.IsPlaying)
                    m_bladeCue.SetVariable("Effect", m_effect);
            }

            m_fireSpawn -= dt;
            // Fire spawns every 1 to 2 seconds, but only while flying to a target and not crashed.
            if (m_fireSpawn < 0 && !m_crashed && m_targetNode != null)
            {
                m_fireSpawn = (float)(getGameResource().s_random.NextDouble() * 1 + 1);
                spawnExp();

                if (m_shouldCrash)
                    getGameResource().getAudioManager().playAndDispose("explode");
            }

            // m_doneCrash makes the three fires, the crash sound and the flash object appear only
            // on the first update after a crash.
            if (m_crashed && !m_doneCrash)
            {
                spawnExp();
                spawnExp();
                spawnExp();

                getGameResource().getAudioManager().playAndDispose("crash");
                getObjectManager().addObject(@"Content\Objects\Object_flash.object");

                m_doneCrash = true;
            }
        }
    }
}
