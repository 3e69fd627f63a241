namespace ExcruciatingGuitarVoyage.ScriptItems
{
    /// <summary>
    /// Sets the music "effect" target; the game eases the music towards it.
    /// </summary>
    class SetMusicEffect : IScriptItem
    {
        private float m_effect;
        private GameResource m_gameResource;

        public SetMusicEffect(GameResource gr, DataNode n)
        {
            m_gameResource = gr;
            m_effect = n.getNode("effect").getValueF();
        }

        public override void run(float dt)
        {
            m_gameResource.setMusicEffectTarg(m_effect);
        }
    }
}
