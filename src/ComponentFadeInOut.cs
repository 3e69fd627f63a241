/*
 * Fades its object in, holds it, fades it out and then deletes it, driving the object's alpha
 * component from a countdown timer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class ComponentFadeInOut : GameComponent, IGameUpdateable
    {
        float m_timer;
        float m_speed;
        ComponentAlpha m_alphaComp;
        
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            // The timer counts from 3 down to 0 at speed units per second. From 3 to 2 alpha
            // rises, from 2 to 1 it holds at 1, and from 1 to 0 it falls. Example: speed 2 gives
            // half a second per phase.
            m_timer = 3.0f;
            m_speed = 1.0f;
            if (node.getNode("speed") != null)
            {
                m_speed = node.getNode("speed").getValueF();
            }
        }

        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
            // The object must have an alpha component. Alpha starts at 0 so nothing shows before
            // the first update.
            m_alphaComp = (ComponentAlpha)getRootObject().getComponent("alpha");
            m_alphaComp.setAlpha(0.0f);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public void update(float dt)
        {
            m_timer -= dt * m_speed;
            if (m_timer < 0)
            {
                // Deletion is only marked, so this update still goes on to set an alpha.
                getRootObject().markForDelete();
            }

            float alpha = 1.0f;
            if (m_timer > 2.0f)
            {
                alpha = 1.0f - (m_timer - 2.0f);
            }
            if (m_timer < 1.0f)
            {
                alpha = m_timer;
            }

            m_alphaComp.setAlpha(alpha);
        }
    }
}
