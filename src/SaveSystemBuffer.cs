using System.IO;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// The bytes of one save file. It keeps the whole stream it is given, whatever its position.
    /// </summary>
    class SaveSystemBuffer
    {
        private byte[] m_data;

        public SaveSystemBuffer(MemoryStream stream)
        {
            m_data = stream.ToArray();
        }

        /// <summary>
        /// Returns a new stream over the bytes, positioned at the start.
        /// </summary>
        public MemoryStream toMemoryStream()
        {
            return new MemoryStream(m_data);
        }
    }
}
