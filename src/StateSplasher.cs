/*
 * Plays a sequence of splash images with full-screen white and black overlays fading between them,
 * then asks for a transition to the "ww_login" state. enter loads three splashes and the two
 * overlay textures and starts at the first splash. update runs a fade-in, wait and fade-out cycle
 * for each splash. draw paints the current splash and then both overlays, using their fade values
 * as alpha. Once the last splash has faded out, getTransition returns the next state's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// One splash image plus the white and black overlay levels its fade-out ends on; the next
    /// splash fades in from those levels.
    /// </summary>
    class Splash
    {
        public Texture2D m_texture;
        public float m_whiteFadeTarg;
        public float m_blackFadeTarg;
    }

    class StateSplasher : State
    {
        Texture2D m_white;
        Texture2D m_black;

        GameResource m_resource;

        List<Splash> m_splashList = new List<Splash>();

	    bool m_complete;

	    /// <summary>
	    /// Overlay opacity from 0 (clear) to 1 (opaque). enter starts black at 1, so the first
	    /// splash fades up from black.
	    /// </summary>
	    float m_blackFade;
        float m_whiteFade;

        float m_timer;

        int m_index;

	    enum FadeState
	    {
		    eFadeIn,
		    eWait,
		    eFadeOut
	    };

	    /// <summary>
	    /// enter does not set this field, so it starts at the enum default, eFadeIn.
	    /// </summary>
	    FadeState m_fadeState;

        public StateSplasher(GameResource gr)
        {
            m_resource = gr;
        }

        public override void enter()
        {
            m_complete = false;
            m_blackFade = 1.0f;
            m_whiteFade = 0.0f;

            Splash s;

            s = new Splash();

            // The first splash fades out to white and the others to black, so the change to the
            // second splash passes through white and the last splash ends on black.
            s.m_texture = m_resource.getContentManager().Load<Texture2D>("data\\splash0");
            s.m_whiteFadeTarg = 1.0f;
            s.m_blackFadeTarg = 0.0f;

            m_splashList.Add(s);

            s = new Splash();
            s.m_texture = m_resource.getContentManager().Load<Texture2D>("data\\splash1");
            s.m_whiteFadeTarg = 0.0f;
            s.m_blackFadeTarg = 1.0f;

            m_splashList.Add(s);

            s = new Splash();
            s.m_texture = m_resource.getContentManager().Load<Texture2D>("data\\splash2");
            s.m_whiteFadeTarg = 0.0f;
            s.m_blackFadeTarg = 1.0f;

            m_splashList.Add(s);

            m_white = m_resource.getContentManager().Load<Texture2D>("data\\white11");
            m_black = m_resource.getContentManager().Load<Texture2D>("data\\black11");

            m_index = 0;
        }

        public override void exit()
        {
            // Emptying the list lets a later enter rebuild it without duplicating the three
            // entries.
            m_splashList.Clear();
        }

        public override void draw()
        {
            if (m_index < m_splashList.Count)
            {
                // Once m_index passes the last splash, only the overlays are drawn.
                m_resource.getSpriteBatch().Draw(m_splashList[m_index].m_texture, new Vector2(0, 0), Color.White);
            }

            // Fade values are clamped to 0..1 and scaled to a 0..255 alpha. Example: 0.5 gives
            // 127.
            byte whiteFadeColour = (byte)(MathHelper.Clamp(m_whiteFade, 0.0f, 1.0f) * 255.0f);
            byte blackFadeColour = (byte)(MathHelper.Clamp(m_blackFade, 0.0f, 1.0f) * 255.0f);
            m_resource.getSpriteBatch().Draw(m_white, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, whiteFadeColour));
            m_resource.getSpriteBatch().Draw(m_black, new Rectangle(0, 0, 1280, 720), new Color(255, 255, 255, blackFadeColour));
        }

        public override void update(float deltaTime)
        {
            if (m_fadeState == FadeState.eFadeIn)
            {
                // During fade-in both overlays fall at 1 per second and are clamped at 0, and the
                // wait starts only when both are clear. Example: from full black the fade-in takes
                // one second, then the splash holds for 4 seconds.
                if(m_whiteFade > 0.0f)
                {
                    m_whiteFade -= deltaTime;
                }
                if (m_whiteFade < 0.0f)
                {
                    m_whiteFade = 0.0f;
                }

                if (m_blackFade > 0.0f)
                {
                    m_blackFade -= deltaTime;
                }
                if (m_blackFade < 0.0f)
                {
                    m_blackFade = 0.0f;
                }

                if (m_blackFade == 0.0f && m_whiteFade == 0.0f)
                {
                    m_fadeState = FadeState.eWait;
                    m_timer = 4.0f;
                }
            }
            else if (m_fadeState == FadeState.eWait)
            {
                m_timer -= deltaTime;
                if (m_timer < 0.0f)
                {
                    m_fadeState = FadeState.eFadeOut;
                }
            }
            else if (m_fadeState == FadeState.eFadeOut)
            {
                // Each overlay moves by deltaTime toward the splash's target from either side and
                // is clamped onto it, so the exact equality test below is eventually met.
                if (m_blackFade < m_splashList[m_index].m_blackFadeTarg)
                {
                    m_blackFade += deltaTime;

                    if (m_blackFade > m_splashList[m_index].m_blackFadeTarg)
                    {
                        m_blackFade = m_splashList[m_index].m_blackFadeTarg;
                    }
                }
                if (m_blackFade > m_splashList[m_index].m_blackFadeTarg)
                {
                    m_blackFade -= deltaTime;

                    if (m_blackFade < m_splashList[m_index].m_blackFadeTarg)
                    {
                        m_blackFade = m_splashList[m_index].m_blackFadeTarg;
                    }
                }


                if (m_whiteFade < m_splashList[m_index].m_whiteFadeTarg)
                {
                    m_whiteFade += deltaTime;

                    if (m_whiteFade > m_splashList[m_index].m_whiteFadeTarg)
                    {
                        m_whiteFade = m_splashList[m_index].m_whiteFadeTarg;
                    }
                }
                if (m_whiteFade > m_splashList[m_index].m_whiteFadeTarg)
                {
                    m_whiteFade -= deltaTime;

                    if (m_whiteFade < m_splashList[m_index].m_whiteFadeTarg)
                    {
                        m_whiteFade = m_splashList[m_index].m_whiteFadeTarg;
                    }
                }


                if (m_whiteFade == m_splashList[m_index].m_whiteFadeTarg && m_blackFade == m_splashList[m_index].m_blackFadeTarg)
                {
                    // Advancing also restarts the fade-in, which clears the overlays to reveal the
                    // next splash.
                    m_index++;
                    if (m_index == m_splashList.Count)
                    {
                        m_complete = true;
                    }
                    m_fadeState = FadeState.eFadeIn;
                }
            }
        }

        public override String getTransition()
        {
            if (m_complete)
            {
                // Returned on every call once complete; null means stay in this state.
                return "ww_login";
            }

            return null;
        }

        public override String getName()
        {
            return "splasher";
        }
    }
}
