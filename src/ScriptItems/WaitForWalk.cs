namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Holds the script until the object tagged "target" has stopped walking, while the game keeps
    /// updating.
    /// </summary>
    class WaitForWalk : IScriptItem
    {
        private string m_target;
        private GameResource m_gameResource;

        public WaitForWalk(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_target = n.getNode("target").getValue();
        }

        public override bool isComplete()
        {
            GameObject go = m_gameResource.getGameObjectManager().getObjectByTagName(m_target);
            ComponentAIWalk walk = (ComponentAIWalk)go.getComponent("ai_walk");
            return !walk.isWalking();
        }

        public override bool shouldUpdateGame()
        {
            return true;
        }
    }
}
