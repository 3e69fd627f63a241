using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// The main menu: a new game, the two chapter saves, unlocking the full game and quitting.
    /// </summary>
    class StateMainMenu : State
    {
        public StateMainMenu(GameResource res)
        {
            m_gameResource = res;
            m_black = m_gameResource.getContentManager().Load<Texture2D>("data\\black11");
            // Menu item indices are used in getTransition: 0 new game, 1 and 2 the chapter saves,
            // 3 unlock, 4 quit.
            m_menu = new MenuTool(m_gameResource, new Vector2(640, 450), true, false);
        }

        public override void enter()
        {
            m_menu.clear();
            m_menu.addItem("New game", null, true);
            // One entry per save post, shown by its title and enabled only when the save exists.
            for (int i = 0; i < 2; i++)
            {
                Slide s = new Slide();
                s.m_saveIndex = i;
                s.m_chapterName = m_gameResource.getTitle(System.Convert.ToString(i, CultureInfo.InvariantCulture));
                if (s.m_chapterName != null)
                {
                    m_menu.addItem(s.m_chapterName, s, true);
                }
                else
                {
                    m_menu.addItem("Chapter " + (i + 1), s, false);
                }
            }
            m_menu.addItem("Unlock full game", null, true);
            m_menu.addItem("Quit", null, true);
            m_menu.reset();
            m_result = -1;
        }

        public override void exit()
        {
        }

        public override void update(float deltaTime)
        {
            m_result = m_menu.update(deltaTime);
        }

        public override void draw()
        {
            // The black backdrop covers the loading text drawn while no level renders.
            m_gameResource.getSpriteBatch().Draw(m_black, m_gameResource.rescale(new Rectangle(0, 0, 1280, 720)), Color.White);
            m_menu.render();
        }

        public override string getTransition()
        {
            if (m_result == 0)
            {
                m_gameResource.clearGame();
                // A new game is saved as the first chapter when its level loads.
                m_gameResource.m_savePost = 0;
                m_gameResource.m_saveTitle = "Chapter 1";
                return "load_level";
            }
            if (m_result == 1 || m_result == 2)
            {
                Slide s = (Slide)m_menu.getObject();
                m_gameResource.m_savePost = s.m_saveIndex;
                m_gameResource.load(System.Convert.ToString(s.m_saveIndex, CultureInfo.InvariantCulture));
                return "load_level";
            }
            if (m_result == 3)
            {
                return "manual_upgrade";
            }
            if (m_result == 4)
            {
                Game1.exit();
            }
            return null;
        }

        public override string getName()
        {
            return "main_menu";
        }

        GameResource m_gameResource;
        MenuTool m_menu;
        int m_result;
        Texture2D m_black;
    }
}
