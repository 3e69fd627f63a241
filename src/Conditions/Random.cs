/*
 * Condition that holds about half the time: it is true when the shared random generator's next
 * double exceeds 0.5.
 */
using System;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.Conditions
{
    class Random : ICondition
    {
        GameResource m_gameResource;
        public Random(GameResource gr)
        {
            m_gameResource = gr;
        }

        public bool isTrue()
        {
            if (m_gameResource.s_random.NextDouble() > 0.5)
            {
                return true;
            }

            return false;
        }
    }
}
