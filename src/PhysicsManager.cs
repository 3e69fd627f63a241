using System;
using Microsoft.Xna.Framework;
using Box2D.XNA;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Owns the physics world and passes its contacts on to the objects that touch. The world has no
    /// gravity; bodies opt in to it themselves.
    /// </summary>
    class PhysicsManager : IContactListener
    {
        /// <summary>
        /// Category bits of static bodies whose data names no category.
        /// </summary>
        public static ushort s_staticCategory = 2;

        private World m_world;

        public PhysicsManager()
        {
            m_world = new World(Vector2.Zero, true);
            m_world.ContactListener = this;
        }

        public World getWorld()
        {
            return m_world;
        }

        /// <summary>
        /// Contact messages are sent during the step, while the world is locked.
        /// </summary>
        public void update(float dt)
        {
            m_world.Step(dt, 8, 3);
        }

        /// <summary>
        /// Rotation only, about Z by the body's angle.
        /// </summary>
        public static Matrix getOrientationMatrix(Body body)
        {
            return Matrix.CreateRotationZ(body.Rotation);
        }

        /// <summary>
        /// Each body's object is told the other's; the contact carries an impulse only when neither
        /// fixture is a sensor.
        /// </summary>
        public void BeginContact(Contact contact)
        {
            Object a = contact.GetFixtureA().GetBody().GetUserData();
            Object b = contact.GetFixtureB().GetBody().GetUserData();
            bool impulse = !contact.GetFixtureA().IsSensor() && !contact.GetFixtureB().IsSensor();
            ((GameObject)a).sendMessage(new MessageContact(b, impulse));
            ((GameObject)b).sendMessage(new MessageContact(a, impulse));
        }

        public void EndContact(Contact contact)
        {
            Object a = contact.GetFixtureA().GetBody().GetUserData();
            Object b = contact.GetFixtureB().GetBody().GetUserData();
            ((GameObject)a).sendMessage(new MessageUncontact(b, contact));
            ((GameObject)b).sendMessage(new MessageUncontact(a, contact));
        }
    }
}
