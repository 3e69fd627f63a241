namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Gives the language line named by "key" to the talkable component of the speaker: the object
    /// tagged "target", or for speak_caller the object that started the script. It does not wait;
    /// wait_for_talk does.
    /// </summary>
    class Speak : IScriptItem
    {
        private string m_target;
        private string m_key;
        private GameResource m_gameResource;

        public Speak(DataNode n, GameResource gr)
            : this(n, gr, n.getNode("target").getValue())
        {
        }

        public Speak(DataNode n, GameResource gr, string caller)
        {
            m_gameResource = gr;
            m_target = caller;
            m_key = n.getNode("key").getValue();
        }

        public override void run(float dt)
        {
            GameObject go = m_gameResource.getGameObjectManager().getObjectByTagName(m_target);
            ComponentTalkable ct = (ComponentTalkable)go.getComponent("talkable");
            ct.speak(m_key);
        }
    }
}
