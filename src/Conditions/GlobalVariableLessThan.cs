/*
 * A condition that is true while a named global script variable is strictly below an integer
 * limit. The limit comes from the node's "equals" child, and the variable is read afresh on every
 * check.
 */
namespace ExcruciatingGuitarVoyage.Conditions
{
    class GlobalVariableLessThan : ICondition
    {
        private string m_var;
        private int m_comp;

        public GlobalVariableLessThan(DataNode n)
        {
            m_var = n.getNode("variable").getValue();
            m_comp = n.getNode("equals").getValueI();
        }

        public bool isTrue()
        {
            int val = GlobalScriptVariables.getValueI(m_var);
            return val < m_comp;
        }
    }
}
