/*
 * Shows a vertical list of options and lets the player pick one with the stick and the jump
 * action. Callers fill the list with reset and loadOption, call start to show it, then poll
 * getLastDecision, which stays null until the choice is confirmed. update moves the highlight and
 * confirms. render draws each option's localised text. The mutex is held while the list is
 * cleared, appended to, or drawn.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentDecisionSelect : GameComponent, IGameRenderable, IGameUpdateable
    {
        List<string> m_decisions = new List<string>();
        System.Threading.Mutex m_mutex = new System.Threading.Mutex();
        bool m_active;
        string m_lastDecision;
        int m_index;
        /// <summary>
        /// Seconds left before stick input is read again, so holding the stick moves the highlight
        /// one row every 0.2 s instead of once per frame.
        /// </summary>
        float m_delay;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject)
        {
            m_active = false;
            m_lastDecision = null;
            m_index = 0;
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, 6);
            getGameResource().getUpdateManager().removeUpdatable(this); 
        }

        public override void linkup()
        {
            getGameResource().getRenderScene().registerRenderable(this, 6);
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public void reset()
        {
            m_mutex.WaitOne();
            m_decisions.Clear();
            m_mutex.ReleaseMutex();
        }

        public void start()
        {
            m_active = true;
            m_index = 0;
            m_lastDecision = null;
        }

        public string getLastDecision()
        {
            return m_lastDecision;
        }

        public void loadOption(string option)
        {
            m_mutex.WaitOne();
            m_decisions.Add(option);
            m_mutex.ReleaseMutex();
        }
        
        public void update(float dt)
        {
            if (m_active == true)
            {
                int c = m_decisions.Count;
                IController cont = getGameResource().getPlayerManager().getPlayerController();

                Vector2 stick = cont.getStickStatus(0);

                // While the delay runs, the whole frame is skipped, so the confirm button is also
                // ignored until it ends.
                if (m_delay > 0)
                {
                    m_delay -= dt;
                    return;
                }

                // the stick is also y-inverted
                if(stick.Y > 0.3f)
                {
                    m_delay = 0.2f;
                    --m_index;
                }

                if(stick.Y < -0.3f)
                {
                    m_delay = 0.2f;
                    ++m_index;
                }

                // Keeps the index inside 0 to count−1 after a move past either end.
                if(m_index < 0)
                {
                    m_index = 0;
                }

                if(m_index >= c)
                {
                    m_index = c - 1;
                }

                // Confirming hides the menu and stores the option key as it was loaded, not the
                // translated text.
                if(cont.pressedThisFrame(Control.eActionJump))
                {
                    m_active = false;
                    m_lastDecision = m_decisions[m_index];
                }
            }
        }

        public void render(Camera c)
        {
            if (m_active == true)
            {
                m_mutex.WaitOne();
                int count = m_decisions.Count;

                // Rows are 25 px apart and the start Y moves up 30 px per option, so longer lists
                // sit higher: three options put the rows at 547, 572 and 597.
                Vector2 p = new Vector2(128, 612 - count * 30);

                for (int i = 0; i < count; ++i)
                {
                    Color normalColor = Color.Gray;

                    if(i == m_index)
                    {
                        normalColor = Color.White;
                    }

                    p.Y += 25;
                    LanguageData ld = getGameResource().getLanguage().getLanguage(m_decisions[i]);
                    // Removes '|' characters from the localised text before drawing.
                    string removeSpecialChar = ld.getText().Replace("|", "");

                    // Two black copies offset one pixel diagonally each way form an outline behind
                    // the coloured text. The highlighted row is white and the others are gray.
                    getGameResource().renderText(0, removeSpecialChar,
                        p - Vector2.One, Color.Black, false);
                    getGameResource().renderText(0, removeSpecialChar,
                        p + Vector2.One, Color.Black, false);
                    getGameResource().renderText(0, removeSpecialChar,
                        p, normalColor, false);
                }
                m_mutex.ReleaseMutex();
            }
        }
    }
}
