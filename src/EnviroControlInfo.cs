using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Control input as an environmental effect passes it on: its own stick, with the buttons of
    /// the wrapped input. Without a wrapped input every button reads as released.
    /// </summary>
    class EnviroControlInfo : IControlInfo
    {
        Vector2 m_stick;
        IControlInfo m_info;

        public EnviroControlInfo(Vector2 stick, IControlInfo info)
        {
            m_stick = stick;
            m_info = info;
        }

        public Vector2 getStickStatus(int index)
        {
            return m_stick;
        }

        public bool isPressed(Control control)
        {
            return m_info != null && m_info.isPressed(control);
        }

        public bool pressedThisFrame(Control control)
        {
            return m_info != null && m_info.pressedThisFrame(control);
        }
    }
}
