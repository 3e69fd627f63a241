/*
 * Script item that finds the object tagged with target and sets its sequencer component to the
 * named sequence. The object and its sequencer must exist, because neither lookup result is
 * checked.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class SetSequence : IScriptItem
    {
        private string m_target;
        private string m_sequence;
        private GameResource m_gameResource;
        public SetSequence(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_target = n.getNode("target").getValue();
            m_sequence = n.getNode("sequence").getValue();
        }

        public override void run(float dt)
        {
            GameObject target = m_gameResource.getGameObjectManager().
                getObjectByTagName(m_target);
            ComponentSequencer cs = (ComponentSequencer)target.getComponent("sequencer");
            cs.setSequence(m_sequence);
        }
    }
}
