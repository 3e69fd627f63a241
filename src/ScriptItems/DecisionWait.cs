/*
 * Script step that completes once the first decision_select component reports a last decision
 * other than null, and asks for the game to keep updating while it waits.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class DecisionWait : IScriptItem
    {
        private GameResource m_gameResource;
        public DecisionWait(GameResource gr)
        {
            m_gameResource = gr;
        }

        public override bool shouldUpdateGame()
        {
            return true;
        }

        public override bool isComplete()
        {
            ComponentDecisionSelect decision = (ComponentDecisionSelect)m_gameResource.getGameObjectManager().getComponentsByComponentName("decision_select")[0];
            if (decision.getLastDecision() != null)
            {
                return true;
            }
            return false;
        }
    }
}
