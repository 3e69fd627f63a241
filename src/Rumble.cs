/*
 * Plain data for one controller rumble: time left, which IController counts down by dt, and two
 * strengths that it sums.
 */
namespace ExcruciatingGuitarVoyage
{
    class Rumble
    {
        public Rumble(float timer, float amt, float lowAmt)
        {
            m_timer = timer;
            m_amt = amt;
            m_lowAmt = lowAmt;
        }

        public float m_timer;
        public float m_amt;
        public float m_lowAmt;
    }
}
