/*
 * Script item like SpawnObject, except the object is built from the inline data under the 'object'
 * child rather than from a file, and no tag is set or cleared. Placement follows the same rules:
 * node position plus optional offset, the offset alone, or no teleport.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class SpawnObjectData : IScriptItem
    {
        GameResource m_gameResource;
        /// <summary>
        /// Kept as a node and handed to addObject on each run.
        /// </summary>
        DataNode m_objectToSpawn;
        string m_nodeToSpawnAt;
        Vector3 m_pos = new Vector3();
        bool m_hasPos = false;

        public SpawnObjectData(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_objectToSpawn = n.getNode("object");
            if (n.getNode("node") != null)
            {
                m_nodeToSpawnAt = n.getNode("node").getValue();
            }
            if (n.getNode("x") != null)
            {
                m_pos = n.getVector();
                m_hasPos = true;
            }
        }

        public override void run(float dt)
        {
            GameObject o = m_gameResource.getGameObjectManager().addObject(m_objectToSpawn);
            if (m_nodeToSpawnAt != null)
            {
                GameObject nodeObject = m_gameResource.getGameObjectManager().getObjectByTagName(m_nodeToSpawnAt);
                ComponentPosition cp = (ComponentPosition)(nodeObject.getComponent("position"));
                Vector3 pos = cp.getPosition();
                if (m_hasPos)
                {
                    pos += m_pos;
                }
                o.sendMessage(new MessageTeleport(pos, 0));
            }
            else
            {
                // Without a node, the offset is an absolute position. With neither a node nor an
                // offset, the object stays where addObject put it.
                if (m_hasPos)
                {
                    o.sendMessage(new MessageTeleport(m_pos, 0));
                }
            }
        }
    }
}
