using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Keeps whether the object is on fire, electrified, frozen or normal, filters the player's
    /// input while it is affected, and passes the effect on to whatever it touches.
    /// </summary>
    class ComponentEnvironmentalEffect : GameComponent, IGameUpdateable
    {
        public enum State
        {
            eFire,
            eElectric,
            eFrozen,
            eNormal,
        }

        private State m_state;
        private bool m_loop;
        private float m_time;
        private float m_timer;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_state = State.eNormal;
            // A non-looping effect lasts "time" seconds, 3 unless the data gives it.
            m_time = 3.0f;
            if (node.getNode("time") != null)
            {
                m_time = node.getNode("time").getValueF();
            }
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public bool isNormal()
        {
            return m_state == State.eNormal;
        }

        /// <summary>
        /// Normal input passes through unchanged. While affected, the input is rebuilt around the
        /// controller and inCorrosive is set; frozen holds the stick at zero.
        /// </summary>
        public IControlInfo processControl(IController controller, out bool inCorrosive)
        {
            if (isNormal())
            {
                inCorrosive = false;
                return controller;
            }
            inCorrosive = true;
            Vector2 stick = controller.getStickStatus(0);
            if (m_state == State.eFrozen)
            {
                stick = Vector2.Zero;
            }
            return new EnviroControlInfo(stick, controller);
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageEnvironmental)
            {
                MessageEnvironmental menv = (MessageEnvironmental)msg;
                m_state = menv.getType();
                m_loop = menv.isLoop();
                m_timer = m_time;
            }
            // Contact ending only ends a looping effect; a timed one runs its time.
            if (msg is MessageEnvironmentalEndLoop && m_loop)
            {
                m_state = State.eNormal;
            }
            if (msg is MessageNullifyEnvironmentalEffect)
            {
                m_state = State.eNormal;
            }
            if (msg is MessageContact && !isNormal())
            {
                // Passed on as a timed effect, since nothing would end a loop on the other object.
                // The sender is this object, so the receiver can ask it to nullify its effect.
                GameObject other = (GameObject)((MessageContact)msg).getOther();
                other.sendMessage(new MessageEnvironmental(m_state, getRootObject(), false));
            }
        }

        public void update(float dt)
        {
            if (!isNormal() && !m_loop)
            {
                m_timer -= dt;
                if (m_timer <= 0)
                {
                    m_state = State.eNormal;
                }
            }
        }
    }
}
