/*
 * Holds per-run game state: the current level name, a game speed factor, and completion and ending
 * flags. reset clears the flags and the speed but keeps the level name. clear points the level
 * name back at startLevel, and only the level name goes through serialise and deserialise.
 */
using System.IO;

namespace ExcruciatingGuitarVoyage
{
    class CurrentGameInfo
    {
	    string m_levelName = "";
		float m_gameSpeed = 1.0f;
        static public string startLevel = "Content\\Scenes\\crashsite.scene";

        public bool m_running;
        public bool m_rendering;
        bool m_complete;
        bool m_ending;

        public void setLevelName(string levelName)
        {
            m_levelName = levelName;
        }

        public string getLevelName()
        {
            return m_levelName;
        }

        public void reset()
        {
            m_complete = false;
            m_gameSpeed = 1.0f;
            m_ending = false;
        }

        public void complete()
        {
            m_complete = true;
        }

        public bool isComplete()
        {
            return m_complete;
        }

        public float getGameSpeed()
        {
            return m_gameSpeed;
        }

        public void setGameSpeed(float speed)
        {
            m_gameSpeed = speed;
        }

        public void clear()
        {
            m_levelName = startLevel;
        }

        public void serialise(BinaryWriter st)
        {
            // deserialise reads back exactly this one string, so both methods must stay in step if
            // fields are added.
            st.Write(m_levelName);
        }

        public void deserialise(BinaryReader st)
        {
            m_levelName = st.ReadString();
        }

        public void setEnding()
        {
            m_ending = true;
        }

        public bool isEnding()
        {
            return m_ending;
        }
    }
}
