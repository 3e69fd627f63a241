/*
 * A message that carries one frame's control input to a game object, along with the pad index and
 * elapsed time. Its fields are set only in the constructor and are read back through getters.
 */
namespace ExcruciatingGuitarVoyage
{
    class MessageControlInfo : Message
    {
        IControlInfo m_info;
        int m_padIndex;
        float m_dt;

        public MessageControlInfo(IControlInfo info, int index, float dt)
        {
            m_dt = dt;
            m_padIndex = index;
            m_info = info;
        }

        public float getTimeDelta()
        {
            return m_dt;
        }

        public IControlInfo getControlInfo()
        {
            return m_info;
        }

        public int getPadIndex()
        {
            return m_padIndex;
        }
    }
}
