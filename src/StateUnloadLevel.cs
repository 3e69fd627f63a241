/*
 * A transition state that tears down a loaded level and then moves on to a configured next state.
 * Entering stops gameplay and all audio. Leaving clears the game info, objects, updates, render
 * scene, scripts and precache, then forces a garbage collection. The state's name and successor
 * come from the constructor, so one class can serve several unload routes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GamerServices = Microsoft.Xna.Framework.GamerServices;
using System;
using ExcruciatingGuitarVoyage.ScriptItems;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Unloads a level
    /// </summary>
    class StateUnloadLevel : State
    {
        public StateUnloadLevel(GameResource res, string name, string next)
        {
            m_next = next;
            m_name = name;
            m_resource = res;
        }

        public override void draw()
        {
        }

        public override void enter()
        {
            m_resource.getCurrentGameInfo().m_running = false;
            PlayCueMarked.stopAll();
            if (m_resource.m_musicCue != null)
            {
                // AsAuthored lets the cue stop the way its sound data specifies, rather than
                // cutting off at once.
                m_resource.m_musicCue.Stop(AudioStopOptions.AsAuthored);
            }
        }

        public override void exit()
        {
            m_resource.getCurrentGameInfo().reset();
            m_resource.getCurrentGameInfo().m_rendering = false;
            m_resource.getGameObjectManager().clear();
            m_resource.getUpdateManager().clear();
            m_resource.getRenderScene().clear();
            m_resource.getScriptManager().clear();
            GlobalPrecache.clear();
            // Forces a collection right after the level's references are dropped.
            GC.Collect();
        }

        public override string getTransition()
        {
            bool unlock = false;
            if (unlock && m_resource.getCurrentGameInfo().getLevelName().Contains("asylum"))
            {
                return "upgrade";
            }
            return m_next;
        }

        public override void update(float deltaTime)
        {
        }

        public override string getName()
        {
            return m_name;
        }

        private GameResource m_resource;
        private string m_next;
        private string m_name;
    }
}
