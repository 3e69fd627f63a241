/*
 * Passes electricity along a named tag: on an electric environmental message, it sends a new
 * non-looping electric message to every object the manager returns for that tag, with its root
 * object as the sender.
 */
namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Conducts electricity: an electric effect reaching it is passed on to the objects tagged by
    /// "target".
    /// </summary>
    class ComponentWire : GameComponent
    {
        private string m_target;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_target = node.getNode("target").getValue();
        }

        public override void sendMessage(Message msg)
        {
            // Other effect types are ignored, and the incoming message's loop flag is not carried
            // over.
            if (msg is MessageEnvironmental && ((MessageEnvironmental)msg).getType() == ComponentEnvironmentalEffect.State.eElectric)
            {
                foreach (GameObject go in getObjectManager().getObjectsByTagName(m_target))
                {
                    go.sendMessage(new MessageEnvironmental(ComponentEnvironmentalEffect.State.eElectric, getRootObject(), false));
                }
            }
        }
    }
}
