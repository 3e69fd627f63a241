using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Stops the current music cue and starts "cue" as the new one. Without a node (stop_music)
    /// the music only stops.
    /// </summary>
    class StartMusic : IScriptItem
    {
        private string m_cue;
        private GameResource m_gameResource;

        public StartMusic(GameResource gr, DataNode n)
        {
            m_gameResource = gr;
            if (n != null)
            {
                m_cue = n.getNode("cue").getValue();
            }
        }

        public override void run(float dt)
        {
            if (m_gameResource.m_musicCue != null && m_gameResource.m_musicCue.IsPlaying)
            {
                m_gameResource.m_musicCue.Stop(AudioStopOptions.AsAuthored);
            }
            m_gameResource.m_musicCue = null;
            if (m_cue != null)
            {
                m_gameResource.m_musicCue = m_gameResource.getAudioManager().playAndDispose(m_cue);
            }
        }
    }
}
