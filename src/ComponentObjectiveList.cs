using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Shows the open objectives on the HUD. The list is static, so it outlives levels and is
    /// saved without an instance, in the settings and in each save.
    /// </summary>
    class ComponentObjectiveList : GameComponent, IGameRenderable
    {
        class Objective
        {
            public string m_key;
            public bool m_done;
        }

        /// <summary>
        /// In the order they were added; done ones stay so they are not added again.
        /// </summary>
        static List<Objective> m_objectives = new List<Objective>();

        public override void componentInitialise(string name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject)
        {
        }

        public override void linkup()
        {
            getGameResource().getRenderScene().registerRenderable(this, 6);
        }

        public override void unregisterAll()
        {
            getGameResource().getRenderScene().deregisterRenderable(this, 6);
        }

        static Objective find(string key)
        {
            foreach (Objective o in m_objectives)
            {
                if (o.m_key == key)
                {
                    return o;
                }
            }
            return null;
        }

        public void addObjective(string objective)
        {
            if (find(objective) == null)
            {
                Objective o = new Objective();
                o.m_key = objective;
                m_objectives.Add(o);
            }
        }

        /// <summary>
        /// An objective that was never added is ignored.
        /// </summary>
        public void completeObjective(string objective)
        {
            Objective o = find(objective);
            if (o != null)
            {
                o.m_done = true;
            }
        }

        public static void clear()
        {
            m_objectives.Clear();
        }

        public static void serialise(BinaryWriter writer)
        {
            writer.Write(m_objectives.Count);
            foreach (Objective o in m_objectives)
            {
                writer.Write(o.m_key);
                writer.Write(o.m_done);
            }
        }

        /// <summary>
        /// Replaces the whole list with the one read.
        /// </summary>
        public static void deserialise(BinaryReader reader)
        {
            clear();
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Objective o = new Objective();
                o.m_key = reader.ReadString();
                o.m_done = reader.ReadBoolean();
                m_objectives.Add(o);
            }
        }

        /// <summary>
        /// One row per open objective down the right of the screen: the paper icon, then its text.
        /// </summary>
        public void render(Camera c)
        {
            Vector2 pos = new Vector2(900, 100);
            foreach (Objective o in m_objectives)
            {
                if (o.m_done)
                {
                    continue;
                }
                getGameResource().renderIcon("objective", pos, new Vector2(32, 32), Color.White);
                getGameResource().renderText(0, o.m_key, pos + new Vector2(40, 6), Color.White, false);
                pos.Y += 40;
            }
        }
    }
}
