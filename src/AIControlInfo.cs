/*
 * Supplies a fixed control snapshot through IControlInfo. Every stick index reads the same
 * direction, and jump has both a current and a previous state, so pressedThisFrame detects the
 * press the same way as for a live controller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class AIControlInfo : IControlInfo
    {
        Vector2 m_dir;
        bool[] m_controls;
        bool[] m_prevControls;

        public AIControlInfo(Vector2 dir, bool jump, bool prevJump)
        {
            m_dir = dir;
            // New bool arrays start false, so every control except jump reads as released in both
            // frames.
            m_controls = new bool[(int)Control.eMax];
            m_prevControls = new bool[(int)Control.eMax];
            m_controls[(int)Control.eActionJump] = jump;
            m_prevControls[(int)Control.eActionJump] = prevJump;
        }

        public Vector2 getStickStatus(int index)
        {
            return m_dir;
        }

        public bool isPressed(Control control)
        {
            return m_controls[(int)control];
        }

        public bool pressedThisFrame(Control control)
        {
            if (m_controls[(int)control] &&
                !m_prevControls[(int)control])
            {
                return true;
            }

            return false;
        }
    }
}
