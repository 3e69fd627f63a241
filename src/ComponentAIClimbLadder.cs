/*
 * Steers an AI-controlled object up a ladder. A nav hint with one marker string turns climbing on,
 * and another turns it off and sends a single zeroed control. A ladder message records whether a
 * ladder is currently available. While climbing is on, each update sends the root object a control
 * message: an upward stick push if a ladder is available, otherwise a zero stick with the first
 * boolean set.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentAIClimbLadder : GameComponent, IGameUpdateable
    {
        private bool m_active;
        private bool m_canLadder;
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageNavHint)
            {
                MessageNavHint mnh = (MessageNavHint)msg;
                if (mnh.getNode() == "##LADR##")
                {
                    m_active = true;
                }
                if (mnh.getNode() == "##LADS##")
                {
                    m_active = false;
                    // update sends nothing once m_active is false, so this one zero-time message
                    // is what clears the control input.
                    getRootObject().sendMessage(new MessageControlInfo(new AIControlInfo(Vector2.Zero, false, false), 0, 0));
                }
            }
            if (msg is MessageLadder)
            {
                MessageLadder ml = (MessageLadder)msg;
                m_canLadder = ml.isLadder();
            }
        }

        public bool canLadder()
        {
            return m_canLadder;
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void update(float dt)
        {
            if (m_active)
            {
                if (!m_canLadder)
                {
                    getRootObject().sendMessage(new MessageControlInfo(new AIControlInfo(Vector2.Zero, true, false), 0, dt));
                }
                else
                {
                    // A push of 0.7 on the stick's Y axis with dt passed through, unlike the zero
                    // time used when stopping.
                    getRootObject().sendMessage(new MessageControlInfo(new AIControlInfo(new Vector2(0, 0.7f), false, false), 0, dt));
                }
            }
        }
    }
}
