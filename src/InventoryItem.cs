using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// One catalogue entry: key, shown name and icon, plus whether it is held now and whether it
    /// was ever held.
    /// </summary>
    class InventoryItem
    {
        private string m_key;
        private string m_name;
        private Texture2D m_icon;
        private bool m_hasCurrently;
        private bool m_hasEverHad;

        public InventoryItem(DataNode node, GameResource gr)
        {
            m_key = node.getNode("key").getValue();
            m_name = node.getNode("name").getValue();
            // The icon names a texture under data, as the shapes name theirs.
            m_icon = gr.getContentManager().Load<Texture2D>("data\\" + node.getNode("icon").getValue());
        }

        public string getKey()
        {
            return m_key;
        }

        public string getName()
        {
            return m_name;
        }

        public Texture2D getIcon()
        {
            return m_icon;
        }

        public bool hasCurrently()
        {
            return m_hasCurrently;
        }

        public bool hasEverHad()
        {
            return m_hasEverHad;
        }

        /// <summary>
        /// Giving also marks the item as ever held; taking leaves that mark.
        /// </summary>
        public void setHas(bool has)
        {
            m_hasCurrently = has;
            if (has)
            {
                m_hasEverHad = true;
            }
        }

        public void clear()
        {
            m_hasCurrently = false;
            m_hasEverHad = false;
        }

        public void serialise(BinaryWriter writer)
        {
            writer.Write(m_hasCurrently);
            writer.Write(m_hasEverHad);
        }

        public void deserialise(BinaryReader reader)
        {
            m_hasCurrently = reader.ReadBoolean();
            m_hasEverHad = reader.ReadBoolean();
        }
    }
}
