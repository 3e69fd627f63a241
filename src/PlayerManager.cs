/*
 * Holds per-player state and the single keyboard-backed controller. updateKeyboard polls the
 * keyboard, passes the state to the controller and reports an Alt+Enter press. update then
 * advances the controller. The gamepad helpers scan all four pad indices for a held button.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using ExcruciatingGuitarVoyage;

namespace ExcruciatingGuitarVoyage
{
    class PlayerManager
    {
        public KeyboardState m_kbs;
        int m_teamArrangement;

        public PlayerManager(GameResource gameResource)
        {
            // All four players start active; the array exists here because field initialisers run
            // before the constructor body.
            m_playerActive[0] = true;
            m_playerActive[1] = true;
            m_playerActive[2] = true;
            m_playerActive[3] = true;
        }

        public int getTeamArrangement()
        {
            return m_teamArrangement;
        }

        public void setTeamArrangement(int arrangement)
        {
            m_teamArrangement = arrangement;
        }

        public bool updateKeyboard()
        {
            // The previous Enter state must be read before m_kbs is overwritten. true is returned
            // only on the poll where Enter goes down while Left Alt is held, so holding both keys
            // reports once.
            bool enterLast = false;
            enterLast = m_kbs.IsKeyDown(Keys.Enter);
            m_kbs = Keyboard.GetState();
            ((WinControlInfo)m_controlInfo).setKeyboardState(m_kbs);
            if (m_kbs.IsKeyDown(Keys.LeftAlt) && m_kbs.IsKeyDown(Keys.Enter) && !enterLast)
            {
                return true;
            }
            return false;
        }

        IController m_controlInfo = new WinControlInfo();

        public bool isPlayerActive(int index)
        {
            return m_playerActive[index];
        }

        public bool isControllerConnected(int index)
        {
            // Reports every index as connected without checking any hardware.
            return true;
        }

        public void setActive(int index, bool active)
        {
            m_playerActive[index] = active;
        }

        public int getPlayerPressingX()
        {
            // Checks pads One to Four in order and returns the lowest index holding X, or -1 if
            // none is.
            for (PlayerIndex i = 0; i <= PlayerIndex.Four; i++)
            {
                if (GamePad.GetState(i).IsButtonDown(Buttons.X))
                {
                    return (int)i;
                }
            }
            return -1;
        }

        public int getPlayerPressingB()
        {
            for (PlayerIndex i = 0; i <= PlayerIndex.Four; i++)
            {
                if (GamePad.GetState(i).IsButtonDown(Buttons.B))
                {
                    return (int)i;
                }
            }
            return -1;
        }

        bool[] m_playerActive = new bool[4];
        string[] m_stickDefaultNames = new string[4];
        string[] m_stickTeamNames = new string[4];

        public int[,] m_teamArrangementOrders = new int[3, 4];

        public IController getPlayerController()
        {
            return m_controlInfo;
        }

        public void update(float dt)
        {
            m_controlInfo.update(dt);
        }
    }
}
