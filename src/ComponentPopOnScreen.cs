/*
 * Moves its object out from a point and back, then deletes it. Each update sends the root object a
 * teleport to a point along a fixed angle from an offset, at a distance that follows a sine curve.
 * Config gives the speed, the angle in degrees, the min and max distance, and the offset vector.
 */
using Microsoft.Xna.Framework;
using System;

namespace ExcruciatingGuitarVoyage
{
    class ComponentPopOnScreen : GameComponent, IGameUpdateable
    {
        private float m_speed;
        private float m_angle;
        private float m_current;
        private float m_distMax;
        private float m_distMin;
        private Vector3 m_offset;
        private ComponentPosition m_posComp;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_speed = node.getNode("speed").getValueF();
            m_angle = MathHelper.ToRadians(node.getNode("angle").getValueF());
            m_distMax = node.getNode("max").getValueF();
            m_distMin = node.getNode("min").getValueF();
            m_offset = node.getVector();
        }

        public override void sendMessage(Message msg)
        {
            
        }

        public override void linkup()
        {
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
            getGameResource().getUpdateManager().addUpdatable(this);
            // Places the object at the max distance before its first frame.
            update(0);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void update(float dt)
        {
            m_current += dt * m_speed;
            // 1 - sin gives max at phase 0, min at π/2 and max again at π: with min 2 and max 10,
            // phase π/6 gives 2 + 8 × 0.5 = 6.
            float dist = m_distMin + ((m_distMax - m_distMin) * (float)(1.0 - System.Math.Sin(m_current)));
            // The angle runs from +Y toward +X, so 0 points up and 90 degrees points right.
            Vector3 targetPos = m_offset + new Vector3(dist * (float)System.Math.Sin(m_angle), dist * (float)System.Math.Cos(m_angle), 0f);

            getRootObject().sendMessage(new MessageTeleport(targetPos, m_angle));
            // This frame's teleport is sent before the delete mark, once the phase passes π.
            if (m_current > System.Math.PI)
            {
                getRootObject().markForDelete();
            }
        }
    }
}
