using System;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Queues its script once, when the object has been built, tagged with the root object's tag.
    /// </summary>
    class ComponentRunScriptOnSpawn : GameComponent
    {
        String m_script;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_script = node.getNode("script").getValue();
        }

        public override void linkup()
        {
            getGameResource().getScriptManager().queueScript(m_script, getRootObject().getTagName());
        }
    }
}
