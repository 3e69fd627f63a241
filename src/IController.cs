/*
 * Base controller that turns a raw per-control pressed query into held and just-pressed state and
 * keeps a list of timed rumbles. Subclasses supply input by overriding isPressedInternal and
 * getStickStatusInternal. update must run once per frame before isPressed or pressedThisFrame is
 * asked, because it shifts the current state into the previous one and polls every control.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class IController : IControlInfo
    {
        /// <summary>
        /// Both arrays are indexed by Control value and sized by eMax.
        /// </summary>
        bool[] m_downPreviously = new bool[(int)Control.eMax];
        bool[] m_down = new bool[(int)Control.eMax];
        List<Rumble> m_rumbles = new List<Rumble>();

        public virtual bool isPressedInternal(Control control)
        {
            return false;
        }

        public virtual Vector2 getStickStatusInternal(int index) 
        {
            return Vector2.Zero; 
        }

        public void update(float dt)
        {
            for (int i = 0; i < (int)Control.eMax; ++i)
            {
                m_downPreviously[i] = m_down[i];
                m_down[i] = isPressedInternal((Control)i);
            }

            // Expired rumbles are removed after the loop, because removing from a List inside its
            // foreach would throw.
            List<Rumble> deadRumbles = new List<Rumble>();
            float total = 0.0f;
            float lowTotal = 0.0f;
            foreach (Rumble r in m_rumbles)
            {
                // Each rumble counts down by dt. Once its timer drops below 0 it adds nothing and
                // is removed this frame.
                r.m_timer -= dt;
                if (r.m_timer < 0.0f)
                {
                    deadRumbles.Add(r);
                }
                else
                {
                    total += r.m_amt;
                    lowTotal += r.m_lowAmt;
                }
            }
            // Live strengths are summed and then clamped to 0..1. Example: two live rumbles of 0.7
            // each sum to 1.4 and clamp to 1.
            total = MathHelper.Clamp(total, 0.0f, 1.0f);
            lowTotal = MathHelper.Clamp(lowTotal, 0.0f, 1.0f);

            foreach (Rumble r in deadRumbles)
            {
                m_rumbles.Remove(r);
            }
        }

        /// <summary>
        /// True only on the frame a control goes from up to down.
        /// </summary>
        public bool pressedThisFrame(Control c)
        {
            if (!m_downPreviously[(int)c] && m_down[(int)c])
            {
                return true;
            }

            return false;
        }

        public bool isPressed(Control c)
        {
            if (m_down[(int)c])
            {
                return true;
            }

            return false;
        }

        public void addRumble(Rumble r)
        {
            m_rumbles.Add(r);
        }

        public Vector2 getStickStatus(int index)
        {
            return getStickStatusInternal(index);
        }

    }
}
