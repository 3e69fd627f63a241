using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class DataNode
    {
        String m_value;
        String m_name;
        List<DataNode> m_dataNodes = new List<DataNode>();

        public static DataNode createFromFile(String filename)
        {
            /* load up the XML with the build-in C# notation */
            XmlDocument xml = new XmlDocument();
            // Load runs before the hash check, so malformed XML throws before any comparison is
            // made.
            xml.Load(filename);

            /* Check that our game-xml hasn't been tampered with. Do not allow the user to override the xml.. */
            String lower = filename.ToLowerInvariant();
            // Only files listed in s_hashes are checked, keyed by the lower-case path. A listed
            // file whose text hash differs from the stored one exits the game.
            if (GameProtection.s_hashes.ContainsKey(lower))
            {
                using (FileStream binaryFile = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader stream = new StreamReader(binaryFile))
                {
                    String contents = stream.ReadToEnd();

                    if (PelveNor.HashString(contents) != GameProtection.s_hashes[lower])
                    {
                        Game1.exit();
                    }
                }
            }

            /* free the solid System.Xml ..*/
            DataNode dataNode = new DataNode(xml.DocumentElement);
            return dataNode;
        }


        /* Creates a DataNode with a name */
        public DataNode(String name)
        {
            m_name = name;
        }

        /* Creates a DataNode with a name and a value.. */
        public DataNode(String name, String val)
        {
            m_name = name;
            m_value = val;
        }

        /* Constructs a DataNode from an XmlElement, its child elements and attributes becoming sub-nodes */
        public DataNode(XmlElement element)
        {
            // Element text is ignored, so element nodes keep a null value and only attributes
            // carry values.
            m_name = element.Name;
            m_value = null;


            // Child elements are added before attributes. getNode(name) therefore prefers an
            // element over an attribute with the same name.
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    m_dataNodes.Add(new DataNode((XmlElement)node));
                }
            }

            foreach (XmlAttribute attribute in element.Attributes)
            {
                m_dataNodes.Add(new DataNode(attribute));
            }

        }

        public DataNode(XmlAttribute attribute)
        {
            m_name = attribute.Name;
            m_value = attribute.Value;
        }

        /* Grabs two Vector parts and stuffs into a single Vector 2 */
        public Vector2 getVector(String x, String y)
        {
            return new Vector2(getNode(x).getValueF(),getNode(y).getValueF());
        }

        /* Grabs three Vector parts and stuffs into a single Vector3 */
        public Vector3 getVector(String x, String y, String z)
        {
            // z is optional and defaults to 0.
            DataNode zNode = getNode(z);
            if (zNode == null)
            {
                return new Vector3(getNode(x).getValueF(), getNode(y).getValueF(), 0.0f);
            }
            return new Vector3(getNode(x).getValueF(), getNode(y).getValueF(), getNode(z).getValueF());
        }

        /* Returns a node as a Vector3, with the Tags x,y AND z */
        public Vector3 getVector()
        {
            return getVector("x", "y", "z");
        }

        /* A recursive merge system. Merges two DataNode trees together
         * see merge for more information. */
        private void recurseMerge(DataNode modify, DataNode data)
        {
            /* for each child node in data, compare to modify, and add/update */
            for (int i = 0; i < data.getNodeCount(); ++i)
            {
                // Matches a child by name and by its position among same-named siblings. Unmatched
                // children are appended as the same object, not a copy. A matched node takes the
                // data's value, which is null for element nodes.
                DataNode node = data.getNode(i).getComparision(data, modify);
                if (node == null)
                {
                    modify.addNode(data.getNode(i));
                }
                else
                {
                    node.setValue(data.getNode(i).getValue());
                    if (data.getNode(i).getNodeCount() > 0)
                    {
                        recurseMerge(node, data.getNode(i));
                    }
                }
            }
        }

        /* Method to merge two DataNode heirarchies
         * with tags of :
         *       { merge { commandlist } }
         * command list :
         *    { override { override=nodetype } { unique=tagname } { name=tagvalue } { index=0 } { data={data to update} } }
         *    { add { data = {32,21, 123} } */
        public void merge(DataNode second)
        {
            /* for all the sub nodes .. */
            int size = second.getNodeCount();
            // "override" entries edit one existing subtree in place; "add" entries append their
            // children as they are. Entries with any other name are ignored.
            for (int i = 0; i < size; ++i)
            {
                DataNode dn = second.getNode(i);
                if (dn.getName() == "override")
                {
                    String nodeType = dn.getNode("override").getValue();
                    String uniqueTagName = dn.getNode("unique").getValue();
                    String uniqueTagValue = dn.getNode("name").getValue();

                    // index picks among matches only. For example, index 1 selects the second
                    // nodeType child whose unique tag equals name.
                    int index = 0;
                    if (dn.getNode("index") != null)
                    {
                        index = dn.getNode("index").getValueI();
                    }

                    DataNode node = getNodeContaining(nodeType, uniqueTagName, uniqueTagValue, index);
                    DataNode newContent = dn.getNode("data");

                    recurseMerge(node, newContent);
                }
                else if (dn.getName() == "add")
                {
                    for (int j = 0; j < dn.getNodeCount(); ++j)
                    {
                        addNode(dn.getNode(j));
                    }
                }
            }
        }

        /* adds a new subnode of type DataNode to the 'this' */
        public void addNode(DataNode node)
        {
            m_dataNodes.Add(node);
        }

        public void removeNode(String name)
        {
            // The loop breaks straight after Remove because changing the list ends the foreach
            // enumeration. Only the first match is removed.
            foreach (DataNode dn in m_dataNodes)
            {
                if (dn.getName().Equals(name))
                {
                    m_dataNodes.Remove(dn);
                    break;
                }
            }
        }

        public void removeNode(DataNode node)
        {
            m_dataNodes.Remove(node);
        }

        public int getNodeCount()
        {
            return m_dataNodes.Count;
        }

        public DataNode getNode(int index)
        {
            return m_dataNodes[index];
        }

        /* returns a DataNode with the subsequent string name */
        public DataNode getNode(String name)
        {
            foreach (DataNode dn in m_dataNodes)
            {
                if (dn.getName().Equals(name))
                {
                    return dn;
                }
            }
            return null;
        }

        /* returns a specific index of a DataNode in 'this' */
        public DataNode getNode(String name, int index)
        {
            // i counts only nodes with the given name, so index 0 means the first node of that
            // name.
            int i = 0;
            foreach (DataNode dn in m_dataNodes)
            {
                if (dn.getName().Equals(name))
                {
                    if (index == i)
                    {
                        return dn;
                    }
                    ++i;
                }
            }
            return null;
        }

        /* Returns the first DataNode that matches the name and value provided */
        public DataNode getNode(String name, String val)
        {
            foreach (DataNode dn in m_dataNodes)
            {
                if (dn.getName().Equals(name) && String.Equals(dn.getValue(), val))
                {
                    return dn;
                }
            }
            return null;
        }

        /* Returns the first DataNode ('Name') that has a child named 'subName' that has a value 'val' */
        public DataNode getNodeContaining(String name, String subName, String val, int index)
        {
            DataNode node = null;
            int n = 0;
            // n counts only nodes that have the requested child value, not every node named name.
            foreach (DataNode dn in m_dataNodes)
            {
                if (dn.getName().Equals(name))
                {
                    node = dn.getNode(subName, val);

                    if (node != null)
                    {
                        if (n == index)
                        {
                            return dn;
                        }
                        n++;
                    }
                }
            }
            return null;
        }

        public String getName()
        {
            return m_name;
        }

        /* Getters - converts the underlying node value to their respective return types */

        /* retruns this DataNode's value as a String */
        public String getValue()
        {
            return m_value;
        }
        public double getValueD()
        {
            // Invariant culture keeps "1.5" readable whatever the machine locale is. A null value
            // converts to zero or false; text that cannot be parsed throws FormatException.
            return Convert.ToDouble(m_value, System.Globalization.CultureInfo.InvariantCulture);
        }
        public float getValueF()
        {
            return Convert.ToSingle(m_value, System.Globalization.CultureInfo.InvariantCulture);
        }
        public int getValueI()
        {
            return Convert.ToInt32(m_value, System.Globalization.CultureInfo.InvariantCulture);
        }
        public Boolean getValueB()
        {
            return Convert.ToBoolean(m_value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /* Setters - sets this DataNode's value */
        public void setValue(String val)
        {
            m_value = val;
        }

        public void setValue(float val)
        {
            m_value = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public void setValue(int val)
        {
            m_value = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /* compares one DataNode tree with another, by navigating to the current node and comparing later..*/
        public DataNode getComparision(DataNode parentNode, DataNode comparisonParent)
        {
            // Finds this node's position among same-named children of parentNode and returns the
            // child at the same position in comparisonParent. For example, the second "item" under
            // parentNode maps to the second "item" under comparisonParent, or null if there is
            // none.
            if (comparisonParent == null || parentNode == null)
            {
                return null;
            }
            String name = getName();
            int i = 0;
            while (true)
            {
                DataNode dn = parentNode.getNode(name, i);
                if (dn == null)
                {
                    return null;
                }

                if (dn == this)
                {
                    return comparisonParent.getNode(name, i);
                }
                i++;
            }
        }
    }
}
