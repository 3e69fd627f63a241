/*
 * Starts the data's "sound_cue" at linkup and moves it to the object's position on every update.
 * It stops the cue when the component unregisters, and setValue passes cue variables to it while
 * it plays.
 */
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Plays a cue for as long as its object lives, placed at the object's position when it has one.
    /// </summary>
    class ComponentLifetimeSound : GameComponent, IGameUpdateable
    {
        private string m_soundCue;
        private Cue m_cue;
        private ComponentPosition m_compPos;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_soundCue = node.getNode("sound_cue").getValue();
        }

        public override void linkup()
        {
            m_compPos = (ComponentPosition)getRootObject().getComponent("position");
            // The cue is kept so update can place it and unregisterAll can stop it.
            m_cue = getGameResource().getAudioManager().playAndDispose(m_soundCue);
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
            if (m_cue.IsPlaying)
            {
                // AsAuthored lets the cue end as its sound data defines rather than cutting it
                // off.
                m_cue.Stop(AudioStopOptions.AsAuthored);
            }
        }

        public void update(float dt)
        {
            if (m_compPos != null)
            {
                getGameResource().getAudioManager().apply3D(m_cue, m_compPos.getPosition());
            }
        }

        public void setValue(string variable, float value)
        {
            // A value sent after the cue has ended is dropped.
            if (m_cue.IsPlaying)
            {
                m_cue.SetVariable(variable, value);
            }
        }
    }
}
