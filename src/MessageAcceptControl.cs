/*
 * Carries one game object reference, set at construction and read back through
 * getControlledObject.
 */
namespace ExcruciatingGuitarVoyage
{
    class MessageAcceptControl : Message
    {
        private GameObject m_controlledObject;

        public MessageAcceptControl(GameObject controlledObject)
        {
            m_controlledObject = controlledObject;
        }

        public GameObject getControlledObject()
        {
            return m_controlledObject;
        }
    }
}
