using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Applies an opacity from 0 (invisible) to 1 on top of the object's colour component, which
    /// the renderers re-read every frame.
    /// </summary>
    class ComponentAlpha : GameComponent
    {
        public override void componentInitialise(string name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
        }

        public void setAlpha(float alpha)
        {
            // Looked up on each call, because other components set the alpha from their own linkup.
            ComponentColor color = (ComponentColor)getRootObject().getComponent("color");
            if (color != null)
            {
                Color c = color.getColor();
                color.setColor(new Color(c.R, c.G, c.B, (byte)(MathHelper.Clamp(alpha, 0, 1) * 255)));
            }
        }
    }
}
