using System;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Sent when a physics contact begins; other is the object now touched, and impulse tells whether
    /// both sides are solid rather than sensors.
    /// </summary>
    class MessageContact : Message
    {
        private Object m_other;
        private bool m_impulse;

        public MessageContact(Object other, bool impulse)
        {
            m_other = other;
            m_impulse = impulse;
        }

        public Object getOther()
        {
            return m_other;
        }

        public bool hasImpulse()
        {
            return m_impulse;
        }
    }
}
