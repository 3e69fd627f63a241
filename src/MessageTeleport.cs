/*
 * Carries a target position and an angle; ComponentPopOnScreen sends one on each update, with the
 * angle in radians.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class MessageTeleport : Message
    {
        private Vector3 m_position;
        private float m_angle;

        public MessageTeleport(Vector3 pos, float angle)
        {
            m_position = pos;
            m_angle = angle;
        }

        public float getAngle()
        {
            return m_angle;
        }

        public Vector3 getPosition()
        {
            return m_position;
        }
    }
}
