namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// An item of a menu focus chain. The links are null at the ends of the chain.
    /// </summary>
    class GUIItem
    {
        private bool m_selected;
        private GUIItem m_next;
        private GUIItem m_prev;

        /// <summary>
        /// Returns true when the item takes the character.
        /// </summary>
        public virtual bool input(char input)
        {
            return false;
        }

        public bool isSelected()
        {
            return m_selected;
        }

        public void setSelected(bool selected)
        {
            m_selected = selected;
        }

        public GUIItem getNext()
        {
            return m_next;
        }

        public void setNext(GUIItem next)
        {
            m_next = next;
        }

        public GUIItem getPrev()
        {
            return m_prev;
        }

        public void setPrev(GUIItem prev)
        {
            m_prev = prev;
        }
    }
}
