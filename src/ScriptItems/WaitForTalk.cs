namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Holds the script until the object tagged "target" has said all its lines, while the game
    /// keeps updating.
    /// </summary>
    class WaitForTalk : IScriptItem
    {
        private string m_target;
        private GameResource m_gameResource;

        public WaitForTalk(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_target = n.getNode("target").getValue();
        }

        public override bool isComplete()
        {
            GameObject go = m_gameResource.getGameObjectManager().getObjectByTagName(m_target);
            ComponentTalkable ct = (ComponentTalkable)go.getComponent("talkable");
            return !ct.isTalking();
        }

        public override bool shouldUpdateGame()
        {
            return true;
        }
    }
}
