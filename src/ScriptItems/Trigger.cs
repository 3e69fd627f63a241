namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Sends MessageTrigger, or MessageUntrigger, to every object tagged "target" (or with the
    /// tag given directly, such as the script's caller).
    /// </summary>
    class Trigger : IScriptItem
    {
        private string m_target;
        private bool m_untrigger;
        private GameResource m_gameResource;

        public Trigger(DataNode n, GameResource gr, bool untrigger)
            : this(n.getNode("target").getValue(), gr, untrigger)
        {
        }

        public Trigger(string target, GameResource gr, bool untrigger)
        {
            m_target = target;
            m_gameResource = gr;
            m_untrigger = untrigger;
        }

        public override void run(float dt)
        {
            foreach (GameObject go in m_gameResource.getGameObjectManager().getObjectsByTagName(m_target))
            {
                if (m_untrigger)
                {
                    go.sendMessage(new MessageUntrigger());
                }
                else
                {
                    go.sendMessage(new MessageTrigger());
                }
            }
        }
    }
}
