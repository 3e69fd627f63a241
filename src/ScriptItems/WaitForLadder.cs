namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Holds the script while the object tagged "target" climbs: it completes once the object's
    /// ladder climber has been on a ladder and is off it again. The game keeps updating meanwhile.
    /// </summary>
    class WaitForLadder : IScriptItem
    {
        private string m_target;
        private bool m_reached;
        private GameResource m_gameResource;

        public WaitForLadder(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_target = n.getNode("target").getValue();
        }

        public override void reset()
        {
            m_reached = false;
        }

        public override bool isComplete()
        {
            GameObject go = m_gameResource.getGameObjectManager().getObjectByTagName(m_target);
            ComponentAIClimbLadder climber = (ComponentAIClimbLadder)go.getComponent("ai_climb_ladder");
            if (climber.canLadder())
            {
                m_reached = true;
            }
            return m_reached && !climber.canLadder();
        }

        public override bool shouldUpdateGame()
        {
            return true;
        }
    }
}
