/*
 * A script step that finds the object with the lift tag and asks its lift component to carry the
 * named user, passing the configured index.
 */
using System;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class UseLift : IScriptItem
    {
        private String m_lift;
        private String m_user;
        private int m_index;

        private GameResource m_gameResource;

        public UseLift(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_lift = n.getNode("lift").getValue();
            m_user = n.getNode("user").getValue();
            m_index = n.getNode("index").getValueI();
        }

        /// <summary>
        /// The lift object and its component are looked up on every run rather than cached, so the
        /// tag is resolved when the step executes.
        /// </summary>
        public override void run(float dt)
        {
            GameObject obj = m_gameResource.getGameObjectManager().getObjectByTagName(m_lift);
            ComponentLift lift = (ComponentLift)obj.getComponent("lift");
            lift.useLift(m_index, m_user);
        }
    }
}
