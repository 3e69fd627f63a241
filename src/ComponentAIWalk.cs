using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Walks the owner towards a target X by sending it control input, as a player's stick would,
    /// and stops once the target is reached or passed.
    /// </summary>
    class ComponentAIWalk : GameComponent, IGameUpdateable
    {
        private ComponentPosition m_position;
        private Vector3 m_target;
        private int m_dir;
        private float m_speed;
        private bool m_walking;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
        }

        public override void linkup()
        {
            m_position = (ComponentPosition)getRootObject().getComponent("position");
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        /// <summary>
        /// dir is -1 or 1 and the owner is turned that way at once; speed is the stick deflection.
        /// </summary>
        public void setTarget(Vector3 target, int dir, float speed)
        {
            m_target = target;
            m_dir = dir;
            m_speed = speed;
            m_walking = true;
            getRootObject().sendMessage(new MessageFace(dir));
        }

        /// <summary>
        /// Sends one zero input so the owner does not keep walking on the last one.
        /// </summary>
        public void stop()
        {
            m_walking = false;
            getRootObject().sendMessage(new MessageControlInfo(new AIControlInfo(Vector2.Zero, false, false), 0, 0));
        }

        public bool isWalking()
        {
            return m_walking;
        }

        public void update(float dt)
        {
            if (m_walking)
            {
                // Reached when the owner is level with the target or beyond it in the walking
                // direction.
                if ((m_position.getPosition().X - m_target.X) * m_dir >= 0)
                {
                    stop();
                }
                else
                {
                    getRootObject().sendMessage(new MessageControlInfo(new AIControlInfo(new Vector2(m_dir * m_speed, 0), false, false), 0, dt));
                }
            }
        }
    }
}
