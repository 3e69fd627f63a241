/*
 * Does all its work in enter: it stops rendering and running, resets the game info, saves, adds
 * the system object, clears the main talk queue, records chapter flags, precaches and loads the
 * level's scene. It then moves to the "game" state, and exit forces a garbage collection.
 */
using System;
using System.Linq;
using System.Globalization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace ExcruciatingGuitarVoyage
{
	//! This state loads a level for you (:
    class StateLoadLevel:State
    {
        /// <summary>
        /// Static, so each flag stays set for the rest of the process once a matching level name
        /// has been loaded.
        /// </summary>
        public static Boolean m_reachedChap1=false;
        public static Boolean m_reachedChap2 = false;
        public StateLoadLevel(GameResource res)
        {
           
            m_resource = res;
            
        }
        GameResource m_resource;
        public override void draw()
        {
           
        }
        public override void enter()
        {
            m_resource.getCurrentGameInfo().m_rendering = false;
            m_resource.getCurrentGameInfo().m_running = false;
            m_resource.getCurrentGameInfo().reset();
            m_resource.save(System.Convert.ToString(m_resource.m_savePost,CultureInfo.InvariantCulture));
            m_resource.getGameObjectManager().addObject("Content\\Objects\\Object_system.object");
            ComponentTalkable.m_mainSlotQueue.Clear();
            String ln = m_resource.getCurrentGameInfo().getLevelName();
            if (ln.Contains("intro"))
            {
                m_reachedChap1 = true;
            }
            if (ln.Contains("main"))
            {
                m_reachedChap2 = true;
            }
            {
                // Takes the file name between the last backslash and ".scene": for
                // "Content\\Levels\\main.scene" the backslash is at 14 and ".scene" at 19, giving
                // start 15 and length 4, so "main".
                String levelname = ln.Substring(ln.LastIndexOf('\\')+1, ln.LastIndexOf(".scene")-1-ln.LastIndexOf('\\'));
                // Any exception from precaching is swallowed, so the scene still loads without a
                // precache list.
                try{
                    GlobalPrecache.precache(m_resource,"Content\\precache\\"+levelname+".xml");
                }catch{}
            }
            m_resource.getGameObjectManager().loadScene(m_resource.getCurrentGameInfo().getLevelName());
           
        }
        public override void exit()
        {
            System.GC.Collect();
        }
        public override string getTransition()
        {
            return "game";
        }
        public override void update(float deltaTime)
        {
        }
        public override string getName()
        {
            return "load_level";
        }
    }

}
