/*
 * Runs queued scripts each frame. New scripts go to a pending list and are merged into the running
 * list at the start of run. Scripts whose run returns false are removed afterwards.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage
{
    class ScriptManager
    {
        public ScriptManager(GameResource gr)
        {
            m_gameResource = gr;
        }

        public void run(float dt)
        {
            List<Script> finished = new List<Script>();

            foreach (Script scr in m_toAdd)
            {
                m_runningScripts.Add(scr);
            }
            m_toAdd.Clear();

            foreach (Script scr in m_runningScripts)
            {
                if (!scr.run(dt))
                {
                    finished.Add(scr);
                }
            }

            // Scripts queued during this frame's runs join here but do not run until the next
            // frame. Adding or removing inside the loop above would break the foreach enumeration.
            foreach (Script scr in m_toAdd)
            {
                m_runningScripts.Add(scr);
            }
            m_toAdd.Clear();

            foreach (Script i in finished)
            {
                m_runningScripts.Remove(i);
            }
        }

        public void queueScript(string scriptName, string caller)
        {
            m_toAdd.Add(new Script(scriptName, m_gameResource, caller));
        }

        /// <summary>
        /// Drops both pending and running scripts.
        /// </summary>
        public void clear()
        {
            m_toAdd.Clear();
            m_runningScripts.Clear();
        }

        List<Script> m_runningScripts = new List<Script>();
        List<Script> m_toAdd = new List<Script>();
        GameResource m_gameResource;
    }
}
