/*
 * Gamepad controller. It stays idle until waitForPressStart finds a pad with Start held and adopts
 * that pad's index. After that, the overrides read that pad's state for sticks and buttons.
 * resetController drops the pad so the search has to run again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class X360ControlInfo : IController
    {
        /// <summary>
        /// -1 means no pad is chosen; 0 to 3 is the PlayerIndex in use.
        /// </summary>
        int m_padIndex = -1;

        public override Vector2 getStickStatusInternal(int index)
        {
            // Without a pad every stick reads zero and every control reads as released.
            if (!isReady())
            {
                return Vector2.Zero;
            }

            GamePadState state = GamePad.GetState((PlayerIndex)m_padIndex);
            // Index 0 is the left stick and any other index is the right stick.
            if (index == 0)
            {
                return state.ThumbSticks.Left;
            }
            else
            {
                return state.ThumbSticks.Right;
            }
        }

        public bool isReady()
        {
            return m_padIndex >= 0;
        }

        public void resetController()
        {
            m_padIndex = -1;
        }

        public override bool isPressedInternal(Control control)
        {
            if (!isReady())
            {
                return false;
            }

            // State is read fresh for each control query, so one IController.update polls the pad
            // once per control.
            GamePadState state = GamePad.GetState((PlayerIndex)m_padIndex);
            switch (control)
            {
                case Control.eActionJump:
                    return state.IsButtonDown(Buttons.A);

                case Control.eActionBack:
                    return state.IsButtonDown(Buttons.B);

                case Control.eActionUse1:
                    return state.IsButtonDown(Buttons.X);
                case Control.eActionUse2:
                    return state.IsButtonDown(Buttons.Y);
                case Control.eActionUse3:
                    return state.IsButtonDown(Buttons.DPadUp);
                case Control.eActionUse4:
                    return state.IsButtonDown(Buttons.DPadDown);

                case Control.eStart:
                    return state.IsButtonDown(Buttons.Start);

                // eStart and ePause share Start, and eBack and eSkipDialogue share Back, so one
                // press reports both controls of a pair.
                case Control.ePause:
                    return state.IsButtonDown(Buttons.Start);
                case Control.eBack:
                    return state.IsButtonDown(Buttons.Back);

                case Control.eActionItemLeft:
                    return state.IsButtonDown(Buttons.LeftShoulder);
                case Control.eActionItemRight:
                    return state.IsButtonDown(Buttons.RightShoulder);

                case Control.eSkipDialogue:
                    return state.IsButtonDown(Buttons.Back);
                default:
                    return false;
            }
        }

        public bool waitForPressStart()
        {
            // Checks pads 0 to 3 in order and adopts the first with Start down. When none has
            // Start down it returns false without changing m_padIndex, so it can be called again
            // on later frames.
            for(int i=0; i<4; ++i)
            {
                GamePadState state = GamePad.GetState((PlayerIndex)i);
                if (state.IsButtonDown(Buttons.Start))
                {
                    m_padIndex = i;
                    return true;
                }
            }
            return false;
        }
    }
}
