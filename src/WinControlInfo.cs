/*
 * Keyboard controller. setKeyboardState stores the frame's keyboard snapshot, and the base class's
 * update reads it through the two overrides. Stick 0 is built from WASD and the arrow keys as unit
 * steps on each axis, and every other stick reads zero. Each control maps to one key, some to a
 * second key as well, and unmapped controls read as released.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class WinControlInfo : IController
    {
        /// <summary>
        /// Must be set before IController.update each frame, or the overrides read the previous
        /// snapshot.
        /// </summary>
        KeyboardState m_kbs;

        public void setKeyboardState(KeyboardState kbs)
        {
            m_kbs = kbs;
        }

        public override Vector2 getStickStatusInternal(int index)
        {
            if (index == 0)
            {
                KeyboardState kbs = m_kbs;
                Vector2 a = Vector2.Zero;
                // Within each key pair the first key wins: W and S together give Y = 1. The arrow
                // keys are tested after WASD and overwrite any axis they press, so Up with S gives
                // Y = 1. Diagonals are not normalised: W with D gives (-1? no) (1, 1).
                if (kbs.IsKeyDown(Keys.W))
                {
                    a.Y = 1.0f;
                }
                else if (kbs.IsKeyDown(Keys.S))
                {
                    a.Y = -1.0f;
                }
                if (kbs.IsKeyDown(Keys.A))
                {
                    a.X = -1.0f;
                }
                else if (kbs.IsKeyDown(Keys.D))
                {
                    a.X = 1.0f;
                }
                if (kbs.IsKeyDown(Keys.Up))
                {
                    a.Y = 1.0f;
                }
                else if (kbs.IsKeyDown(Keys.Down))
                {
                    a.Y = -1.0f;
                }
                if (kbs.IsKeyDown(Keys.Left))
                {
                    a.X = -1.0f;
                }
                else if (kbs.IsKeyDown(Keys.Right))
                {
                    a.X = 1.0f;
                }
                return a;
            }

            return Vector2.Zero;
        }

        public override bool isPressedInternal(Control control) 
        {
            bool pressed = false;
            KeyboardState kbs = m_kbs;

            // Keys.Subtract marks "no key bound". A control with no case keeps it for both keys,
            // so it always reads as released.
            Keys key = Keys.Subtract;
            Keys altKey = Keys.Subtract;
            switch (control)
            {
                case Control.eActionJump:
                    key = Keys.Space;
                    break;

                // eActionBack and ePause share Escape, so one press reports both.
                case Control.eActionBack:
                    key = Keys.Escape;
                    break;

                case Control.eActionUse1:
                    key = Keys.LeftShift;
                    altKey = Keys.RightShift;
                    break;
                case Control.eActionUse2:
                    key = Keys.LeftControl;
                    altKey = Keys.RightControl;
                    break;
                case Control.eActionUse3:
                    key = Keys.LeftAlt;
                    altKey = Keys.RightAlt;
                    break;
                case Control.eActionUse4:
                    key = Keys.Tab;
                    break;
                case Control.eStart:
                    key = Keys.Enter;
                    break;
                case Control.ePause:
                    key = Keys.Escape;
                    break;
                case Control.eActionItemLeft:
                    key = Keys.PageDown;
                    break;
                case Control.eActionItemRight:
                    key = Keys.PageUp;
                    break;
                case Control.eSkipDialogue:
                    key = Keys.Back;
                    break;
            };

            // The main key is tried first and the alternate only if the main key is up; either one
            // counts as a press.
            if (key != Keys.Subtract &&
                kbs.IsKeyDown(key))
            {
                pressed = true;
            }
            else if (kbs.IsKeyDown(altKey) &&
                     altKey != Keys.Subtract)
            {
                pressed = true;
            }


            return pressed;
        }
    }
}
