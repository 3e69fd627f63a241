/*
 * One localised line: its text, an optional audio cue name, how long it is shown, and a played
 * flag that mark sets and clearMarked resets.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class LanguageData
    {
        private String m_text;
        private String m_audioPrefix;
        private float m_delay;
        private Boolean m_played;

        public LanguageData( DataNode node )
        {
            m_text = node.getNode( "text" ).getValue();

            if( node.getNode( "audio" ) != null )
            {
                m_audioPrefix = node.getNode( "audio" ).getValue();
            }

            // The default delay allows 15 characters per second, clamped to 1 to 8 s. Example: 45
            // characters give 3 s and 200 give 8. An explicit delay node overrides this and is not
            // clamped.
            m_delay = MathHelper.Clamp( m_text.Length / 15.0f, 1.0f, 8.0f ); ;

            if( node.getNode( "delay" ) != null )
            {
                m_delay = node.getNode( "delay" ).getValueF();
            }
        }

        public String getText()
        {
            return m_text;
        }

        public float getDelay()
        {
            return m_delay;
        }

        /// <summary>
        /// The parameter is unused, and the result is null when the node had no audio child.
        /// </summary>
        public String getAudioCueName( String name )
        {
            return m_audioPrefix;
        }

        public void clearMarked()
        {
            m_played = false;
        }

        public void mark()
        {
            m_played = true;
        }

        public Boolean hasBeenPlayed()
        {
            return m_played;
        }
    }
}
