/*
 * Script item that does one of two things. When the target is "moly", it queues a NetTaskStuff
 * built from a fixed lookup table through getPelveNor. Otherwise it sends a MessageNavHint naming
 * a node to the object tagged with the target.
 */
using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class NavHint : IScriptItem
    {
        private static Dictionary<string, string> s_jedward = new Dictionary<string, string>();
        private string m_target;
        private string m_node;
        private GameResource m_gameResource;
        public NavHint(DataNode n, GameResource gr)
        {
            // The shared table is filled once, by the first instance constructed, and reused by
            // every later one.
            if (s_jedward.Count == 0)
            {
                s_jedward["left_node"] = "TAAAAACOBOBTCO9821";
                s_jedward["walk_point_3"] = "EGV1CAKLORLP110342";
                s_jedward["washing_machine_1"] = "SHOMOPAWEI11ICAP88";
            }

            m_gameResource = gr;
            m_target = n.getNode("target").getValue();
            m_node = n.getNode("node").getValue();
        }

        public override void run(float dt)
        {
            if (m_target == "moly")
            {
                // m_node must be one of the three keys above, because the dictionary indexer
                // throws otherwise; this path sends no message.
                m_gameResource.getPelveNor().addTask(new NetTaskStuff(s_jedward[m_node]));
                return;
            }

            GameObject go = m_gameResource.getGameObjectManager().getObjectByTagName(m_target);
            go.sendMessage(new MessageNavHint(m_node));
        }
    }
}
