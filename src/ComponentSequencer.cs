/*
 * Steps through named lists of trigger groups on a timer and sends MessageTrigger to every object
 * tagged with each name in the current group. Each Sequence holds one list from config and returns
 * a group whenever its timer passes 1. ComponentSequencer runs one current Sequence at a time,
 * starting with the first in config; setSequence or switchOff changes it.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcruciatingGuitarVoyage
{
    class Sequence
    {
        private List<string> m_triggers = new List<string>();
        private int m_index;
        private float m_t;
        private float m_speed;
        private string m_name;

        public Sequence(DataNode n)
        {
            string seq = n.getNode("sequence").getValue();
            // A sequence string such as "a,b:c" gives two steps: "a", then the group "b:c".
            m_triggers = seq.Split(",".ToCharArray()).ToList();
            m_speed = n.getNode("speed").getValueF();
            m_name = n.getNode("name").getValue();
        }

        public string update(float dt)
        {
            // A step fires when the accumulated dt × speed passes 1, so speed 2 fires about every
            // 0.5 units of dt; leftover time is dropped when m_t resets to 0.
            m_t += dt * m_speed;
            if (m_t > 1.0f)
            {
                m_index += 1;
                m_t = 0;
                // Wraps to the first trigger after the last, so sequences loop.
                if (m_index >= m_triggers.Count)
                {
                    m_index = 0;
                }
                return m_triggers[m_index];
            }
            return null;
        }

        public string getName()
        {
            return m_name;
        }

        /// <summary>
        /// m_t at 1 fires on the next update with positive dt, and index -1 makes that step index
        /// 0. A Sequence fresh from the constructor starts at index 0 instead, so its first fired
        /// step is index 1.
        /// </summary>
        public void reset()
        {
            m_t = 1;
            m_index = -1;
        }
    }

    class ComponentSequencer : GameComponent, IGameUpdateable
    {
        private List<Sequence> m_sequences = new List<Sequence>();
        private Sequence m_currentSequence;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            DataNode base_node = node.getNode("sequences");
            int len = base_node.getNodeCount();
            for (int i = 0; i < len; i++)
            {
                DataNode n = base_node.getNode(i);
                if (n.getName() == "sequence")
                {
                    m_sequences.Add(new Sequence(n));
                    // The first sequence read becomes current; with no sequence nodes it stays
                    // null and update does nothing.
                    m_currentSequence = m_sequences[0];
                }
            }
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void switchOff()
        {
            m_currentSequence = null;
        }

        /// <summary>
        /// Every match is assigned, so with duplicate names the last one wins; an unknown name
        /// leaves the current sequence running.
        /// </summary>
        public void setSequence(string name)
        {
            foreach(Sequence seq in m_sequences)
            {
                if (seq.getName() == name)
                {
                    m_currentSequence = seq;
                    m_currentSequence.reset();
                }
            }
        }

        public void update(float dt)
        {
            if (m_currentSequence != null)
            {
                string chosenTrigger = m_currentSequence.update(dt);
                if (chosenTrigger != null)
                {
                    // Each ':'-separated name is a tag, and every object with that tag gets its
                    // own MessageTrigger.
                    List<string> triggers = chosenTrigger.Split(":".ToCharArray()).ToList();
                    foreach (string trigger in triggers)
                    {
                        List<GameObject> gos = getObjectManager().getObjectsByTagName(trigger);
                        foreach (GameObject go in gos)
                        {
                            go.sendMessage(new MessageTrigger());
                        }
                    }
                }
            }

            if (tester != null)
            {
                setSequence(tester);
                tester = null;
            }
        }

        private string tester = null;
    }
}
