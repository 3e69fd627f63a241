/*
 * Carries one string, which ComponentAnimOnHint passes to its texture component's setTexture.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class MessageNavHint : Message
    {
        private string m_node;

        public MessageNavHint(string node)
        {
            m_node = node;
        }

        public string getNode()
        {
            return m_node;
        }
    }
}
