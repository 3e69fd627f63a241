/*
 * Loads the XACT engine, sound bank and wave bank when constructed. Each frame it follows the
 * camera and updates the engine. Cues are played either flat or placed in 3D. The positional
 * overloads build an emitter facing +Z with -Y up, then pull its position toward the listener by
 * the zoom factor before Apply3D. update must run each frame so that the listener and zoom used by
 * the 3D calls match the camera, and music plays at 0.8 volume while
 * ComponentTalkable.m_mainSlotQueue has entries.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace ExcruciatingGuitarVoyage
{
    class AudioManager
    {
        private AudioEngine m_engine;
        private AudioListener m_listener = new AudioListener();
        private SoundBank m_soundBank;
        private WaveBank m_waveBank;
        /// <summary>
        /// Divisor for emitter distances, kept at 1 or more. It stays 1, which means no scaling,
        /// until the first update.
        /// </summary>
        private float m_zoom = 1.0f;

        public AudioManager()
        {
            m_engine = new AudioEngine( "Content\\EGV_Audio.xgs" );
            m_soundBank = new SoundBank( m_engine, @"Content\Sound Bank.xsb" );
            m_waveBank = new WaveBank( m_engine, @"Content\Wave Bank.xwb" );
        }

        public SoundBank getSoundBank()
        {
            return m_soundBank;
        }

        public void update( Camera c )
        {
            // The listener follows only the camera's X and Y, at a fixed depth of -10.
            m_listener.Position = new Vector3( c.m_pos.X, c.m_pos.Y, -10.0f );
            // Uses the same up and forward axes as the emitters built in the positional overloads,
            // so positions stay consistent between them.
            m_listener.Up = new Vector3( 0, -1.0f, 0 );
            m_listener.Forward = new Vector3( 0, 0, 1 );
            m_listener.Velocity = Vector3.Zero;

            // Example: camera Z of -60 gives zoom 2, which halves emitter distances. Z of -15
            // gives 0.5, which is raised to 1, so sounds are never pushed farther than they really
            // are.
            m_zoom = -c.m_pos.Z / 30.0f;
            if( m_zoom <= 1.0f )
            {
                m_zoom = 1.0f;
            }

            if( m_engine != null )
            {
                m_engine.Update();
            }

            if (ComponentTalkable.m_mainSlotQueue.Count == 0)
            {
                m_engine.GetCategory("Music").SetVolume(1.0f);
            }
            else
            {
                m_engine.GetCategory("Music").SetVolume(0.8f);
            }
        }

        /// <summary>
        /// Plays the cue without 3D placement and hands it back so the caller can stop or poll it.
        /// </summary>
        public Cue playAndDispose(String cueName)
        {
            Cue c = m_soundBank.GetCue(cueName);
            
            c.Play();

            return c;
        }
        
        public Cue playAndDispose( String cueName, Vector3 pos )
        {   
            AudioEmitter emitter = new AudioEmitter();
            
            emitter.Position = pos;
            emitter.Up = new Vector3( 0,-1.0f,0 );
            emitter.Forward = new Vector3( 0,0,1.0f );

            return playAndDispose( cueName, emitter );
        }

        public Cue playAndDispose( String cueName, AudioEmitter emitter )
        {
            Cue c = m_soundBank.GetCue(cueName);
            

            // Scales the emitter's offset from the listener by 1/zoom. Example: listener at
            // (0,0,-10), emitter at (20,0,0) and zoom 2 give offset (20,0,10), halved to (10,0,5),
            // which ends at (10,0,-5). The caller's emitter object keeps the scaled position.
            emitter.Position = emitter.Position - m_listener.Position;
            emitter.Position = emitter.Position/m_zoom;
            emitter.Position = emitter.Position + m_listener.Position;

            c.Apply3D( m_listener, emitter );

            c.Play();

            return c;
        }

        /// <summary>
        /// Applies the same zoom scaling as the overload above but does not play the cue, for
        /// repositioning a cue that is already running.
        /// </summary>
        public void apply3D( Cue c, AudioEmitter emitter )
        {
            emitter.Position = emitter.Position - m_listener.Position;
            emitter.Position = emitter.Position/m_zoom;
            emitter.Position = emitter.Position + m_listener.Position;

            c.Apply3D( m_listener, emitter );
        }

        public void apply3D (Cue c, Vector3 pos )
        {
            AudioEmitter emitter = new AudioEmitter();

            emitter.Position = pos;
            emitter.Up = new Vector3(0,-1,0);
            emitter.Forward = new Vector3(0,0,1);

            apply3D(c,emitter);
        }
    }
}
