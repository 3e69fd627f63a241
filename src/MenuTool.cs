/*
 * A vertical text menu held in three parallel lists (text, object, enabled) that addItem and clear
 * keep aligned by index. update adds stick input into a movement total and steps one item each
 * time the total reaches plus or minus 1, skipping disabled items. It returns the chosen index, -2
 * for back, or -1. render draws each item 20 px below the previous one and highlights the current
 * item if it is enabled.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class MenuTool
    {
        private List<String> m_items = new List<String>();
        private List<Object> m_objects = new List<Object>();
        private List<Boolean> m_enabled = new List<Boolean>();
        private int m_currentIndex;
        private GameResource m_gameResource;
        private Vector2 m_topPos;
        private Boolean m_center;
        /// <summary>
        /// Stick movement added up between steps; one whole unit moves the selection by one item.
        /// </summary>
        private float m_movement;
        private Boolean m_prePlayerSelect;

        public MenuTool( GameResource gameResource, Vector2 topPos, Boolean center, Boolean prePlayerSelect )
        {
            m_prePlayerSelect = prePlayerSelect;
            m_gameResource = gameResource;
            m_currentIndex = 0;
            m_center = center;
            m_topPos = topPos;
        }

        public void clear()
        {
            m_currentIndex = 0;
            m_items.Clear();
            m_objects.Clear();
            m_enabled.Clear();
        }

        public void addItem( String item, Object o, Boolean enabled )
        {
            m_items.Add( item );
            m_objects.Add( o );
            m_enabled.Add( enabled );
        }

        public void reset()
        {
            m_currentIndex = 0;
            m_movement = 0;
        }

        public int getIndex()
        {
            return m_currentIndex;
        }

        public void setPosition(int index)
        {
            m_currentIndex = index;
        }

        public Object getObject()
        {
            return m_objects[m_currentIndex];
        }

        public String getText()
        {
            return m_items[m_currentIndex];
        }
        
        public void changeText(int index, String s)
        {
            m_items[index] = s;
        }

        /// <summary>
        /// Walks in direction dir until it finds an enabled item and clamps at the ends. The size
        /// counter stops the walk after as many steps as there are items, which leaves index 0 if
        /// none is found. If the end it clamps to is disabled, it searches back the other way.
        /// Example: [on, off, off] at index 1 with dir 1 reaches 2, clamps at 2 (disabled), then
        /// searches down and settles on 0.
        /// </summary>
        public void searchForNextEnabled( int dir )
        {
            int size = m_enabled.Count;

            while( true )
            {
                //nothing left to search
                if( size == 0 )
                {
                    m_currentIndex = 0;
                    return;
                }

                if( m_currentIndex < 0 )
                {
                    m_currentIndex = 0;
                    break;
                }
                else if( m_currentIndex >= m_enabled.Count )
                {
                    m_currentIndex = m_enabled.Count-1;
                    break;
                }
                else if( m_enabled[m_currentIndex] )
                {
                    break;
                }

                m_currentIndex = m_currentIndex + dir;

                size--;
            }

            if( !m_enabled[m_currentIndex] )
            {
                searchForNextEnabled( dir * -1 );
            }
        }

        public int update( float dt )
        {
            int result = -1;
            
            // Moves the index onto an enabled item before input is handled, for example after
            // items were added or changed.
            searchForNextEnabled( 1 );

            float initialMovement = m_movement;
            Boolean push = false;

            PlayerManager pm = m_gameResource.getPlayerManager();
            IControlInfo pcontrol = pm.getPlayerController();

            // Full up on the stick subtracts 16 units per second, moving up the list. At dt 1/60
            // that is about 0.27 per frame, so one step every 4 frames.
            m_movement = m_movement + (-pcontrol.getStickStatus( 0 ).Y*dt*16);
            push |= pcontrol.pressedThisFrame( Control.eActionJump ) || pcontrol.pressedThisFrame( Control.eStart );

            if( pcontrol.pressedThisFrame( Control.eActionBack ) )
            {
                // A push in the same frame overrides this -2.
                result = -2;
            }

            // With the stick released nothing changes, so the partial total is dropped instead of
            // carrying into the next press.
            if (initialMovement == m_movement)
            {
                m_movement = 0;
            }

            if( m_movement >= 1.0f )
            {
                m_movement = 0;
                m_currentIndex++;
                searchForNextEnabled( 1 );
            }

            if( m_movement <= -1.0f )
            {
                m_movement = 0;
                m_currentIndex--;
                searchForNextEnabled( -1 );
            }

            // Keeps the index inside the list even when a step runs past either end.
            if( m_currentIndex < 0 )
            {
                m_currentIndex = 0;
            }

            if( m_currentIndex >= m_items.Count )
            {
                m_currentIndex = m_items.Count-1;
            }

			// An empty menu leaves the index at -1, with nothing to choose.
			if( push && m_items.Count > 0 && m_enabled[m_currentIndex] )
            {
                result = m_currentIndex;
            }

            return result;
        }

        public void render()
        {
            render((byte)255);
        }

        public void render(byte alpha)
        {

            for( int i=0; i<m_items.Count; i++)
            {
                Color colour = new Color((byte)255,(byte)255,(byte)255, alpha);

                if( m_enabled[i] )
                {
                    if( m_currentIndex == i )
                    {
                        colour = new Color((byte)255, (byte)143, (byte)56, alpha);
                    }
                }
                else
                {
                    colour = new Color((byte)128, (byte)128, (byte)128, alpha);
                }

                // Rows are spaced 20 px apart, starting at m_topPos.
                float ypos = i * 20;
                m_gameResource.renderText( 0, m_items[i], m_topPos + new Vector2( 0, ypos ), colour, m_center );
            }
        }
    }
}
