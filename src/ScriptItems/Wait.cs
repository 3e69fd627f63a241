namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Holds the script for "time" seconds while the game goes on. Reset restarts the time, so a
    /// wait reached again by a jump waits in full.
    /// </summary>
    class Wait : IScriptItem
    {
        private float m_time;
        private float m_timeLeft;

        public Wait(DataNode n)
        {
            m_time = n.getNode("time").getValueF();
        }

        public override void reset()
        {
            m_timeLeft = m_time;
        }

        public override void run(float dt)
        {
            m_timeLeft -= dt;
        }

        public override bool isComplete()
        {
            return m_timeLeft <= 0;
        }

        public override bool shouldUpdateGame()
        {
            return true;
        }
    }
}
