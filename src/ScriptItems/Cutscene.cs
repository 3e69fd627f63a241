/*
 * Script item that sends a cutscene start or end message, chosen by the constructor flag, to every
 * object through the object manager each time run is called.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class Cutscene : IScriptItem
    {
        private GameResource m_gameResource;
        private bool m_start;
        public Cutscene(bool start, GameResource g)
        {
            m_gameResource = g;
            m_start = start;
        }

        public override void run(float dt)
        {
            if (m_start)
            {
                m_gameResource.getGameObjectManager().sendMessageToAll(new MessageCutsceneStart());
            }
            else
            {
                m_gameResource.getGameObjectManager().sendMessageToAll(new MessageCutsceneEnd());
            }
        }
    }
}
