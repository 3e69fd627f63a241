namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Gives or takes the inventory item named by "key"; "action" is give or take.
    /// </summary>
    class Inventory : IScriptItem
    {
        GameResource m_gameResource;
        private string m_key;
        private bool m_give;

        public Inventory(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_key = n.getNode("key").getValue();
            m_give = (n.getNode("action").getValue() == "give");
        }

        public override void run(float dt)
        {
            if (m_give)
            {
                m_gameResource.getInventory().give(m_key);
            }
            else
            {
                m_gameResource.getInventory().take(m_key);
            }
        }
    }
}
