namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// The counterpart of MessageAddAction; the receiver matches the action on object and key.
    /// </summary>
    class MessageRemoveAction : Message
    {
        private GameObject m_obj;
        private string m_key;

        public MessageRemoveAction(GameObject obj, string description, string key)
        {
            m_obj = obj;
            m_key = key;
        }

        public GameObject getObject()
        {
            return m_obj;
        }

        public string getKey()
        {
            return m_key;
        }
    }
}
