/*
 * Fades an object's color from the value it holds at linkup to a target color read from data,
 * starting when a trigger message arrives. The component joins the update manager only on
 * MessageTrigger. Each update then advances a blend factor by the frame time, so the fade lasts
 * one second, and writes the blended color to the object's color component.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage
{
    class ComponentColorOnTrigger : GameComponent, IGameUpdateable
    {
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_targCol = new Color(node.getVector("r", "g", "b") / 255.0f);
        }

        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }

        public override void linkup()
        {
            m_col = (ComponentColor)getRootObject().getComponent("color");
            m_startCol = m_col.getColor();
        }

        public override void sendMessage(Message msg)
        {
            if (msg is MessageTrigger)
            {
                getGameResource().getUpdateManager().addUpdatable(this);
            }
        }

        public void update(float dt)
        {
            m_interp += dt;
            if (m_interp > 1.0f)
            {
                m_interp = 1.0f;
            }
            // This is a linear blend. At m_interp 0.25, with a black start and a pure red target,
            // the result is a quarter-strength red. Once m_interp is clamped at 1, the target
            // color is written again every frame.
            Color res = new Color((m_targCol.ToVector3() * m_interp) + (m_startCol.ToVector3() * (1.0f - m_interp)));
            m_col.setColor(res);
        }

        Color m_targCol;
        Color m_startCol;
        ComponentColor m_col;

        float m_interp;
    }
}
