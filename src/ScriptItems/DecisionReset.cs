/*
 * Script step that resets the first decision_select component each time it runs; components are
 * searched across the scene's objects in list order.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class DecisionReset : IScriptItem
    {
        private GameResource m_gameResource;
        public DecisionReset(GameResource gr)
        {
            m_gameResource = gr;
        }

        public override void run(float dt)
        {
            ComponentDecisionSelect decision = (ComponentDecisionSelect)m_gameResource.getGameObjectManager().getComponentsByComponentName("decision_select")[0];
            decision.reset();
        }
    }
}
