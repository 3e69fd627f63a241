/*
 * Script item that switches control to the object named by target: the first camera controller
 * starts following it, then the first human player component starts controlling it. Both
 * components must exist, because each lookup takes index 0.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class SetPlayer : IScriptItem
    {
        private GameResource m_gameResource;
        private string m_value;

        public SetPlayer(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_value = n.getNode("target").getValue();
        }

        public override void run(float dt)
        {
            ComponentHumanPlayer chp = (ComponentHumanPlayer)m_gameResource.getGameObjectManager().
                getComponentsByComponentName("human_player")[0];
            ComponentCameraController ccc =
                (ComponentCameraController)m_gameResource.getGameObjectManager().getComponentsByComponentName("camera_controller")[0];
            ccc.setFollow(m_value);
            chp.setControlling(m_value);
        }
    }
}
