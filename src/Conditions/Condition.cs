/*
 * Builds a condition object from a data node by matching its 'type' child against a fixed set of
 * names, passing the game resource, the node, or both, as each condition needs. The match is exact
 * and case-sensitive.
 */
using System;

namespace ExcruciatingGuitarVoyage.Conditions
{
    class Condition
    {
        public static ICondition build(DataNode n, GameResource gr)
        {
            // The node needs a 'type' child, whose value picks the condition.
            string type = n.getNode("type").getValue();
            if (type == "random")
            {
                return new ExcruciatingGuitarVoyage.Conditions.Random(gr);
            }
            else if (type == "var_int")
            {
                return new ExcruciatingGuitarVoyage.Conditions.GlobalVariableEquals(n);
            }
            else if (type == "!var_int")
            {
                return new ExcruciatingGuitarVoyage.Conditions.GlobalVariableNotEquals(n);
            }
            else if (type == "var_int_is_less_than")
            {
                return new ExcruciatingGuitarVoyage.Conditions.GlobalVariableLessThan(n);
            }
            else if (type == "var_int_is_greater_than")
            {
                return new ExcruciatingGuitarVoyage.Conditions.GlobalVariableGreaterThan(n);
            }
            else if (type == "decision")
            {
                return new ExcruciatingGuitarVoyage.Conditions.LastDecision(gr, n);
            }
            else if (type == "inventory")
            {
                return new ExcruciatingGuitarVoyage.Conditions.Inventory(gr, n);
            }
            else if (type == "not_trial")
            {
                return new ExcruciatingGuitarVoyage.Conditions.NotTrial();

            }
            else if (type == "last_save_worked")
            {
                return new ExcruciatingGuitarVoyage.Conditions.LastSaveWorked(gr);
            }
            // Any other type yields null rather than an exception, so callers receive null for a
            // misspelt or unknown type.
            return null;
        }
    }
}
