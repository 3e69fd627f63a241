/*
 * Drives a rotating beam on its game object: a shared table maps pattern characters to BeamState
 * presets holding a target angle in radians, an on flag and a colour. Once linkup has registered
 * it and found the position, colour and alpha components, each triggered update may slide the
 * object between two tagged targets, picks a target state from the pattern or from setBeam, eases
 * the angle toward it, pushes colour, alpha and rotation out, and raycasts along the beam. A hit
 * on an object tagged floatstarpx queues the configured script once per trigger, and render draws
 * a line to the hit or end point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2D.XNA;

namespace ExcruciatingGuitarVoyage
{
    /* BeamState contains the angle, colour, and alpha, information required for a 'beam' */
    class BeamState
    {
        public Color m_col;
        public bool m_on;
        public float m_ang;

        /// <summary>
        /// Takes the angle in degrees and stores it in radians, so the preset table and setBeam
        /// work in degrees while update compares against radians.
        /// </summary>
        public BeamState(float ang, bool on, Color  c)
        {
            m_ang = MathHelper.ToRadians(ang);
            m_on = on;
            m_col = c;
        }
    }

    class ComponentBeam : GameComponent, IGameUpdateable, IGameRenderable
    {
        /// <summary>
        /// Beam reach in world units; raycastMagic clamps it to m_maxLength, so a configured length
        /// of 30 still only reaches 20.
        /// </summary>
        float m_length = 5.5f;                          //length of the beam
        /// <summary>
        /// End of the beam from the latest raycastMagic: the first solid hit point, or the far end
        /// when nothing was hit.
        /// </summary>
        Vector2 m_rayPoint = new Vector2();
        Vector2 m_lockRayPoint;

        int m_inputPosition;                            //used for chained positions/rotations/etc..
        /// <summary>
        /// Current beam angle in radians as eased by update; it starts from the angle node's
        /// integer value.
        /// </summary>
        float m_angle;
        ComponentPosition m_posBase;
        ComponentColor m_colorComp;
        ComponentAlpha m_alphaComp;
        float m_timer;
        String m_pattern;
        /// <summary>
        /// Pattern characters advanced per second of trigger time.
        /// </summary>
        int m_speed = 1;
        int m_maxLength = 20;

        static Dictionary<char, BeamState> s_BeamSettings = new Dictionary<char, BeamState>() ;


        /// <summary>
        /// Target used when no pattern is configured; it starts off and white until setBeam
        /// replaces it.
        /// </summary>
        BeamState m_setBeam;


        bool m_isTriggered;
        /// <summary>
        /// Set by raycastCallback on a floatstarpx hit; update turns it into one script run.
        /// </summary>
        bool m_detection;
        bool m_scriptComplete;
        String m_script;
        String m_target1;
        String m_target2;
        bool m_enabled;
        bool s_setUp;
        /// <summary>
        /// Becomes true after the first triggered update, so render never draws before the
        /// components and ray point have been set.
        /// </summary>
        bool m_set;
        bool m_rayHit;

        static void setUp()
        {
            s_BeamSettings['A'] = new BeamState(-60.0f, true, Color.Red);  //60 degrees left, on, red
            s_BeamSettings['B'] = new BeamState(-30.0f, true, Color.Red);  //30 degrees left, on, red
            s_BeamSettings['C'] = new BeamState(  0.0f, true, Color.Red);  //0 degrees, on, red
            s_BeamSettings['D'] = new BeamState( 30.0f, true, Color.Red);  //30 degrees right, on, red
            s_BeamSettings['E'] = new BeamState( 60.0f, true, Color.Red);  //60 degrees right, on, red
            s_BeamSettings['1'] = new BeamState(-120.0f, true, Color.Red);  //120 degrees left, on, red
            s_BeamSettings['2'] = new BeamState(-180.0f, true, Color.Red);  //180 degrees, on, red
            s_BeamSettings['3'] = new BeamState(-240.0f, true, Color.Red);  //240 degrees left, on, red
            s_BeamSettings['z'] = new BeamState(-90.0f, true, Color.Red);  //90 degrees left, on, red
            s_BeamSettings['x'] = new BeamState(-45.0f, true, Color.Red);  //45 degrees left, on, red
            s_BeamSettings['v'] = new BeamState(45.0f, true, Color.Red);  //45 degrees right, on, red
            s_BeamSettings['b'] = new BeamState(90.0f, true, Color.Red);  //90 degrees right, on, red

        }

        /// <summary>
        /// Reads the beam settings from the node; in_pos and script are read without a null check,
        /// so the node must contain them, while the other values keep their field defaults when
        /// absent.
        /// </summary>
        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            if (s_setUp == false)
            {
                setUp();
            }

            if (node.getNode("pattern") != null)
            {
                m_pattern = node.getNode("pattern").getValue();
            }

            m_inputPosition = node.getNode("in_pos").getValueI();
            m_setBeam = new BeamState(0, false, Color.White);

            if (node.getNode("length") != null)
            {
                m_length = node.getNode("length").getValueF();
            }

            m_script = node.getNode("script").getValue();
            if (node.getNode("speed") != null)
            {
                m_speed = node.getNode("speed").getValueI();
            }

            if (node.getNode("angle") != null)
            {
                m_angle = node.getNode("angle").getValueI();
            }

            if (node.getNode("target1") != null && node.getNode("target2") != null)
            {
                m_target1 = node.getNode("target1").getValue();
                m_target2 = node.getNode("target2").getValue();
                m_enabled = true;
            }

            if (node.getNode("movespeed") != null)
            {
                m_movespeed = node.getNode("movespeed").getValueI();
            }           
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
            //regester our renderables
            getGameResource().getRenderScene().deregisterRenderable(this, 4);
            getGameResource().getRenderScene().deregisterRenderable(this, 5);

        }

        /// <summary>
        /// Registers for updates and render passes 4 and 5, then caches the sibling components that
        /// update and render use every frame.
        /// </summary>
        public override void linkup()
        {
            //regester our renderables
            getGameResource().getRenderScene().registerRenderable(this, 4);
            getGameResource().getRenderScene().registerRenderable(this, 5);
            getGameResource().getUpdateManager().addUpdatable(this);

            m_posBase = (ComponentPosition)getRootObject().getComponent("position", m_inputPosition);
            m_colorComp = (ComponentColor)getRootObject().getComponent("color");
            m_alphaComp = (ComponentAlpha)getRootObject().getComponent("alpha");
        }

        /// <summary>
        /// Sets the target used only when no pattern is configured; the angle is in degrees like
        /// the preset table.
        /// </summary>
        public void setBeam(float angle, bool on, Color col)
        {
            m_setBeam = new BeamState(angle, on, col);
        }

        /// <summary>
        /// A trigger starts the beam and re-arms the one-shot script; an untrigger stops updating
        /// and drawing but keeps m_set and the last angle.
        /// </summary>
        public override void sendMessage(Message msg)
        {

            if (msg is MessageTrigger)
            {
                m_isTriggered = true;

                m_detection = false;
                m_scriptComplete = false;

            }
            if (msg is MessageUntrigger)
            {
                m_isTriggered = false;
                m_detection = false;
            }
        }

        public void update(float dt)
        {
            if (m_isTriggered == true)
            {
                updatePosition(dt);

                m_timer += dt;     
                
                BeamState bsTarget;

                float targetAngle = 0.0f;

                if (m_pattern != null)
                {
                    // Picks the pattern character for the elapsed time: with speed 2 and pattern
                    // "ACE", timer 1.6 gives (int)3.2 = 3, 3 % 3 = 0, so 'A' at -60 degrees. A
                    // character missing from the table throws.
                    int position = (int)(m_timer * m_speed) % m_pattern.Length;
                    char pos = m_pattern[position];
                    bsTarget = s_BeamSettings[pos];
                }
                else
                {
                    bsTarget = m_setBeam;
                }
                
                targetAngle = bsTarget.m_ang;

                /* smoothing stuff */
                float smoothTarget = targetAngle - m_angle;
                // Exponential easing: each update closes the fraction dt of the remaining gap, so
                // at dt 0.02 a 1-radian gap shrinks by 0.02; a dt of 1 or more snaps straight to
                // the target.
                m_angle += smoothTarget * MathHelper.Min(dt*1.0f, 1.0f);


                m_colorComp.setColor(bsTarget.m_col);
                if (bsTarget.m_on == true)
                {
                    // On shows the beam at half alpha; off hides it, though the raycast and
                    // detection below still run.
                    m_alphaComp.setAlpha(0.5f);
                }
                else
                {
                    m_alphaComp.setAlpha(0.0f);
                }

                m_posBase.setMatrix(Matrix.CreateRotationZ(m_angle));

                raycastMagic();

                m_set = true;
            }
            // Queues the script at most once per trigger, tagged with the root object's name;
            // m_scriptComplete blocks repeats until the next MessageTrigger.
            if (m_detection == true && m_script!=null && m_scriptComplete==false)
            {
                getGameResource().getScriptManager().queueScript(m_script, getRootObject().getTagName());
                m_scriptComplete=true;
            }
        }

        /// <summary>
        /// Pass 4 draws a thinner, half-transparent line and captures the ray end; pass 5 draws a
        /// 3-wide line in the component colour to the end last captured in pass 4, so both lines
        /// share one end point.
        /// </summary>
        public void render(Camera c)
        {
            if (m_isTriggered == true && m_set == true)
            {
                Vector3 pos = m_posBase.getLockPos();
                Color col = m_colorComp.getColor();
                float width = 3.0f;
                if (getGameResource().getRenderScene().m_currentPass == 4)
                {
                    col.A = 128;
                    width = 2.0f;
                    m_lockRayPoint = m_rayPoint;
                }
                getGameResource().getLineTool().drawLine(pos.X, pos.Y, m_lockRayPoint.X, m_lockRayPoint.Y, width,col);
            }
        }

        private int m_movespeed = 1;
        /// <summary>
        /// 1 or 2, the target tag updatePosition is heading for.
        /// </summary>
        private int m_currentTarget = 1;

        public float raycastCallback(Fixture f, Vector2 point, Vector2 normal, float fraction)
        {
            // Box2D callback. Returning 0 stops the ray at the first non-sensor hit, and point is
            // the hit point. Returning 1 lets the ray pass through sensors.
            if (f.IsSensor() == false)
            {
                m_rayPoint = point;
                m_rayHit = true;

                // The body's user data is treated as a GameObject; bodies without one give no
                // detection but still stop the ray.
                GameObject obj = (GameObject)f.GetBody().GetUserData();

               if(obj!=null) {
                    if(obj.getTagName() =="floatstarpx")
                   {
                       m_detection=true;
                   }
               }

                return 0.0f;
            }
            return 1.0f;
        }


        /* Creates heaps of rays for our beams */
        void raycastMagic()
        {
            // Marches along the beam in 2-unit segments starting at offsets 0, 2, 4 ... over the
            // beam's length (at most 20 units), the last one cut short at the end, stopping at
            // the first hit.
            float max = Math.Min(m_length, m_maxLength); float add=2; float i = 0;
            m_rayHit = false;
            while (m_rayHit == false && i < max)
            {
                // Segment start lies at offset i along the direction (-sin, cos), which points
                // along +Y at angle 0; for length 5.5 the segments are 0 to 2, 2 to 4 and 4 to
                // 5.5.
                Vector2 ray1 = new Vector2(m_posBase.getPosition().X, m_posBase.getPosition().Y) + new Vector2((float)-Math.Sin(m_angle) * i, (float)Math.Cos(m_angle) * i);
                Vector2 ray2 = ray1 + new Vector2((float)-Math.Sin(m_angle), (float)Math.Cos(m_angle)) * Math.Min(add, max - i);

                // Set before casting so a miss leaves the far end of this segment; a hit in the
                // callback overwrites it with the hit point.
                m_rayPoint = ray2;
                i = i + add;

                getGameResource().getPhysicsManager().getWorld().RayCast(raycastCallback, ray1, ray2);
            }
        }

        /* Used so that we can move the turrets, etc..
         * Moves an object from point a to point b, by the set speed. */
        public void updatePosition(float dt)
        {
            if (m_enabled == true)
            {
                GameObject target;
                
                if (m_currentTarget == 1)
                {
                    target = getObjectManager().getObjectByTagName(m_target1);
                }
                else
                {
                    target = getObjectManager().getObjectByTagName(m_target2);
                }

                ComponentPosition p = (ComponentPosition)target.getComponent("position");

                if (p != null && m_posBase != null)
                {
                    Vector3 distanceTo = p.getPosition() - m_posBase.getPosition();

                    if (distanceTo.Length() > 0.0f)
                    {
                        float l = distanceTo.Length();
                        distanceTo.Normalize();
                        // Step length is min(speed*dt, distance) so it never passes the target:
                        // speed 1, dt 0.5 and distance 0.3 give a 0.3 step.
                        Vector3 result = distanceTo * MathHelper.Min(m_movespeed * dt, l);
                        getRootObject().sendMessage(new MessageTeleport(m_posBase.getPosition() + result, 0.0f));
                    }
                    else
                    {
                        // Only on reaching zero distance does it switch to the other tag, giving a
                        // back-and-forth path.
                        if (m_currentTarget == 1)
                        {
                            m_currentTarget = 2;
                        }
                        else
                        {
                            m_currentTarget = 1;
                        }
                    }
                }
            }
        }
    }
}
