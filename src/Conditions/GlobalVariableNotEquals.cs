namespace ExcruciatingGuitarVoyage.Conditions
{
    class GlobalVariableNotEquals : ICondition
    {
        string m_var;
        int m_comp;

        public GlobalVariableNotEquals(DataNode n)
        {
            m_var = n.getNode("variable").getValue();
            m_comp = n.getNode("equals").getValueI();
        }

        /// <summary>
        /// True when the named global integer differs from the configured value.
        /// </summary>
        public bool isTrue()
        {
            int value = GlobalScriptVariables.getValueI(m_var);
            return value != m_comp;
        }
    }
}
