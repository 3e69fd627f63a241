/*
 * Plain data for an offered action: the owning object, a description, a key and a name, all set by
 * the constructor.
 */
using System;

namespace ExcruciatingGuitarVoyage
{
    class Action
    {
        public GameObject m_obj;
        public String m_description;
        public String m_key;
        public String m_name;

        public Action(GameObject o, String description, String key, String name)
        {
            m_obj = o;
            m_description = description;
            m_key = key;
            m_name = name;
        }
    }
}
