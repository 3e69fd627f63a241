/*
 * A script step that sets a light can: when run, it finds the object tagged with the target name
 * and sets its "light_can" component's angle, on/off state and colour. All values are read once
 * from the data node at construction, but the object lookup happens again on every run.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class SetLightCan : IScriptItem
    {
        string m_target;
        GameResource m_gameResource;
        float m_angle;
        bool m_on;

        Microsoft.Xna.Framework.Graphics.Color m_color;

        public SetLightCan(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_target = n.getNode("target").getValue();
            m_on = n.getNode("on").getValueB();
            m_angle = n.getNode("angle").getValueF();
            m_color = ComponentColor.getColor(n);
        }

        public override void run(float dt)
        {
            GameObject go = m_gameResource.getGameObjectManager().getObjectByTagName(m_target);
            ComponentLightCan lightCan = (ComponentLightCan)go.getComponent("light_can");
            
            lightCan.setLight(m_angle, m_on, m_color);
        }        
    }
}
