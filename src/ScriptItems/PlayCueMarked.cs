using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

//script : play_cue_marked { cue = myCueName, tag = myCueTag }
//script : stop_cue_marked { tag = myCueTag }

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /* An extension of PlayCue, that allows you to store a reference to said Cue,
     * with a string identifier. 
     * You are then able to stop a sepefied Cue via the ScriptItem StopCueMarked */
    class PlayCueMarked : IScriptItem
    {
        GameResource m_gameResource;

        String m_cue;
        String m_tag;
        /// <summary>
        /// Shared by every PlayCueMarked and StopCueMarked and keyed by tag. Playing the same tag
        /// again replaces the stored reference without stopping the earlier cue.
        /// </summary>
        static public Dictionary<String, Cue> s_cueList = new Dictionary<String,Cue>();

        public PlayCueMarked(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_cue = n.getNode("cue").getValue();
            m_tag = n.getNode("tag").getValue();
        }

        public override void run(float dt)
        {
            s_cueList[m_tag] = m_gameResource.getAudioManager().playAndDispose(m_cue);
        }

        /// <summary>
        /// Stops at once rather than as authored, then forgets every tag.
        /// </summary>
        public static void stopAll()
        {
            //get the list of our sounds...
            foreach (Cue cue in s_cueList.Values)
            {
                if (cue.IsPlaying)
                {
                    //.. stop the foreground cue
                    cue.Stop(AudioStopOptions.Immediate);
                }
            }

            s_cueList.Clear();
        }

        /// <summary>
        /// Pause and resume keep the entries, so a later stopcue can still find its cue.
        /// </summary>
        public static void pause()
        {
            foreach (Cue cue in s_cueList.Values)
            {
                if (cue.IsPlaying)
                {
                    cue.Pause();
                }
            }
        }

        public static void resume()
        {
            foreach (Cue cue in s_cueList.Values)
            {
                if (cue.IsPlaying)
                {
                    cue.Resume();
                }
            }
        }
    }

    /* ScriptItem that stops a cue that was started by an instance of PlayCueMarked */
    class StopCueMarked : IScriptItem
    {
        String m_tag;

        public StopCueMarked(DataNode n, GameResource gr)
        {
            m_tag = n.getNode("tag").getValue();
        }

        public override void run(float dt)
        {
            Cue cue = null;

            // AsAuthored lets the cue end the way it was authored instead of cutting it off. The
            // tag is removed even if the cue had already finished, so finished entries do not pile
            // up.
            if (PlayCueMarked.s_cueList.TryGetValue(m_tag, out cue))
            {
                if (cue.IsPlaying==true)
                {
                    cue.Stop(AudioStopOptions.AsAuthored);
                }

                PlayCueMarked.s_cueList.Remove(m_tag);
            }
        }
    }
}
