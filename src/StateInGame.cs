namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Play state. The level updates and draws in GameResource; this state turns both on and
    /// leaves on pause, on a level change or at the end of the game.
    /// </summary>
    class StateInGame : State
    {
        public StateInGame(GameResource res)
        {
            m_resource = res;
        }

        public override void enter()
        {
            m_resource.getCurrentGameInfo().m_running = true;
            m_resource.getCurrentGameInfo().m_rendering = true;
        }

        public override void exit()
        {
        }

        public override void update(float deltaTime)
        {
        }

        public override void draw()
        {
        }

        public override string getTransition()
        {
            if (m_resource.getPlayerManager().getPlayerController().pressedThisFrame(Control.ePause))
            {
                return "pause";
            }
            // Set by change_level; unloading leads on to load_level.
            if (m_resource.getCurrentGameInfo().isComplete())
            {
                return "unload_level";
            }
            // Set by end_game.
            if (m_resource.getCurrentGameInfo().isEnding())
            {
                return "unload_level_to_menu";
            }
            return null;
        }

        public override string getName()
        {
            return "game";
        }

        GameResource m_resource;
    }
}
