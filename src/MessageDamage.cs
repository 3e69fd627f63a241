/*
 * Carries a damage amount and the human player it is credited to; getDamage and getPlayer return
 * them as given.
 */
namespace ExcruciatingGuitarVoyage
{
    class MessageDamage : Message
    {
        private float m_amt = 0.0f;
        private ComponentHumanPlayer m_humanBlame = null;

        public MessageDamage(float amt, ComponentHumanPlayer fromPlayer)
        {
            m_amt = amt;
            m_humanBlame = fromPlayer;
        }

        public float getDamage()
        {
            return m_amt;
        }

        public ComponentHumanPlayer getPlayer()
        {
            return m_humanBlame;
        }
    }
}
