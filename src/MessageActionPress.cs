namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Sent to the object whose action was pressed; a null key is the plain action.
    /// </summary>
    class MessageActionPress : Message
    {
        private GameObject m_user;
        private string m_key;

        public MessageActionPress(GameObject user, string key)
        {
            m_user = user;
            m_key = key;
        }

        public GameObject getUser()
        {
            return m_user;
        }

        public string getKey()
        {
            return m_key;
        }
    }
}
