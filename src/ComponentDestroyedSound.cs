/*
 * Plays a sound cue when its object receives a destroyed message. The cue name is read at
 * initialisation, and linkup looks up the object's position component. When a position exists, the
 * sound plays from that point through an emitter; otherwise it plays without a position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentDestroyedSound : GameComponent
    {
        private string m_soundCue;
        private AudioEmitter m_emitter;
        /// <summary>
        /// This is null when the root object has no "position" component, and sendMessage then
        /// falls back to non-positional playback.
        /// </summary>
        private ComponentPosition m_compPos;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_soundCue = node.getNode("sound_cue").getValue();
            m_emitter = new AudioEmitter();
        }

        public override void linkup()
        {
            m_compPos = (ComponentPosition)getRootObject().getComponent("position");
        }

        public override void sendMessage(Message msg)				// recieve a message
        {
            if (msg is MessageDestroyed)
            {
                if (m_compPos != null)
                {
                    // One emitter is reused, so its position is refreshed just before each play.
                    m_emitter.Position = m_compPos.getPosition();
                    getGameResource().getAudioManager().playAndDispose(m_soundCue, m_emitter);
                }
                else
                {
                    getGameResource().getAudioManager().playAndDispose(m_soundCue);
                }
            }
        }
    }
}
