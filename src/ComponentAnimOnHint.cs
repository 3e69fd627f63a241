/*
 * Changes its object's texture when a nav hint arrives: the hint's string is passed to the root
 * object's "texture" component, which linkup looks up.
 */
namespace ExcruciatingGuitarVoyage
{
    class ComponentAnimOnHint : GameComponent
    {
        private ComponentTexture m_textureComp;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            //-- Nothing
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageNavHint)
            {
                MessageNavHint msgNav = (MessageNavHint)msg;
                m_textureComp.setTexture(msgNav.getNode());
            }
        }

        public override void linkup()
        {
            // Looked up once here, and sendMessage relies on it being set before the first hint
            // arrives.
            m_textureComp = (ComponentTexture)getRootObject().getComponent("texture");
        }

        public override void unregisterAll()
        {
            //Nothing
        }
    }
}
