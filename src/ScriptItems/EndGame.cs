namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// A script step that ends the game; StateInGame then unloads the level and returns to the
    /// menu.
    /// </summary>
    class EndGame : IScriptItem
    {
        GameResource m_gameResource;

        public EndGame(GameResource gr)
        {
            m_gameResource = gr;
        }

        public override void run(float dt)
        {
            m_gameResource.getCurrentGameInfo().setEnding();
        }
    }
}
