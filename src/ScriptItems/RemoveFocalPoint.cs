/*
 * A script item that, when run, tells the first camera_controller component to stop following the
 * target named in its data.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class RemoveFocalPoint : IScriptItem
    {
        GameResource m_gameResource;
        private string m_value;

        public RemoveFocalPoint(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_value = n.getNode("target").getValue();
        }

        public override void run(float dt)
        {
            // Looks the component up on every run and needs at least one camera_controller to
            // exist.
            ComponentCameraController cc = (ComponentCameraController)m_gameResource.getGameObjectManager().getComponentsByComponentName("camera_controller")[0];
            cc.removeFollow(m_value);
        }
    }
}
