/*
 * Reads a rate from its data node and, once linked, registers for per-frame updates. Trigger and
 * untrigger messages set and clear a flag. While the flag is set, each update advances a stored
 * angle and sends the root object a teleport carrying its current position and that angle.
 */
namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Spins its object about Z at "speed" radians per second between a trigger and an untrigger.
    /// </summary>
    class ComponentQuizSpinner : GameComponent, IGameUpdateable
    {
        private float m_speed;
        /// <summary>
        /// Kept across an untrigger, so a later trigger resumes from the angle already reached
        /// rather than from zero.
        /// </summary>
        private float m_angle;
        private bool m_spinning;
        private ComponentPosition m_posComp;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_speed = node.getNode("speed").getValueF();
        }

        public override void linkup()
        {
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageTrigger)
            {
                m_spinning = true;
            }
            if (msg is MessageUntrigger)
            {
                m_spinning = false;
            }
        }

        public void update(float dt)
        {
            if (m_spinning)
            {
                // For example, a speed of 2 with a dt of 0.5 adds 1 to the angle.
                m_angle += m_speed * dt;
                getRootObject().sendMessage(new MessageTeleport(m_posComp.getPosition(), m_angle));
            }
        }
    }
}
