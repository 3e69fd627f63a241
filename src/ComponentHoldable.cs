/*
 * Attaches the owning object to the "hand-2" shape of another object and follows it on each
 * update. A MessageNavHint names the target by tag, and a MessageTrigger clears the target. The
 * component is on the update list from linkup to unregisterAll, and does nothing while no target
 * is set. With "phone" true it moves only the root's "top" animated shape to the hand; otherwise
 * it moves and rotates the whole root object.
 */
using System;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class ComponentHoldable : GameComponent, IGameUpdateable
    {
        private GameObject m_target;
        private bool m_isPhone;
        public override void componentInitialise(String name, DataNode node, GameResource gameResource, GameObjectManager objectManager, GameObject gameObject)
        {
            m_isPhone = node.getNode("phone").getValueB();
        }
        public override void sendMessage(Message msg)
        {
            if (msg is MessageNavHint)
            {
                MessageNavHint mnh = (MessageNavHint)msg;
                // The tag lookup runs once per hint, and later updates reuse the stored object.
                m_target = getObjectManager().getObjectByTagName(mnh.getNode());
            }
            if (msg is MessageTrigger)
            {
                m_target = null;
            }
        }
        public override void linkup()
        {
            getGameResource().getUpdateManager().addUpdatable(this);
        }
        public override void unregisterAll()
        {
            getGameResource().getUpdateManager().removeUpdatable(this);
        }
        public void update(float dt)
        {
            if (m_target!=null)
            {
                if (m_isPhone)
                {                    
	                ComponentAnimate otherAnim = (ComponentAnimate)m_target.getComponent("animate");
                    ComponentAnimate rootAnim = (ComponentAnimate)getRootObject().getComponent("animate");
	                ComponentPosition otherPos = (ComponentPosition)m_target.getComponent("position");
	                ComponentPosition rootPos = (ComponentPosition)getRootObject().getComponent("position");

	                Frame handAnim = otherAnim.getAnimationTransform("hand-2");

	                // This is the hand's world matrix. XNA multiplies row vectors left to right,
	                // so the animated hand offset is applied first, then the hand's shape
	                // transform, then the target's world position.
	                Matrix handMatrix = Matrix.CreateTranslation(handAnim.getPosition()) * otherAnim.getShapeTransform("hand-2") * Matrix.CreateTranslation(otherPos.getPosition());
	                Matrix topMatrix = rootAnim.getShapeTransform("top") * Matrix.CreateTranslation(rootPos.getPosition());
	                Matrix topMatInverse = Matrix.Invert(topMatrix);
	                // Multiplying by the inverse of the top shape's world matrix gives the hand in
	                // the space of the root's top shape, so its translation can be used directly
	                // as a frame offset.
	                Matrix posHandVsTop = handMatrix * topMatInverse;

	                Vector3 offset = posHandVsTop.Translation;
	                // The rotation is the hand's animated rotation turned a further 180 about Z.
	                rootAnim.setFrame("top", new Frame(offset,handAnim.getRotation()+new Vector3(0,0,180), true, 0));

                }
                else
                {
                    ComponentAnimate otherAnim = (ComponentAnimate)m_target.getComponent("animate");
                    ComponentPosition otherPos = (ComponentPosition)m_target.getComponent("position");
                    ComponentPosition rootPos = (ComponentPosition)getRootObject().getComponent("position");


                    Frame handAnim = otherAnim.getAnimationTransform("hand-2");
                    Matrix handMatrix = Matrix.CreateTranslation(handAnim.getPosition()) * otherAnim.getShapeTransform("hand-2") * Matrix.CreateTranslation(otherPos.getPosition());

                    rootPos.setPosition(handMatrix.Translation);
                    // Only the Z part of the hand's animated rotation is copied, converted from
                    // degrees to radians. The hand's shape-transform rotation is not included.
                    rootPos.setMatrix(Matrix.CreateRotationZ(MathHelper.ToRadians(handAnim.getRotation().Z)));
                }                
            }
        }        
    }
}
