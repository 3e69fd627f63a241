namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// A script step that ends the level and names the next one, a scene file under
    /// Content\Scenes. With "save" (post) and "title" the next level load autosaves.
    /// </summary>
    class ChangeLevel : IScriptItem
    {
        GameResource m_gameResource;
        string m_level;
        string m_title;
        int m_post = -1;

        public ChangeLevel(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_level = "Content\\Scenes\\" + n.getNode("level").getValue();
            if (n.getNode("save") != null)
            {
                m_post = n.getNode("save").getValueI();
            }
            if (n.getNode("title") != null)
            {
                m_title = n.getNode("title").getValue();
            }
        }

        public override void run(float dt)
        {
            m_gameResource.getCurrentGameInfo().setLevelName(m_level);
            if (m_post >= 0)
            {
                m_gameResource.m_savePost = m_post;
            }
            if (m_title != null)
            {
                m_gameResource.m_saveTitle = m_title;
            }
            // StateInGame sees this and unloads, which leads on to load_level.
            m_gameResource.getCurrentGameInfo().complete();
        }
    }
}
