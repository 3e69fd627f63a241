/*
 * Sets the minimum zoom of the first "camera_controller" component found. With the optional "set"
 * flag true, it also sets that controller's current zoom to the same value. The lookup runs on
 * every call to run, and the node must contain "zoom".
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class CameraZoom : IScriptItem
    {
        private GameResource m_gameResource;
	   private float m_zoom;
        private bool m_set;
	    public CameraZoom(DataNode n, GameResource gr)
	    {
		    m_gameResource = gr;
		    m_zoom = n.getNode("zoom").getValueF();
            m_set = false;
            if (n.getNode("set")!=null)
            {
                m_set = n.getNode("set").getValueB();
            }
	    }
	    public override void run(float dt)
	    {
		    ComponentCameraController c = (ComponentCameraController)m_gameResource.getGameObjectManager().getComponentsByComponentName("camera_controller")[0];
		    c.setMinZoom(m_zoom);
            if (m_set==true)
            {
                c.setZoom(m_zoom);
            }
	    }
    }
}
