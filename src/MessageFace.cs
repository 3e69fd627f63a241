/*
 * Message carrying an integer facing direction; the constructor always replaces the field's
 * default of 1.
 */
namespace ExcruciatingGuitarVoyage
{
    class MessageFace : Message
    {
        private int m_faceDir = 1;

        public MessageFace(int faceDir)
        {
            m_faceDir = faceDir;
        }

        public int getFaceDir()
        {
            return m_faceDir;
        }
    }
}
