namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Sets the object tagged "target" walking to the object tagged "node", at the optional
    /// "speed" (0.3 by default). It does not wait; wait_for_walk does.
    /// </summary>
    class WalkTo : IScriptItem
    {
        private string m_target;
        private string m_node;
        private float m_speed;
        private GameResource m_gameResource;

        public WalkTo(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_target = n.getNode("target").getValue();
            m_node = n.getNode("node").getValue();
            m_speed = 0.3f;
            if (n.getNode("speed") != null)
            {
                m_speed = n.getNode("speed").getValueF();
            }
        }

        public override void run(float dt)
        {
            GameObject walker = m_gameResource.getGameObjectManager().getObjectByTagName(m_target);
            GameObject node = m_gameResource.getGameObjectManager().getObjectByTagName(m_node);
            ComponentPosition from = (ComponentPosition)walker.getComponent("position");
            ComponentPosition to = (ComponentPosition)node.getComponent("position");
            // Faces left unless the node is strictly to the right.
            int dir = -1;
            if (to.getPosition().X > from.getPosition().X)
            {
                dir = 1;
            }
            ComponentAIWalk walk = (ComponentAIWalk)walker.getComponent("ai_walk");
            walk.setTarget(to.getPosition(), dir, m_speed);
        }
    }
}
