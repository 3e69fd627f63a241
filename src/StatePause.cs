/*
 * Handles the pause screen. Entering builds a three-item menu, sends a pause message to all
 * objects, pauses sound cues and music, and dims the post-process fade. Exit reverses each of
 * these steps and saves settings. Each update stores the menu's selected index, and getTransition
 * turns it into a state name. Continue returns to the game, Quit resets the game info and unloads
 * to the menu, and the detail option toggles post-processing while staying paused.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GamerServices = Microsoft.Xna.Framework.GamerServices;
using ExcruciatingGuitarVoyage.ScriptItems;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Pauses the game and shows the pause menu.
    /// </summary>
    class StatePause : State
    {
        public StatePause(GameResource res)
        {
            m_gameResource = res;
            m_egvPause = m_gameResource.getContentManager().Load<Texture2D>("data\\egv_pause");
            m_menu = new MenuTool(m_gameResource, new Vector2(640, 450), true, false);
        }

        public override void enter()
        {
            m_menu.clear();
            m_menu.addItem("Continue", null, true);
            // The second item offers the opposite of the current detail mode. getTransition relies
            // on it sitting at index 1.
            if (m_gameResource.getPostProcess().isLowDetail())
            {
                m_menu.addItem("Switch to high-detail post process (slow)", null, true);
            }
            else
            {
                m_menu.addItem("Switch to low-detail post process (faster)", null, true);
            }
            m_menu.addItem("Quit to menu", null, true);
            m_menu.reset();

            m_gameResource.getCurrentGameInfo().m_running = false;
            // -1 means no menu choice yet, so getTransition falls through to the Start-button
            // check.
            m_result = -1;
            m_gameResource.getGameObjectManager().sendMessageToAll(new MessagePause());
            PlayCueMarked.pause();
            if (m_gameResource.m_musicCue != null && m_gameResource.m_musicCue.IsPlaying)
            {
                m_gameResource.m_musicCue.Pause();
            }

            // The fade is scaled by 0.75 here and divided by 0.75 in exit. A fade of 1.0 drops to
            // 0.75 while paused and returns to 1.0.
            m_gameResource.getPostProcess().setFade(m_gameResource.getPostProcess().getFade() * 0.75f);
            m_gameResource.getPostProcess().pause();
        }

        public override void exit()
        {
            m_gameResource.saveSettings();
            m_gameResource.getCurrentGameInfo().m_running = true;
            m_gameResource.getGameObjectManager().sendMessageToAll(new MessageUnpause());
            PlayCueMarked.resume();
            if (m_gameResource.m_musicCue != null && m_gameResource.m_musicCue.IsPaused)
            {
                m_gameResource.m_musicCue.Resume();
            }

            m_gameResource.getPostProcess().setFade(m_gameResource.getPostProcess().getFade() / 0.75f);
            m_gameResource.getPostProcess().resume();
        }

        public override void update(float deltaTime)
        {
            m_result = m_menu.update(deltaTime);
        }

        public override void draw()
        {
            m_menu.render();
            // The pause logo is centred on x = 640 by subtracting half its width, 72 pixels from
            // the top.
            m_gameResource.getSpriteBatch().Draw(m_egvPause, new Vector2(640-m_egvPause.Width/2,72), Color.White);
        }

        public override string getTransition()
        {
            int QUIT_INDEX = 2;
            if (m_result == 1)
            {
                // The label is chosen from the mode before toggling. In high detail the toggle
                // switches to low, so the item then offers high detail again.
                if (!m_gameResource.getPostProcess().isLowDetail())
                {
                    m_menu.changeText(1, "Switch to high-detail post process (slow)");
                }
                else
                {
                    m_menu.changeText(1, "Switch to low-detail post process (faster)");
                }
                m_gameResource.getPostProcess().setPP(!m_gameResource.getPostProcess().isLowDetail());
                return null;
            }
            if (m_result == QUIT_INDEX)
            {
                m_gameResource.getCurrentGameInfo().reset();
                return "unload_level_to_menu";
            }
            if (m_result == 0)
            {
                return "game";
            }
            
            // With no menu choice, a Start press on the player controller also resumes the game,
            // as long as one of the four player slots checked is active.
            PlayerManager pm = m_gameResource.getPlayerManager();

            IController ic;

            for (int i = 0; i < 4; i += 1)
            {
                ic = pm.getPlayerController();
                if (ic.pressedThisFrame(Control.eStart))
                {
                    if (pm.isPlayerActive(i))
                    {
                        return "game";
                    }
                }
            }

            return null;
        }

        public override string getName()
        {
            return "pause";
        }

        GameResource m_gameResource;
        MenuTool m_menu;
        int m_result;
        Texture2D m_egvPause;
    }

    class StateOptionsScreen
    {
    }
}
