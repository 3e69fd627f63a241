/*
 * Emits line or textured particles into the scene's shared particle manager from a point tied to
 * the object's position component. Continuous emitters add particles in update at per_second times
 * the rate. They carry fractional particles between frames and skip frames whose position projects
 * outside the screen plus a margin. Emitters marked on_destroy emit nothing in update and instead
 * release one burst of per_second particles when unregistered. Only update assigns the particle
 * manager, so emit, and therefore unregisterAll, relies on at least one update having run after
 * linkup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentEmitter : GameComponent, IGameUpdateable
    {
        private ComponentParticleManager m_particleManager = null;
        private ComponentPosition m_position;
        private Color m_particleColor;
        private Vector2 m_maxRandVel;
        private Vector3 m_prevPos;
        private Vector3 m_posSpread;
        private float m_maxLen;
        private bool m_trail;
        private int m_particlesPerSecond;
        private float m_amt = 0.0f;
        private float m_life;
        private float m_fadeLife;
        private Vector3 m_offset;
        private float m_rate;
        private Texture2D m_texture;
        private bool m_onDestroy;
        private Vector2 m_dir;
        private Vector2 m_acc;
        private bool m_hasDir;
        /// <summary>
        /// Margin in pixels around the viewport within which a position still counts as on screen,
        /// shared by all emitters; with a 1280-wide viewport, X may range from -360 to 1640.
        /// </summary>
        public static float s_particleScreenAllowance = 360.0f;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_texture = null;
            m_onDestroy = false;
            if (node.getNode("on_destroy") != null)
            {
                m_onDestroy = node.getNode("on_destroy").getValueB();
            }
            // Color channels are read as 0 to 255 and scaled to 0 to 1 for the float Color
            // constructor.
            m_particleColor = new Color(node.getVector("r", "g", "b") / 255.0f);
            m_posSpread = node.getVector("sx", "sy", "sz");
            m_maxRandVel = node.getVector("mx", "my");
            m_maxLen = node.getNode("len").getValueF();
            m_trail = node.getNode("trail").getValueB();
            m_particlesPerSecond = node.getNode("per_second").getValueI();
            m_life = node.getNode("life").getValueF();
            m_fadeLife = node.getNode("fade_life").getValueF();
            if (node.getNode("dx") != null)
            {
                m_hasDir = true;
                m_dir = node.getVector("dx", "dy");
            }
            if (node.getNode("ax") != null)
            {
                m_acc = node.getVector("ax", "ay");
            }
            if (node.getNode("x") != null)
            {
                m_offset = node.getVector();
            }
            // start_rate multiplies per_second in update and defaults to 1 when absent.
            if (node.getNode("start_rate") != null)
            {
                m_rate = node.getNode("start_rate").getValueF();
            }
            else
            {
                m_rate = 1.0f;
            }
            if (node.getNode("texture") != null)
            {
                string file = node.getNode("texture").getValue();
                // Keeps only the text before the first dot, so "spark.png" loads Data\spark; a
                // name with no dot makes IndexOf return -1 and Substring throw.
                file = file.Substring(0, file.IndexOf("."));
                m_texture = getGameResource().getContentManager().Load<Texture2D>("Data\\" + file);
            }
        }

        public override void linkup()
        {
            // Cleared so that update looks the particle manager up again.
            m_particleManager = null;
            m_position = (ComponentPosition)getRootObject().getComponent("position");
            m_prevPos = m_position.getPosition();
            getGameResource().getUpdateManager().addUpdatable(this);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);

            if (m_onDestroy)
            {
                Vector3 p = m_position.getPosition();

                RenderScene rs = getGameResource().getRenderScene();

                Camera c = rs.getCamera();

                Viewport v = rs.getViewport();

                Vector3 projectedPosition = v.Project(p, c.getProjection(v.AspectRatio), c.getView(), Matrix.Identity);

                // A Z above 1 means the point lies past the far plane; the other tests reject
                // points more than s_particleScreenAllowance pixels outside the viewport.
                if (projectedPosition.Z > 1 || projectedPosition.X > v.Width + s_particleScreenAllowance || 
                    projectedPosition.X < 0 - s_particleScreenAllowance ||
                    projectedPosition.Y > v.Height + s_particleScreenAllowance ||
                    projectedPosition.Y < 0 - s_particleScreenAllowance)
                {
                    // off screen
                    return;
                }

                // The whole per-second count is released at once as the destruction burst.
                m_amt = m_particlesPerSecond;

                int toMake = (int)Math.Floor(m_amt);

                emit(toMake);
            }
        }

        public void emit(int toMake)
        {
            // The offset is transformed by the position matrix, so it follows the object's
            // rotation and translation.
            Vector3 offsetConverted = Vector3.Transform(m_offset, m_position.getMatrix());

            for (int i = 0; i < toMake; i++)
            {
                // Next(-1000, 1000) yields -1000 to 999, so each axis is offset by up to the
                // spread either way in steps of a thousandth; Z is dropped because particles are
                // placed in 2D.
                Vector3 p = m_position.getPosition() + new Vector3(getGameResource().s_random.Next(-1000, 1000) * m_posSpread.X / 1000.0f, getGameResource().s_random.Next(-1000, 1000) * m_posSpread.Y / 1000.0f, 0) + offsetConverted;

                Vector2 pos = new Vector2(p.X, p.Y);

                Vector2 vel = m_particleManager.getRandVelocity(m_maxRandVel);

                if (m_hasDir)
                {
                    vel += m_dir;
                }

                // The segment's direction follows the velocity; a zero velocity is not normalized,
                // which avoids a divide by zero, and stays zero.
                Vector2 length = vel;
                if (length.Length() > 0)
                {
                    length.Normalize();
                }

                // Scales the unit direction by a random fraction of m_maxLen: with velocity (3,4),
                // len 10 and a draw of 500, the unit vector (0.6,0.8) becomes (3,4).
                length *= (getGameResource().s_random.Next(0, 1000) * m_maxLen) / 1000.0f;

                m_particleManager.addParticle(pos, pos + length, m_life, m_fadeLife, vel, 0.0f, m_particleColor, m_texture, m_acc);
            }
        }

        public void update(float dt)
        {
            GameResource gr = getGameResource();
            if (m_particleManager == null)
            {
                // Takes the first component named particle_manager, so at least one must exist.
                m_particleManager = (ComponentParticleManager)gr.getGameObjectManager().getComponentsByComponentName("particle_manager")[0];
            }

            if (m_particlesPerSecond == 0)
            {
                return;
            }

            // on_destroy emitters emit only from unregisterAll.
            if (m_onDestroy)
            {
                return;
            }

            Vector3 p = m_position.getPosition();

            RenderScene rs = gr.getRenderScene();

            Camera c = rs.getCamera();

            Viewport v = rs.getViewport();

            Vector3 projectedPosition =  v.Project(p, c.getProjection(v.AspectRatio), c.getView(), Matrix.Identity);

            if (projectedPosition.Z > 1 || projectedPosition.X > v.Width + s_particleScreenAllowance ||
                projectedPosition.X < 0 - s_particleScreenAllowance ||
                projectedPosition.Y > v.Height + s_particleScreenAllowance ||
                projectedPosition.Y < 0 - s_particleScreenAllowance)
            {
                // off screen
                return;
            }

            // Accumulates fractional particles: at 30 per second, rate 1 and dt 1/60 it adds 0.5 a
            // frame, so one particle appears every second frame and the remainder carries over;
            // nothing accumulates while off screen.
            m_amt += dt * m_particlesPerSecond * m_rate;

            int toMake = (int)Math.Floor(m_amt);

            m_amt -= toMake;

            emit(toMake);

            m_prevPos = m_position.getPosition();
        }


        public override void sendMessage(Message msg)
        {
            
        }
    }
}
