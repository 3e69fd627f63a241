/*
 * Cycles a sprite component through sprite names delivered by MessageNavHint, showing each one for
 * three seconds. Names build up in a list for the object's lifetime, and the timer only counts
 * down once the list has at least one name.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage
{
    class ComponentTVScreen : GameComponent, IGameUpdateable
    {
        System.Collections.Generic.List<string> m_textureList = new System.Collections.Generic.List<string>();
        const float m_delay = 3.0f;

        ComponentSprite m_spriteComp;
        float m_timer;
        int m_index;

        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            // Starting the timer full means the first swap happens three seconds after the first
            // name arrives.
            m_timer = m_delay;
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageNavHint)
            {
                MessageNavHint mg = (MessageNavHint)msg;
                m_textureList.Add(mg.getNode());
            }
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            m_spriteComp = (ComponentSprite)getRootObject().getComponent("sprite");
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void update(float dt)
        {
            if (m_textureList.Count > 0)
            {
                m_timer -= dt;
                if (m_timer < 0.0f)
                {
                    // The index advances before use, so with three names the first swap shows the
                    // second one. With one name it wraps straight back to index 0.
                    m_index++;
                    if (m_index == m_textureList.Count)
                    {
                        m_index = 0;
                    }

                    m_spriteComp.setSprite(m_textureList[m_index]);
                    m_timer = m_delay;
                }
            }
        }
    }
}
