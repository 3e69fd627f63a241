/*
 * Turns an electric environmental effect into triggers. The first electric MessageEnvironmental
 * triggers every object with the configured tag, asks the sender to nullify its effect and
 * registers for one update. That update spawns two electrify-effect objects at random points in a
 * box of the configured size around the object, triggers them and unregisters itself. An untrigger
 * message re-arms the component.
 */
using System;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentTriggerOnElectrify : GameComponent, IGameUpdateable
    {
        String m_trigger;
        /// <summary>
        /// Latches after one electric hit, so later effects do nothing until an untrigger clears
        /// it.
        /// </summary>
        bool m_done;
        Vector2 m_size;
        ComponentPosition m_posComp;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_trigger = node.getNode("trigger").getValue();
            // Width and height of the area, centred on the object, in which the effect objects
            // appear.
            m_size = node.getVector("sx", "sy");
            m_done = false;
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        /// <summary>
        /// linkup does not register for updates; registration happens only on an electric hit.
        /// </summary>
        public override void linkup()
        {
            m_posComp = (ComponentPosition)getRootObject().getComponent("position");
        }

        public void update(float dt)
        {
            GameObject newObj = getObjectManager().addObject("Content\\Objects\\Object_electrifyeffect.object");
            // NextDouble() - 0.5 lies in [-0.5, 0.5), so each offset stays within half the size
            // either way. Example: sx 4 gives an X offset between -2 and 2.
            Vector3 diffVec = new Vector3((float)(getGameResource().s_random.NextDouble() - 0.5) * m_size.X, 
                                          (float)(getGameResource().s_random.NextDouble() - 0.5) * m_size.Y, 
                                          0.0f);
            newObj.sendMessage(new MessageTeleport(m_posComp.getPosition() + diffVec, 0.0f));
            newObj.sendMessage(new MessageTrigger());

            newObj = getObjectManager().addObject("Content\\Objects\\Object_electrifyeffect.object");
            diffVec = new Vector3((float)(getGameResource().s_random.NextDouble() - 0.5) * m_size.X,
                                          (float)(getGameResource().s_random.NextDouble() - 0.5) * m_size.Y,
                                          0.0f);
            newObj.sendMessage(new MessageTeleport(m_posComp.getPosition() + diffVec, 0.0f));
            newObj.sendMessage(new MessageTrigger());
            // Unregistering at the end of the spawn makes each registered hit produce a single
            // pair of effects.
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageUntrigger)
            {
                m_done = false;
            }

            if (msg is MessageEnvironmental)
            {
                if (!m_done)
                {
                    MessageEnvironmental menv = (MessageEnvironmental)msg;
                    if(menv.getType() == ComponentEnvironmentalEffect.State.eElectric)
                    {
                        var objs = getObjectManager().getObjectsByTagName(m_trigger);
                        foreach (GameObject obj in objs)
                        {
                            obj.sendMessage(new MessageTrigger());
                        }
                        m_done = true;

                        if (menv.getSender() != null)
                        {
                            menv.getSender().sendMessage(new MessageNullifyEnvironmentalEffect());
                        }

                        // Spawning is deferred to the next update instead of happening inside
                        // message handling.
                        getGameResource().getUpdateManager().addUpdatable(this);
                    }
                }
            }
        }
    }
}
