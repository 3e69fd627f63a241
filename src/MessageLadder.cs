/*
 * Two messages with the same boolean payload, so a receiver can tell ladder contact from reaching
 * the ladder top by the message type alone.
 */
namespace ExcruciatingGuitarVoyage
{
    class MessageLadder : Message
    {
        private bool m_onLadder;
        public MessageLadder(bool ladder)
        {
            m_onLadder = ladder;
        }

        public bool isLadder()
        {
            return m_onLadder;
        }
    }

    class MessageLadderTop : Message
    {
        private bool m_onLadder;
        public MessageLadderTop(bool ladder)
        {
            m_onLadder = ladder;
        }

        public bool isLadder()
        {
            return m_onLadder;
        }
    }
}
