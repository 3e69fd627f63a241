/*
 * Draws karaoke subtitles with a ball that bounces across the syllables. Each SongLine joins its
 * syllables into one text and records, for each syllable, the centre X of that syllable and the
 * time since the previous one. ComponentSongSubtitles runs a clock and activates each line one
 * second before its start. It updates and draws both the current line and the previous one, so the
 * previous line can finish fading out. While syllables remain, a line slides and fades in; after
 * its last syllable it slides and fades out.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ExcruciatingGuitarVoyage
{
    class SongLine
    {
        private String m_text;
        private float m_startTime;
        private GameResource m_gameResource;
        /// <summary>
        /// X is the syllable's centre measured from the text's left edge, and Y is the seconds
        /// since the previous syllable. The first Y is measured from 0, which lines up with
        /// m_progress being relative to the line start.
        /// </summary>
        private List<Vector2> m_wordTimings = new List<Vector2>();
        private Vector2 m_ballPos;
        private Texture2D m_tex;
        private float m_startX;
        private float m_fade;
        private float m_progress;
        private int m_index;

        public SongLine( DataNode dn, GameResource gr )
        {
            m_gameResource = gr;
            
            int size = dn.getNodeCount();
            float oldTime = 0;

            String sum = "";

            for( int i=0; i<size; i++)
            {
                DataNode n = dn.getNode(i);

                if( n.getName() == "syll" )
                {
                    String word = n.getNode( "word" ).getValue();
                    
                    float sizeA = gr.getFont(0).MeasureString( sum ).X;
                    float sizeB = gr.getFont(0).MeasureString( sum + word ).X;
                    float time = n.getNode( "time" ).getValueF();
                    // Example: a width of 30 for "Hel" and 50 for "Hello" gives X 40, the middle
                    // of "lo". A time of 1.2 after a previous time of 0.8 gives Y 0.4.
                    m_wordTimings.Add( new Vector2( ((sizeB + sizeA)/2.0f), (time - oldTime) ) );
                    oldTime = time;
                    sum = sum + word;
                }
            }

            m_text = sum;
            m_startTime = dn.getNode( "start" ).getValueF();
            m_tex = gr.getContentManager().Load<Texture2D>( "data\\karaoke_lump" );
            // Left edge of the text when it is centred on x 640, the x at which render draws it.
            // It turns syllable X values into screen positions for the ball.
            m_startX = 640 - (gr.getFont(0).MeasureString( m_text ).X / 2.0f);
            m_fade = 0;
        }

        public float getStartTime()
        {
            return m_startTime;
        }

        /// <summary>
        /// preStart is about -1 because lines are activated one second early, so progress reaches 0
        /// at the line's start time.
        /// </summary>
        public void setPreStart(float preStart)
        {   
            m_progress = preStart;
            m_ballPos = new Vector2( -20, 450 );
        }

        public void update( float dt )
        {            
            m_progress += dt;
            
            if( m_index < m_wordTimings.Count )
            {
                // The leftover time is carried into the next syllable, so timings do not drift.
                if(m_progress > m_wordTimings[m_index].Y)
                {
                    m_index++;
					m_progress -= m_wordTimings[m_index - 1].Y;
                }
                
                // The line fades in over half a second while syllables remain, and fades out over
                // one second after the last one.
                m_fade += dt*2;
                if( m_fade > 1.0f )
                {
                    m_fade = 1.0f;
                }
            }
            else
            {
                m_fade -= dt*1.0f;
                if( m_fade < 0.0f )
                {
                    m_fade = 0.0f;
                }
            }

            if( m_index < m_wordTimings.Count )
            {
                // The ball's hop progress from the previous syllable to the current one, from 0 to
                // 1.
                float scale = 0;
                
                if(m_progress >= 0)
                {
                    // A syllable shorter than 0.5 s uses its whole duration for the hop. Longer
                    // syllables hop only in their final 0.5 s; for example, Y 2.0 and progress
                    // 1.75 give m 0.25 and scale 0.5.
                    if(m_wordTimings[m_index].Y < 0.5f)
                    {
                        scale = MathHelper.Clamp(m_progress/m_wordTimings[m_index].Y, 0 ,1);
                    }
                    else
                    {
                         float m = MathHelper.Clamp((m_progress-(m_wordTimings[m_index].Y - 0.5f) ), 0 ,1);
                        scale = m/0.5f;
                    }
                }                
                else if(m_progress < 0)
                {
                    // Before the line starts the same rule applies. Example: a first syllable with
                    // Y 2.0 and progress -0.5 gives scale 0, so the ball waits at its start point.
                    float m = MathHelper.Clamp( m_progress-(m_wordTimings[m_index].Y - 0.5f), 0 ,1);
                    scale = m/0.5f;
                }
            
                // The first syllable's hop starts off to the left at (-20,450) and has no arc.
                Vector2 prePos = new Vector2( -20, 450 );
                if( m_index != 0 )
                {
                    prePos = new Vector2( m_wordTimings[m_index-1].X, 470 );
                }
                Vector2 pos = new Vector2( m_wordTimings[m_index].X, 470 );
                Vector2 finalPos = (pos*scale)+(prePos*(1-scale));    

                if( m_index != 0 )
                {
                    // Arc height: p is |(2s-1)^3|, so scale 0.5 lifts the ball the full 20 px and
                    // scales 0 and 1 lift it by nothing.
                    float p = (float)Math.Abs( Math.Pow( (scale-0.5f)*2.0f, 3 ) );
                    finalPos.Y = finalPos.Y - (1.0f-p)*20.0f;
                }

                m_ballPos = finalPos;
            }
            else
            {
                // After the last syllable the ball rests on that syllable.
                m_ballPos = new Vector2( m_wordTimings[m_wordTimings.Count-1].X, 470 );
            }
        }

        public void render()
        {
            Vector2 fadeOffs = Vector2.Zero;

            if( m_index < m_wordTimings.Count )
            {
                // The Y offset is 30 at fade 0 and 0 at fade 1 while the line comes in. On the way
                // out it goes from 0 to -30, so the line keeps moving up as it fades.
                fadeOffs = new Vector2( 0, (-30.0f*m_fade)+30.0f );            
            }
            else
            {
                fadeOffs = new Vector2( 0, (30.0f*m_fade)-30.0f );
            }
            
            // The ball is shifted by m_startX so that it lines up with the centred text.
            m_gameResource.renderIconTex( m_tex, (m_ballPos + new Vector2(m_startX-20, -22) + fadeOffs), new Vector2(30, 36), new Color( 1.0f, 1.0f, 1.0f, m_fade ) );
            m_gameResource.renderText( 0, m_text, new Vector2(640, 500) + fadeOffs, new Color( 1.0f, 1.0f, 1.0f, m_fade ), true );
        }
    }

    class ComponentSongSubtitles : GameComponent, IGameUpdateable, IGameRenderable
    {
        List<SongLine> m_lines = new List<SongLine>();
        /// <summary>
        /// -1 means no line has started yet.
        /// </summary>
        int m_currentLine = -1;
        float m_timer;

        public override void componentInitialise( String name, DataNode node, GameResource gameResource,
            GameObjectManager objectManager, GameObject gameObject )
        {
            for( int i=0, size=node.getNodeCount(); i<size; i++)
            {
                if( node.getNode( i ).getName() == "line" )
                {
                    m_lines.Add( new SongLine( node.getNode( i ), gameResource ) );
                }
            }
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            getGameResource().getRenderScene().registerRenderable( this, 6 );
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
            getGameResource().getRenderScene().deregisterRenderable( this, 6 );
        }

        public override void sendMessage( Message msg )
        {
        }

        public void update( float dt )
        {
            m_timer = m_timer + dt;

            int next = m_currentLine + 1;
            if( next < m_lines.Count )
            {
                // Example: a line starting at 10 becomes current once the timer passes 9. At most
                // one line advances per frame.
                if( m_timer > m_lines[next].getStartTime() - 1.0f )
                {
                    m_currentLine++;
                    m_lines[next].setPreStart( m_timer - m_lines[next].getStartTime() );
                }
            }

            if( m_currentLine >= 0 && m_currentLine < m_lines.Count )
            {
                m_lines[m_currentLine].update( dt );
            }

            // Keeps updating the previous line so it can finish fading out. Lines older than that
            // are no longer updated or drawn.
            int last = m_currentLine - 1;
            if( last >= 0 && last < m_lines.Count )
            {
                m_lines[last].update( dt );
            }
        }

        public void render( Camera c )
        {
            if( m_currentLine >= 0 && m_currentLine < m_lines.Count )
            {
                m_lines[m_currentLine].render();
            }
            int last = m_currentLine - 1;
            if( last >= 0 && last < m_lines.Count )
            {
                m_lines[last].render();
            }
        }
    }
}
