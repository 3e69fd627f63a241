/*
 * Script item that creates an object from the file under Content\Objects named by the 'object'
 * child, then places it and optionally tags it. With a 'node' child, the object is teleported to
 * the position of the object tagged with that name, plus the optional x offset. Without one, the
 * offset is used as an absolute position, and with neither, no teleport is sent.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class SpawnObject : IScriptItem
    {
        GameResource m_gameResource;
        string m_objectToSpawn;
        string m_nodeToSpawnAt;
        Vector3 m_pos = new Vector3();
        /// <summary>
        /// Set when the node has an 'x' child; the whole vector is then read with getVector.
        /// </summary>
        bool m_hasPos = false;
        string m_tag;
        bool m_hasTag = false;

        public SpawnObject(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_objectToSpawn = n.getNode("object").getValue();
            if (n.getNode("node") != null)
            {
                m_nodeToSpawnAt = n.getNode("node").getValue();
            }
            if (n.getNode("x") != null)
            {
                m_pos = n.getVector();
                m_hasPos = true;
            }
            if (n.getNode("tag") != null)
            {
                m_tag = n.getNode("tag").getValue();
                m_hasTag = true;
            }
        }

        public override void run(float dt)
        {
            GameObject o = m_gameResource.getGameObjectManager().addObject("Content\\Objects\\" + m_objectToSpawn);
            if (m_nodeToSpawnAt != null)
            {
                GameObject nodeObject = m_gameResource.getGameObjectManager().getObjectByTagName(m_nodeToSpawnAt);
                ComponentPosition cp = (ComponentPosition)(nodeObject.getComponent("position"));
                Vector3 pos = cp.getPosition();
                // The new object's tag is blanked when it is spawned at a node. A 'tag' child,
                // applied last, replaces it.
                o.setTagName("");
                if (m_hasPos)
                {
                    // For example, a node at (10, 0, 5) and an offset of (0, 2, 0) place the
                    // object at (10, 2, 5).
                    pos += m_pos;
                }
                o.sendMessage(new MessageTeleport(pos, 0));
            }
            else
            {
                if (m_hasPos)
                {
                    o.sendMessage(new MessageTeleport(m_pos, 0));
                }
            }
            if (m_hasTag)
            {
                o.setTagName(m_tag);
            }
        }
    }
}
