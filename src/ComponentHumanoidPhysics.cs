using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Moves a character's physics body from the control input it is sent: walking, jumping,
    /// falling and climbing ladders. It also turns the character and picks its animation.
    /// </summary>
    class ComponentHumanoidPhysics : GameComponent, IGameUpdateable
    {
        private ComponentPhysicsBody m_physics;
        private ComponentAnimate m_animate;
        private float m_speed;
        private float m_gravity;
        private float m_jumpSpeed;

        /// <summary>
        /// The last stick and jump press received. The stick is kept until the next control
        /// message, which is why a zero stick is sent when control moves on.
        /// </summary>
        private Vector2 m_stick;
        private bool m_jump;

        private int m_faceDir;
        private bool m_onLadder;
        private bool m_enabled;
        private bool m_animationDisabled;

        /// <summary>
        /// Non-sensor objects being touched. One entry per contact, so an object touched by
        /// several fixtures stays until the last of them lets go.
        /// </summary>
        private List<GameObject> m_touching = new List<GameObject>();

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            // Walk and climb speed, gravity and jump speed are in world units per second; each
            // has a default when the data leaves it out.
            m_speed = 10.0f;
            if (node.getNode("speed") != null)
            {
                m_speed = node.getNode("speed").getValueF();
            }
            m_gravity = 40.0f;
            if (node.getNode("gravity") != null)
            {
                m_gravity = node.getNode("gravity").getValueF();
            }
            m_jumpSpeed = 15.0f;
            if (node.getNode("jump") != null)
            {
                m_jumpSpeed = node.getNode("jump").getValueF();
            }
            m_enabled = true;
        }

        public override void linkup()
        {
            m_physics = (ComponentPhysicsBody)getRootObject().getComponent("physics_body");
            m_animate = (ComponentAnimate)getRootObject().getComponent("animate");
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void setAnimationDisabled(bool disabled)
        {
            m_animationDisabled = disabled;
        }

        /// <summary>
        /// While disabled the body is left still and does not update, so it does not write its
        /// position over the object's, and whoever disabled it can place the object.
        /// </summary>
        public void setEnabled(bool enabled)
        {
            m_enabled = enabled;
            if (!enabled)
            {
                m_physics.setVelocity(Vector2.Zero);
                getGameResource().getUpdateManager().removeUpdatable(m_physics);
            }
            else
            {
                getGameResource().getUpdateManager().addUpdatable(m_physics);
            }
        }

        /// <summary>
        /// Standing means touching a non-sensor object whose body lies below this one (+Y is
        /// down).
        /// </summary>
        private bool isStanding()
        {
            foreach (GameObject go in m_touching)
            {
                ComponentPhysicsBody other = (ComponentPhysicsBody)go.getComponent("physics_body");
                if (other.getPosition().Y > m_physics.getPosition().Y)
                {
                    return true;
                }
            }
            return false;
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageControlInfo)
            {
                IControlInfo info = ((MessageControlInfo)msg).getControlInfo();
                m_stick = info.getStickStatus(0);
                if (info.pressedThisFrame(Control.eActionJump))
                {
                    m_jump = true;
                }

                // Only a change of walking direction turns the character.
                int dir = m_faceDir;
                if (m_stick.X > 0)
                {
                    dir = 1;
                }
                if (m_stick.X < 0)
                {
                    dir = -1;
                }
                if (dir != m_faceDir)
                {
                    m_faceDir = dir;
                    getRootObject().sendMessage(new MessageFace(dir));
                }
            }
            if (msg is MessageContact)
            {
                MessageContact mc = (MessageContact)msg;
                // Only contacts without a sensor carry an impulse, and only those can be stood on.
                if (mc.hasImpulse())
                {
                    m_touching.Add((GameObject)mc.getOther());
                }
            }
            if (msg is MessageUncontact)
            {
                m_touching.Remove((GameObject)((MessageUncontact)msg).getOther());
            }
            if (msg is MessageLadder)
            {
                m_onLadder = ((MessageLadder)msg).isLadder();
                if (!m_onLadder)
                {
                    stopClimb();
                }
            }
            // Reaching the top ends the climb; leaving the top changes nothing.
            if (msg is MessageLadderTop && ((MessageLadderTop)msg).isLadder())
            {
                m_onLadder = false;
                stopClimb();
            }
        }

        /// <summary>
        /// Drops the climbing speed so the character does not fly on when it leaves the ladder.
        /// </summary>
        private void stopClimb()
        {
            Vector2 vel = m_physics.getVelocity();
            vel.Y = 0;
            m_physics.setVelocity(vel);
        }

        public void update(float dt)
        {
            if (!m_enabled)
            {
                return;
            }

            bool standing = isStanding();
            Vector2 vel = m_physics.getVelocity();
            vel.X = m_stick.X * m_speed;
            if (m_onLadder)
            {
                // No gravity on a ladder; stick up (positive Y) climbs towards -Y.
                vel.Y = -m_stick.Y * m_speed;
                if (standing && vel.Y > 0)
                {
                    // Climbing down stops on the ground, as landing does.
                    vel.Y = 0;
                }
            }
            else if (standing)
            {
                if (m_jump)
                {
                    vel.Y = -m_jumpSpeed;
                }
                else if (vel.Y > 0)
                {
                    // Landing: the ground stops the fall, but a jump already under way goes on.
                    vel.Y = 0;
                }
            }
            else
            {
                vel.Y += m_gravity * dt;
            }
            // A jump press counts only on the update right after it.
            m_jump = false;
            m_physics.setVelocity(vel);

            if (m_animate != null && !m_animationDisabled)
            {
                m_animate.setBodyVelocity(vel);
                if (m_onLadder)
                {
                    m_animate.setAnimation("climb");
                }
                else if (!standing)
                {
                    m_animate.setAnimation("jump");
                }
                else if (vel.X != 0)
                {
                    m_animate.setAnimation("walk");
                }
                else
                {
                    m_animate.setAnimation("idle");
                }
            }
        }
    }
}
