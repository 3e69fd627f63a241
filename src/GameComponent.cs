namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Base of every component. Declared in this namespace so it is used in place of the
    /// framework class of the same name.
    /// </summary>
    abstract class GameComponent
    {
        private GameResource m_gameResource;
        private GameObjectManager m_objectManager;
        private GameObject m_rootObject;

        /// <summary>
        /// Keeps what the accessors return; runs before componentInitialise.
        /// </summary>
        public void baseInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_gameResource = gameResource;
            m_objectManager = objectManager;
            m_rootObject = gameObject;
        }

        public abstract void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject);

        /// <summary>
        /// Runs once every component of the object is built.
        /// </summary>
        public virtual void linkup()
        {
        }

        public virtual void sendMessage(Message msg)
        {
        }

        public virtual void unregisterAll()
        {
        }

        protected GameResource getGameResource()
        {
            return m_gameResource;
        }

        protected GameObject getRootObject()
        {
            return m_rootObject;
        }

        protected GameObjectManager getObjectManager()
        {
            return m_objectManager;
        }
    }
}
