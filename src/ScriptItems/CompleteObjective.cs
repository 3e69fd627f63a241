/*
 * A script item that, when run, marks the objective named in its data as complete on the first
 * objective_list component.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class CompleteObjective : IScriptItem
    {
        GameResource m_gameResource;
        private string m_value;

        public CompleteObjective(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_value = n.getNode("objective").getValue();
        }

        public override void run(float dt)
        {
            // Needs an objective_list component to exist; the lookup happens on every run.
            ComponentObjectiveList c = (ComponentObjectiveList)m_gameResource.getGameObjectManager().getComponentsByComponentName("objective_list")[0];
            c.completeObjective(m_value);
        }
    }
}
