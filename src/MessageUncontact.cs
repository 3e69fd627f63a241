/*
 * Carries the other party of an ended physics contact and its Box2D Contact, both set at
 * construction and read through getters.
 */
using System;
using Box2D.XNA;

namespace ExcruciatingGuitarVoyage
{
    class MessageUncontact : Message
    {
        private Object m_other;
        private Contact m_contact;

        public MessageUncontact(Object other, Contact contact)
        {
            m_other = other;
            m_contact = contact;
        }

        public Object getOther()
        {
            return m_other;
        }
        public Contact getContact()
        {
            return m_contact;
        }
    }
}
