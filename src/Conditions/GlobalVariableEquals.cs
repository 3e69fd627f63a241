/*
 * A condition that is true when the named global script integer equals the "equals" value from
 * data. The variable is read again on every isTrue call.
 */
namespace ExcruciatingGuitarVoyage.Conditions
{
    class GlobalVariableEquals : ICondition
    {
        string m_var;
        int m_comp;

        public GlobalVariableEquals(DataNode n)
        {
            m_var = n.getNode("variable").getValue();
            m_comp = n.getNode("equals").getValueI();
        }

        public bool isTrue()
        {
            int value = GlobalScriptVariables.getValueI(m_var);
            return value == m_comp;
        }
    }
}
