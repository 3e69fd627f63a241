namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Plays the "cue" once and keeps no reference to it.
    /// </summary>
    class AudioCue : IScriptItem
    {
        private string m_cue;
        private GameResource m_gameResource;

        public AudioCue(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_cue = n.getNode("cue").getValue();
        }

        public override void run(float dt)
        {
            m_gameResource.getAudioManager().playAndDispose(m_cue);
        }
    }
}
