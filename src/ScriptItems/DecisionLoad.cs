/*
 * Script step that, when run, passes the key read from its data node at construction to loadOption
 * on the first decision_select component in the scene.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class DecisionLoad : IScriptItem
    {
        private GameResource m_gameResource;
        string m_decisionKey;
        public DecisionLoad(GameResource gr, DataNode data)
        {
            m_gameResource = gr;
            m_decisionKey = data.getNode("key").getValue();
        }

        public override void run(float dt)
        {
            ComponentDecisionSelect decision = (ComponentDecisionSelect)m_gameResource.getGameObjectManager().getComponentsByComponentName("decision_select")[0];
            decision.loadOption(m_decisionKey);
        }
    }
}
