/*
 * A script step that finds the object tagged with the target name and turns its talkable
 * component's main slotting on or off. Whether it turns it on or off comes from the constructor's
 * flag, not from the data node.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class SetMainPosition : IScriptItem
    {
        private string m_target;
        private GameResource m_gameResource;

        bool m_set;

        public SetMainPosition(DataNode n, GameResource gr, bool set)
        {
            m_gameResource = gr;
            m_target = n.getNode("target").getValue();
            m_set = set;
        }

        public override void run(float dt)
        {
            GameObject go = m_gameResource.getGameObjectManager().getObjectByTagName(m_target);
            ComponentTalkable ct = (ComponentTalkable)go.getComponent("talkable");

            ct.setMainSlotting(m_set);
        }
    }
}
