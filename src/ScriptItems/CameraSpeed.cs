/*
 * A script step that sets the camera controller's speed and interpolation mode. Speed defaults to
 * 4 and linear to false unless the node supplies them.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class CameraSpeed : IScriptItem
    {
        private GameResource m_gameResource;
        private float m_speed;
        private bool m_linear;

        public CameraSpeed(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_speed = 4.0f;
            m_linear = false;
            if (n.getNode("speed") != null)
            {
                m_speed = n.getNode("speed").getValueF();
            }
            if (n.getNode("linear") != null)
            {
                m_linear = n.getNode("linear").getValueB();
            }
        }

        public override void run(float dt)
        {
            // Uses the first component registered under camera_controller. Each run applies the
            // same values again.
            ComponentCameraController cc = (ComponentCameraController)m_gameResource.getGameObjectManager().getComponentsByComponentName("camera_controller")[0];

            cc.setSpeed(m_speed,m_linear);
        }
    }
}
