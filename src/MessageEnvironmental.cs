namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Applies a fire, electric or frozen effect. The sender may be null; a looping effect lasts
    /// until MessageEnvironmentalEndLoop.
    /// </summary>
    class MessageEnvironmental : Message
    {
        private ComponentEnvironmentalEffect.State m_type;
        private GameObject m_sender;
        private bool m_loop;

        public MessageEnvironmental(ComponentEnvironmentalEffect.State type, GameObject sender, bool loop)
        {
            m_type = type;
            m_sender = sender;
            m_loop = loop;
        }

        public ComponentEnvironmentalEffect.State getType()
        {
            return m_type;
        }

        public GameObject getSender()
        {
            return m_sender;
        }

        public bool isLoop()
        {
            return m_loop;
        }
    }
}
