/*
 * Game state that shows an upgrade screen in a forced or a manual form, chosen by the constructor;
 * the form decides which image enter loads and which name the state reports. Only the manual form
 * offers a B-button return to the main menu. On exit, save copies are written for the chapters
 * StateLoadLevel marks as reached.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace ExcruciatingGuitarVoyage
{
    class StateUpgrade : State
    {
        Texture2D m_trialScreen;
        GameResource m_gameResource;
        bool m_isTrial = true;
        bool m_forced = false;
        public StateUpgrade(GameResource gameResource, bool forced)
        {
            m_gameResource = gameResource;
            m_forced = forced;
        }

        public override void enter()
        {
            if (m_forced)
            {
                m_trialScreen = m_gameResource.getContentManager().Load<Texture2D>("data\\x360unlock");
            }
            else
            {
                m_trialScreen = m_gameResource.getContentManager().Load<Texture2D>("data\\x360unlockm");
            }
        }

        public override void exit()
        {
            if (StateLoadLevel.m_reachedChap1)
            {
                // egv0.dat is written for chapter 1 and egv1.dat for chapter 2; both are written
                // when both chapters are reached.
                m_gameResource.saveCopy("egv0.dat");
            }
            if (StateLoadLevel.m_reachedChap2)
            {
                m_gameResource.saveCopy("egv1.dat");
            }

            // Drops the texture reference while the state is inactive; enter loads it again.
            m_trialScreen = null;
        }

        public override string getName()
        {
            if (m_forced)
            {
                return "upgrade";
            }
            else
            {
                return "manual_upgrade";
            }
        }

        public override string getTransition()
        {
            if (!m_isTrial)
            {
                return "main_menu";
            }
            else if (!m_forced && m_gameResource.getPlayerManager().getPlayerPressingB() != -1)
            {
                return "main_menu";
            }

            // Returning null gives no transition, so the screen stays up.
            return null;
        }

        public override void update(float deltaTime)
        {
        }

        public override void draw()
        {
            // Drawn at the top-left with a white tint, which leaves colors unchanged, inside a
            // sprite batch the caller must already have begun.
            m_gameResource.getSpriteBatch().Draw(m_trialScreen, new Vector2(0, 0), Color.White);
        }
    }
}
