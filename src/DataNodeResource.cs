/*
 * Caches parsed data files by their exact filename string: the first request reads the file with
 * DataNode.createFromFile, and later requests for the same string return that same node.
 */
using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage
{
    class DataNodeResource
    {
        static Dictionary<string, DataNode> m_dataNodes = new Dictionary<string, DataNode>();
        public static DataNode getDataNode(string filename)
        {
            DataNode node;
            if (!m_dataNodes.TryGetValue(filename, out node))
            {
                node = DataNode.createFromFile(filename);
                m_dataNodes[filename] = node;
            }
            return node;
        }
    }
}
