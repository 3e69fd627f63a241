using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /* Script command to control the camera script system.
     * The camera_controller supports following multiple gameobjects in the level, we use this script command
     * to adjust the list of tag names. */

    class AddFocalPoint : IScriptItem
    {
        GameResource m_gameResource;

        String m_value;
        Boolean m_set;
        Boolean m_jump;


        public AddFocalPoint(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_value = n.getNode("target").getValue();

            // set and jump are optional and default to false, so the plain command adds the target
            // to the follow list.
            m_set = false;
            m_jump = false;
            
            if (n.getNode("set") != null)
            {
                m_set = n.getNode("set").getValueB();
            }
            if (n.getNode("jump") != null)
            {
                m_jump = n.getNode("jump").getValueB();
            }
        }

        public override void run(float dt)
        {
            // Uses the first camera_controller component found, so at least one must exist in the
            // level.
            ComponentCameraController controller = (ComponentCameraController)m_gameResource.getGameObjectManager().getComponentsByComponentName("camera_controller")[0];

            // jump takes precedence over set when both are true.
            if (m_jump == true)
            {
                controller.jumpFollow(m_value);
            }
            else if (m_set == false)
            {
                controller.addFollow(m_value);
            }
            else
            {
                controller.setFollow(m_value);
            }
                
        }
    }
}
