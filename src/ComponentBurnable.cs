/*
 * Makes an object burn once it receives a fire environmental message. It then passes the fire to
 * every object sharing its group tag, plays a fire sound, spawns fire objects around itself every
 * half second, darkens its color toward black, and deletes its root object after m_maxBurn
 * seconds. linkup must run before update, because it registers with the update manager and finds
 * the color and position components. unregisterAll undoes that registration.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage
{
    class ComponentBurnable : GameComponent, IGameUpdateable
    {
        private bool m_isBurning;
        private float m_burnCount;
        /// <summary>
        /// Total burn time in seconds, and also the divisor for the darkening: at 2 seconds the
        /// shade is about half grey.
        /// </summary>
        private float m_maxBurn = 4.0f;
        private ComponentColor m_colorComp;
        private Texture2D m_fireTex;
        private string m_group;
        /// <summary>
        /// Starts at zero, so the first update after ignition drives it negative at once and spawns
        /// fire immediately; after that it resets to 0.5 seconds.
        /// </summary>
        private float m_spawnCount = 0.0f;
        private ComponentPosition m_posComp;
        private Vector2 m_size;
        private Cue m_burnCue;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_fireTex = getGameResource().getContentManager().Load<Texture2D>("Data\\fire");
            m_size = node.getVector("sx", "sy");
            m_group = node.getNode("group").getValue();
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            m_colorComp = (ComponentColor)getRootObject().getComponent("color");
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
        }

        public void update(float dt)
        {
            if (m_isBurning)
            {
                m_spawnCount -= dt;
                if (m_spawnCount < 0)
                {
                    m_spawnCount = 0.5f;

                    GameObject go = getObjectManager().addObject("Content\\Objects\\Object_fire.object");
                    // NextDouble minus 0.5 gives -0.5 to 0.5, so each fire lands within half of
                    // m_size of the center on each axis; with sx 40 the X offset is between -20
                    // and 20.
                    Vector3 pos = new Vector3((float)(getGameResource().s_random.NextDouble() - 0.5f) * m_size.X, (float)(getGameResource().s_random.NextDouble() - 0.5f) * m_size.Y, 0);
                    go.sendMessage(new MessageTeleport(m_posComp.getPosition() + pos, 0.0f));
                    go.sendMessage(new MessageTrigger());

                    // During the first second of burning, an extra fire is also placed exactly at
                    // the object's position.
                    if (m_burnCount < 1.0f)
                    {
                        go = getObjectManager().addObject("Content\\Objects\\Object_fire.object");
                        go.sendMessage(new MessageTeleport(m_posComp.getPosition(), 0.0f));
                        go.sendMessage(new MessageTrigger());
                    }
                }

                m_burnCount += dt;
                // Once the burn count passes m_maxBurn, the sound kept from ignition is stopped as
                // authored and the root object is marked for deletion.
                if (m_burnCount > m_maxBurn)
                {
                    m_burnCue.Stop(AudioStopOptions.AsAuthored);
                    getRootObject().markForDelete();
                }
            }
            // Runs whether or not the object is burning: at a burn count of zero the shade is 255
            // (full white), and at 2 of 4 seconds it is 127.
            if (m_colorComp != null)
            {
                byte b = (byte)((1.0f - (m_burnCount / m_maxBurn)) * 255);
                m_colorComp.setColor(new Microsoft.Xna.Framework.Graphics.Color(b, b, b, (byte)255));
            }
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageEnvironmental)
            {
                MessageEnvironmental menv = (MessageEnvironmental)msg;
                if (menv.getType() == ComponentEnvironmentalEffect.State.eFire)
                {
                    if (!m_isBurning)
                    {
                        // Set before the group is told to burn, so an object in its own group, or
                        // one that sends fire back, finds m_isBurning already true and the spread
                        // stops instead of recursing.
                        m_isBurning = true;

                        List<GameObject> burnGroup = getObjectManager().getObjectsByTagName(m_group);

                        foreach (GameObject go in burnGroup)
                        {
                            go.sendMessage(new MessageEnvironmental(ComponentEnvironmentalEffect.State.eFire, null, false));
                        }

                        // The cue is kept so update can stop the sound when burning ends.
                        m_burnCue = getGameResource().getAudioManager().playAndDispose("fire");
                    }
                }
            }
        }
    }
}
