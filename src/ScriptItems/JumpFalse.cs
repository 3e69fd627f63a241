/*
 * A script step that yields its jump tag when any of its conditions fails, built from the
 * condition children of its node.
 */
using ExcruciatingGuitarVoyage;
using ExcruciatingGuitarVoyage.Conditions;

using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class JumpFalse : IScriptItem
    {
        string m_tag;
        List<ICondition> m_conditionList = new List<ICondition>();

        public JumpFalse(DataNode n, string tag, GameResource gr)
        {
            m_tag = tag;
            for (int i = 0, c = n.getNodeCount(); i < c; ++i)
            {
                if (n.getNode(i).getName() == "condition")
                {
                    m_conditionList.Add(Condition.build(n.getNode(i), gr));
                }
            }
        }

        public override string getJumpTo()
        {
            // Every condition is evaluated, since &= does not short-circuit; with no conditions
            // the result stays true and no jump happens.
            bool combinedValues = true;
            foreach (ICondition condition in m_conditionList)
            {
                combinedValues &= condition.isTrue();
            }

            if (!combinedValues)
            {
                return m_tag;
            }

            return null;
        }
    }
}
