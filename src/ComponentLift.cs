/*
 * Moves a lift towards one of its configured stops when useLift is called, stepping it by teleport
 * on each update. The tagged user is moved by the same offset, so it rides along. isFinished
 * returns false from the call until the stop is reached, so a caller can wait for the ride to end.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Moves between its "stop" positions at "speed" units per second, carrying the object tagged
    /// as its user along by the same distance.
    /// </summary>
    class ComponentLift : GameComponent, IGameUpdateable
    {
        /// <summary>
        /// Kept so that each useLift call can read the stop chosen by its index from the "stop"
        /// nodes.
        /// </summary>
        private DataNode m_node;
        private float m_speed;
        private Vector3 m_target;
        private bool m_moving;
        private GameObject m_user;
        private ComponentPosition m_posComp;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_node = node;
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

        public void useLift(int index, string user)
        {
            m_target = m_node.getNode("stop", index).getVector();
            // The user is looked up once per ride. If nothing is found, only the lift moves.
            m_user = getObjectManager().getObjectByTagName(user);
            m_moving = true;
        }

        public bool isFinished()
        {
            return !m_moving;
        }

        public void update(float dt)
        {
            if (m_moving)
            {
                Vector3 move = m_target - m_posComp.getPosition();
                // The last step lands exactly on the stop.
                if (move.Length() <= m_speed * dt)
                {
                    m_moving = false;
                }
                else
                {
                    move.Normalize();
                    move *= m_speed * dt;
                }
                getRootObject().sendMessage(new MessageTeleport(m_posComp.getPosition() + move, 0));
                if (m_user != null)
                {
                    ComponentPosition userPos = (ComponentPosition)m_user.getComponent("position");
                    // The user gets exactly the lift's offset, including the shorter last step, so
                    // it keeps its place on the platform.
                    m_user.sendMessage(new MessageTeleport(userPos.getPosition() + move, 0));
                }
            }
        }
    }
}
