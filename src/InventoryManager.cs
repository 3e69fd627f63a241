using System.Collections.Generic;
using System.IO;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// The item catalogue from Content\Data\inventory.xml and the player's selection. The
    /// selection is null for the empty slot.
    /// </summary>
    class InventoryManager
    {
        private List<InventoryItem> m_items = new List<InventoryItem>();
        private InventoryItem m_current;

        public InventoryManager(GameResource gr)
        {
            DataNode node = DataNode.createFromFile("Content\\Data\\inventory.xml");
            for (int i = 0; i < node.getNodeCount(); i++)
            {
                if (node.getNode(i).getName() == "item")
                {
                    m_items.Add(new InventoryItem(node.getNode(i), gr));
                }
            }
        }

        /// <summary>
        /// Returns null for a key the catalogue does not hold.
        /// </summary>
        public InventoryItem getItem(string key)
        {
            foreach (InventoryItem ii in m_items)
            {
                if (ii.getKey() == key)
                {
                    return ii;
                }
            }
            return null;
        }

        /// <summary>
        /// A copy of the whole catalogue in its order, held or not; callers may change it.
        /// </summary>
        public List<InventoryItem> getList()
        {
            return new List<InventoryItem>(m_items);
        }

        public InventoryItem getCurrentItem()
        {
            return m_current;
        }

        /// <summary>
        /// Steps the selection through the empty slot and then the held items, in the bar's
        /// order, wrapping at either end.
        /// </summary>
        public void cycle(int direction)
        {
            List<InventoryItem> slots = new List<InventoryItem>();
            slots.Add(null);
            foreach (InventoryItem ii in m_items)
            {
                if (ii.hasCurrently())
                {
                    slots.Add(ii);
                }
            }

            int index = slots.IndexOf(m_current);
            index = (index + direction + slots.Count) % slots.Count;
            m_current = slots[index];
        }

        public void give(string key)
        {
            getItem(key).setHas(true);
        }

        /// <summary>
        /// Taking the selected item moves the selection to the empty slot.
        /// </summary>
        public void take(string key)
        {
            InventoryItem ii = getItem(key);
            ii.setHas(false);
            if (m_current == ii)
            {
                m_current = null;
            }
        }

        /// <summary>
        /// Forgets every item held or ever held, and the selection.
        /// </summary>
        public void clear()
        {
            foreach (InventoryItem ii in m_items)
            {
                ii.clear();
            }
            m_current = null;
        }

        public void serialise(BinaryWriter writer)
        {
            writer.Write(m_items.Count);
            foreach (InventoryItem ii in m_items)
            {
                writer.Write(ii.getKey());
                ii.serialise(writer);
            }
        }

        /// <summary>
        /// Reads the flags back by key and clears the selection.
        /// </summary>
        public void deserialise(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                getItem(reader.ReadString()).deserialise(reader);
            }
            m_current = null;
        }
    }
}
