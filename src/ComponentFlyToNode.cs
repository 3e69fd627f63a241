/*
 * Each update moves the object a step towards the position of an object looked up by tag when a
 * nav hint arrives, using teleport messages. A new hint replaces the target, even mid-flight. On
 * arrival the target is cleared, and updates then do nothing until the next hint.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Flies its object towards the object tagged by the last nav hint at "speed" units per second,
    /// and stops on arrival.
    /// </summary>
    class ComponentFlyToNode : GameComponent, IGameUpdateable
    {
        private float m_speed;
        private GameObject m_targObj;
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
            if (msg is MessageNavHint)
            {
                m_targObj = getObjectManager().getObjectByTagName(((MessageNavHint)msg).getNode());
            }
        }

        public void update(float dt)
        {
            if (m_targObj != null)
            {
                // The target's position is read again on every update, so a target that moves is
                // followed.
                Vector3 move = ((ComponentPosition)m_targObj.getComponent("position")).getPosition() - m_posComp.getPosition();
                // The last step lands exactly on the target instead of overshooting it.
                if (move.Length() <= m_speed * dt)
                {
                    m_targObj = null;
                }
                else
                {
                    move.Normalize();
                    // For example, speed 4 and dt 0.5 give a step of 2 units. From 10 units away
                    // the object steps to 8, 6, 4 and 2, and on the fifth update it lands on the
                    // target.
                    move *= m_speed * dt;
                }
                getRootObject().sendMessage(new MessageTeleport(m_posComp.getPosition() + move, 0));
            }
        }
    }
}
