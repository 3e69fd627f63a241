/*
 * A script step that reads the "objective" text when built and passes it to the first
 * objective_list component each time the step runs.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class AddObjective : IScriptItem
    {
        GameResource m_gameResource;
        private string m_value;

        public AddObjective(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_value = n.getNode("objective").getValue();
        }

        public override void run(float dt)
        {
            // Like CompleteObjective, expects at least one objective_list component.
            ComponentObjectiveList c = (ComponentObjectiveList)m_gameResource.getGameObjectManager().getComponentsByComponentName("objective_list")[0];
            // No reset override, so a step reached again by a jump passes the same text again.
            c.addObjective(m_value);
        }
    }
}
