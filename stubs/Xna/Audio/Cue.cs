// Part of the XNA 3.1 stand-in: a cue that plays nothing but keeps its state as XACT does (a paused cue still counts as playing).
namespace Microsoft.Xna.Framework.Audio
{
    public class Cue
    {
        private bool m_playing;
        private bool m_paused;
        private bool m_stopped;

        public bool IsPlaying { get { return m_playing; } }
        public bool IsPaused { get { return m_paused; } }
        public bool IsStopped { get { return m_stopped; } }

        public void Play() { m_playing = true; }

        public void Pause()
        {
            if (m_playing) m_paused = true;
        }

        public void Resume() { m_paused = false; }

        public void Stop(AudioStopOptions options)
        {
            m_playing = false;
            m_paused = false;
            m_stopped = true;
        }

        public void SetVariable(string name, float value) { }

        public void Apply3D(AudioListener listener, AudioEmitter emitter) { }
    }
}
