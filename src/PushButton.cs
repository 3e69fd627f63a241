/*
 * A text button GUI item. A carriage-return input latches it as pushed until reset is called. It
 * is drawn white when selected and gray otherwise.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class PushButton : GUIItem
    {
        private String m_name;
        private Vector2 m_pos;
        private GameResource m_gameResource;
        private Boolean m_pushed;

        public PushButton( String name, Vector2 pos, GameResource gr )
        {
            m_gameResource = gr;
            m_pos = pos;
            m_name = name;
        }

        public Boolean isPushed()
        {
            return m_pushed;
        }

        /// <summary>
        /// Returns true for every character, not only carriage return.
        /// </summary>
        public override Boolean input( char input )
        {
            if( input == '\r' )
            {
                m_pushed = true;
            }

            return true;
        }

        /// <summary>
        /// The latch stays set until reset is called, so a caller that reads isPushed must reset it
        /// to detect the next press.
        /// </summary>
        public void reset()
        {
            m_pushed = false;
        }

        public void render()
        {
            Color colour = Color.White;

            if( !isSelected() )
            {
                colour = Color.Gray;
            }

            m_gameResource.renderText( 0, m_name, m_pos, colour, false );
        }
    }
}
