/*
 * Two script conditions: one reports the game resource's last-save flag, the other is true when a
 * global script variable is strictly greater than a configured number.
 */
using System;

namespace ExcruciatingGuitarVoyage.Conditions
{
    class LastSaveWorked : ICondition
    {
        GameResource m_gr;

        public LastSaveWorked(GameResource gr)
        {
            m_gr = gr;
        }

        public Boolean isTrue()
        {
            return m_gr.m_lastSaveWorked;
        }
    }

    class GlobalVariableGreaterThan : ICondition
    {
        String m_var;
        int m_comp;

        public GlobalVariableGreaterThan(DataNode n)
        {
            m_var = n.getNode("variable").getValue();
            // Despite the node name, this value is a threshold: with equals 3, a variable of 3
            // gives false and 4 gives true.
            m_comp = n.getNode("equals").getValueI();
        }

        public Boolean isTrue()
        {
            int val = GlobalScriptVariables.getValueI(m_var);
            if (val > m_comp)
            {
                return true;
            }
            return false;
        }
    }
}
