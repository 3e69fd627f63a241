using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /* A new message for the 'Game Event Messaging System' */
    class MessageNullifyEnvironmentalEffect : Message
    {
        /// <summary>
        /// Carries no data; the message type itself is the signal.
        /// </summary>
        public MessageNullifyEnvironmentalEffect()
        {
            
        }
    }

    /* A message used for updating level actions on colliding with a pickup etc. A bit of a hack for some problems. */
    class MessageAddAction : Message
    {
        GameObject m_obj;
        String m_description;
        String m_key;
        String m_name;
        /// <summary>
        /// Plain holder: the values are fixed at construction and only read back through the
        /// getters.
        /// </summary>
        public MessageAddAction(GameObject obj, String description, String key, String name)
        {
            m_description = description;
            m_obj = obj;
            m_key = key;
            m_name = name;
        }

        public GameObject getObject()
        {
            return m_obj;
        }

        public String getName()
        {
            return m_name;
        }
        public String getKey()
        {
            return m_key;
        }
        public String getDescription()
        {
            return m_description;
        }
    }
}
