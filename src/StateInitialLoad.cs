/*
 * A game state that sets the level to the start level and queues a network task when entered, then
 * always names main_menu as its transition. draw, update and exit do nothing.
 */
namespace ExcruciatingGuitarVoyage
{
    class StateInitialLoad : State
    {
        GameResource m_resource;

        public StateInitialLoad(GameResource res)
        {
            m_resource = res;
        }

        public override void draw()
        {
        }

        public override void enter()
        {
            m_resource.getCurrentGameInfo().setLevelName(CurrentGameInfo.startLevel);
            m_resource.getPelveNor().addTask(new NetTaskStuff("GAME_ID_PLACEHOLDER"));
        }

        public override void exit()
        {
        }

        public override string getTransition()
        {
            return "main_menu";
        }

        public override void update(float deltaTime)
        {
        }

        public override string getName()
        {
            // The name this state is known by; getTransition returns names of the same kind.
            return "initial_load";
        }
    }
}
