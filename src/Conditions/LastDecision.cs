/*
 * A condition that holds when the last decision of the first decision_select component equals the
 * configured key string.
 */
namespace ExcruciatingGuitarVoyage.Conditions
{
    class LastDecision : ICondition
    {
        private string m_key;
        private GameResource m_gameResource;

        public LastDecision(GameResource gr, DataNode n)
        {
            m_gameResource = gr;
            m_key = n.getNode("key").getValue();
        }

        public bool isTrue()
        {
            // Indexing with [0] needs at least one decision_select component to exist.
            ComponentDecisionSelect cds = (ComponentDecisionSelect)m_gameResource.getGameObjectManager().getComponentsByComponentName("decision_select")[0];
            string value = cds.getLastDecision();
            return value == m_key;
        }
    }
}
