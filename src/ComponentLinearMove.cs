using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Moves its object at a constant velocity ("vx", "vy"). With "time", the object is sent back to
    /// its base position after that many seconds and starts again.
    /// </summary>
    class ComponentLinearMove : GameComponent, IGameUpdateable
    {
        private Vector2 m_velocity;
        private float m_time;
        private float m_timer;
        private ComponentPosition m_posComp;
        private ComponentPhysicsBody m_physComp;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_velocity = node.getVector("vx", "vy");
            // Without "time" the object never resets.
            if (node.getNode("time") != null)
            {
                m_time = node.getNode("time").getValueF();
            }
        }

        public override void linkup()
        {
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
            m_physComp = (ComponentPhysicsBody)getRootObject().getComponent("physics_body");
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void update(float dt)
        {
            // A physics body is moved by its velocity, anything else by teleporting.
            if (m_physComp != null)
            {
                m_physComp.setVelocity(m_velocity);
            }
            else
            {
                getRootObject().sendMessage(new MessageTeleport(m_posComp.getPosition() + new Vector3(m_velocity * dt, 0), 0));
            }

            m_timer += dt;
            if (m_time > 0 && m_timer >= m_time)
            {
                m_timer = 0;
                getRootObject().sendMessage(new MessageReset());
            }
        }
    }
}
