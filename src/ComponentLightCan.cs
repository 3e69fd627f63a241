/*
 * Swings an output position around an input anchor on an arm of fixed length, and sets the
 * object's color and alpha so the beam shows or hides. Each frame, the wanted angle, color and
 * on/off state come from one of two sources. With a pattern, a string is stepped at four
 * characters per second and each character is looked up in a table that all instances share.
 * Without a pattern, the state last passed to setLight is used. The current angle eases toward the
 * wanted one, and then both positions get a Z rotation. A song-start message rewinds the pattern.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Holds one beam setting. The angle is given in degrees and stored in radians.
    /// </summary>
    class LightState
    {
        public LightState(float ang, bool on, Color c)
        {
            m_ang = MathHelper.ToRadians(ang);
            m_on = on;
            m_col = c;
        }

        public Color m_col;
        public bool m_on;
        public float m_ang;
    }

    class ComponentLightCan : GameComponent, IGameUpdateable
    {
        int m_inputPosition;
        int m_outputPosition;
        float m_angle;
        /// <summary>
        /// Distance from the input position to the output position.
        /// </summary>
        float m_length = 5.5f;
        ComponentPosition m_posCompIn;
        ComponentPosition m_posCompOut;
        ComponentColor m_colorComp;
        ComponentAlpha m_alphaComp;

        float m_timer;

        string m_pattern;

        /// <summary>
        /// Maps each pattern character to a beam setting, and is shared by every instance.
        /// </summary>
        static Dictionary<char, LightState> s_lightSettings = new Dictionary<char, LightState>();

        LightState m_setLight;

        bool s_setUp;
        /// <summary>
        /// Fills the character table. It assigns through the indexer, so calling it again replaces
        /// entries instead of throwing on duplicates.
        /// </summary>
        static void setUp()
        {
            s_lightSettings['A'] = new LightState(-30.0f, true, Color.Red);
            s_lightSettings['B'] = new LightState(0.0f, true, Color.Red);
            s_lightSettings['C'] = new LightState(0.0f, false, Color.Red);
            s_lightSettings['D'] = new LightState(30.0f, true, Color.Red);

            s_lightSettings['a'] = new LightState(-30.0f, true, Color.Blue);
            s_lightSettings['b'] = new LightState(0.0f, true, Color.Blue);
            s_lightSettings['c'] = new LightState(0.0f, false, Color.Blue);
            s_lightSettings['d'] = new LightState(30.0f, true, Color.Blue);

            s_lightSettings['i'] = new LightState(0.0f, true, Color.White);
            s_lightSettings['p'] = new LightState(0.0f, true, Color.Green);
            s_lightSettings['P'] = new LightState(0.0f, true, Color.Yellow);

            s_lightSettings['#'] = new LightState(35.0f, true, Color.Green);
            s_lightSettings['='] = new LightState(25.0f, true, Color.Green);
            s_lightSettings['-'] = new LightState(15.0f, true, Color.Green);
            s_lightSettings['0'] = new LightState(5.0f, true, Color.Green);
            s_lightSettings['9'] = new LightState(-5.0f, true, Color.Green);
            s_lightSettings['8'] = new LightState(-15.0f, true, Color.Green);
            s_lightSettings['7'] = new LightState(-25.0f, true, Color.Green);
            s_lightSettings['6'] = new LightState(-35.0f, true, Color.Green);

            s_lightSettings['~'] = new LightState(35.0f, true, Color.Yellow);
            s_lightSettings['+'] = new LightState(25.0f, true, Color.Yellow);
            s_lightSettings['}'] = new LightState(15.0f, true, Color.Yellow);
            s_lightSettings[')'] = new LightState(5.0f, true, Color.Yellow);
            s_lightSettings['('] = new LightState(-5.0f, true, Color.Yellow);
            s_lightSettings['q'] = new LightState(-15.0f, true, Color.Yellow);
            s_lightSettings['3'] = new LightState(-25.0f, true, Color.Yellow);
            s_lightSettings['$'] = new LightState(-35.0f, true, Color.Yellow);

            s_lightSettings[']'] = new LightState(000.0f, true, Color.White);
            s_lightSettings['.'] = new LightState(090.0f, false, Color.White);
            s_lightSettings[','] = new LightState(045.0f, false, Color.White);
            s_lightSettings[':'] = new LightState(090.0f, true, Color.White);
            s_lightSettings[';'] = new LightState(045.0f, true, Color.White);

            s_lightSettings['>'] = new LightState(090.0f, true, Color.Green);
            s_lightSettings['m'] = new LightState(045.0f, true, Color.Green);
            s_lightSettings['@'] = new LightState(090.0f, true, Color.Yellow);
            s_lightSettings['\''] = new LightState(045.0f, true, Color.Yellow);

            s_lightSettings['_'] = new LightState(-0.0f, false, Color.White);

            s_lightSettings['X'] = new LightState(-30.0f, true, Color.Green);
            s_lightSettings['Y'] = new LightState(30.0f, true, Color.Green);
        }

        public override void componentInitialise(string name, DataNode node,
            GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            if (!s_setUp)
            {
                setUp();
            }
            if (node.getNode("pattern") != null)
            {
                m_pattern = node.getNode("pattern").getValue();
            }

            // Both indices are required. They pick which of the root object's position components
            // serve as the anchor and which as the arm end.
            m_inputPosition = node.getNode("in_pos").getValueI();
            m_outputPosition = node.getNode("out_pos").getValueI();

            // Default for lights with no pattern: beam off, white, pointing at angle zero, until
            // setLight is called.
            m_setLight = new LightState(0, false, Color.White);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);

            m_posCompIn = (ComponentPosition)getRootObject().getComponent("position", m_inputPosition);
            m_posCompOut = (ComponentPosition)getRootObject().getComponent("position", m_outputPosition);
            m_colorComp = (ComponentColor)getRootObject().getComponent("color");
            m_alphaComp = (ComponentAlpha)getRootObject().getComponent("alpha");
        }

        public void setLight(float angle, bool on, Color col)
        {
            m_setLight = new LightState(angle, on, col);
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageStartSong)
            {
                // Restarting the timer makes the pattern begin again at its first character when a
                // song starts.
                m_timer = 0.0f;
            }
        }

        public void update(float dt)
        {
            m_timer += dt;

            float ang;
            if (m_pattern != null)
            {
                // Each character lasts a quarter second and the pattern wraps. For example, at 1.3
                // s with a 4-character pattern, (int)5.2 = 5 and 5 % 4 = 1, so the second
                // character is used. A character missing from the table makes the lookup throw.
                int index = (int)(m_timer * 4.0f) % m_pattern.Length;
                char c = m_pattern[index];
                LightState state = s_lightSettings[c];
                ang = state.m_ang;
                m_colorComp.setColor(state.m_col);
                if (state.m_on)
                {
                    // A beam that is on is half transparent, and a beam that is off is fully
                    // transparent.
                    m_alphaComp.setAlpha(0.5f);
                }
                else
                {
                    m_alphaComp.setAlpha(0.0f);
                }
            }
            else
            {
                LightState state = m_setLight;
                ang = state.m_ang;
                m_colorComp.setColor(state.m_col);
                if (state.m_on)
                {
                    m_alphaComp.setAlpha(0.5f);
                }
                else
                {
                    m_alphaComp.setAlpha(0.0f);
                }
            }

            float diff = ang - m_angle;
            // Eases toward the target angle. At 60 frames per second each frame covers a third of
            // the remaining gap, and any frame of 0.05 s or longer snaps straight to the target.
            m_angle += diff * System.Math.Min(dt * 20.0f, 1.0f);

            // The arm points along (-sin a, cos a). At angle 0 the output sits 5.5 units along +Y
            // from the anchor. At 30 degrees it sits about 2.75 toward -X and 4.76 along +Y.
            Vector3 outPos = m_posCompIn.getPosition() + new Vector3(-(float)System.Math.Sin(m_angle), (float)System.Math.Cos(m_angle), 0.0f) * m_length;

            m_posCompOut.setPosition(outPos);
            m_posCompOut.setMatrix(Matrix.CreateRotationZ(m_angle));

            m_posCompIn.setMatrix(Matrix.CreateRotationZ(m_angle));
        }
    }
}
