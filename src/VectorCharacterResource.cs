using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Builds each character data file once and hands the same character to every user. Nothing
    /// is evicted.
    /// </summary>
    class VectorCharacterResource
    {
        private GameResource m_gameResource;
        private Dictionary<string, VectorCharacter> m_characters = new Dictionary<string, VectorCharacter>();

        public VectorCharacterResource(GameResource gr)
        {
            m_gameResource = gr;
        }

        /// <summary>
        /// Keyed by the filename exactly as given.
        /// </summary>
        public VectorCharacter getCharacter(string filename)
        {
            VectorCharacter character;
            if (!m_characters.TryGetValue(filename, out character))
            {
                character = new VectorCharacter(m_gameResource, DataNodeResource.getDataNode(filename));
                m_characters[filename] = character;
            }
            return character;
        }
    }
}
