/*
 * Tests one inventory item against a compare mode read from config: "has", "not", "hasever" or
 * "haseverandnot" (had it once, not now).
 */
namespace ExcruciatingGuitarVoyage.Conditions
{
    class Inventory : ICondition
    {
        private string m_key;
        private GameResource m_gameResource;
        private string m_action;

        public Inventory(GameResource gr, DataNode n)
        {
            m_gameResource = gr;
            m_key = n.getNode("key").getValue();
            m_action = n.getNode("compare").getValue();
        }

        /// <summary>
        /// Each mode returns true only on its own test; a mode that matches none of the four gives
        /// false.
        /// </summary>
        public bool isTrue()
        {
            // The item is looked up on every call, so the result follows the inventory's current
            // state.
            InventoryItem ii = m_gameResource.getInventory().getItem(m_key);
            if (m_action == "has")
            {
                if (ii.hasCurrently() == true)
                {
                    return true;
                }
            }
            if (m_action == "not")
            {
                if (ii.hasCurrently() == false)
                {
                    return true;
                }
            }
            if (m_action == "hasever")
            {
                if (ii.hasEverHad() == true)
                {
                    return true;
                }
            }
            if (m_action == "haseverandnot")
            {
                if (ii.hasCurrently() == false && ii.hasEverHad() == true)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
