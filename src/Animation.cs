/*
 * Holds one animation track read from a DataNode: playback speed, loop and speed-link flags, and
 * its key frames in file order, which other code reads by index.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class Animation
    {
        private bool m_canReverse;
        private bool m_loop;
        private float m_speed;
        private List<Frame> m_frameList = new List<Frame>();
        private bool m_speedLinked; // True if the frame transition speed is equal to the overall animation's speed

        public Animation(DataNode node)
        {
            // The speed, reverse and loop children are required; speed_link is optional and stays
            // off unless its value is 1.
            m_speed = node.getNode("speed").getValueF();
            m_canReverse = (node.getNode("reverse").getValueI() == 1 ? true : false);
            m_loop = (node.getNode("loop").getValueI() == 1 ? true : false);
            m_speedLinked = false;
            if (node.getNode("speed_link") != null && node.getNode("speed_link").getValueI() == 1)
            {
                m_speedLinked = true;
            }

            for (int i = 0, e = node.getNodeCount(); i < e; ++i)
            {
                if (node.getNode(i).getName() == "frame")
                {
                    m_frameList.Add(new Frame(node.getNode(i)));
                }
            }

        }
        public int getNumFrames() { return m_frameList.Count; }

        /// <summary>
        /// index must be in 0 to getNumFrames() - 1; the list indexer throws otherwise.
        /// </summary>
        public Frame getFrame(int index)
        {
            return m_frameList[index];
        }

        public bool looping()
        {
            return m_loop;
        }

        public float getSpeed()
        {
            return m_speed;
        }

        public bool speedLinked()
        {
            return m_speedLinked;
        }
    }
}
