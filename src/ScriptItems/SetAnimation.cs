/*
 * Script item that forces a named animation on a tagged object or, when no key was given, hands
 * animation back to the object's humanoid physics.
 */
namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class SetAnimation : IScriptItem
    {
        private string m_anim;
        private string m_target;
        private GameResource m_gameResource;
        public SetAnimation(GameResource gr, DataNode dn)
        {
            m_gameResource = gr;
            m_target = dn.getNode("target").getValue();
            // The key is optional; when it is absent, m_anim stays null, which run treats as the
            // release case.
            if (dn.getNode("key") != null)
            {
                m_anim = dn.getNode("key").getValue();
            }
        }

        public override void run(float dt)
        {
            GameObject target = m_gameResource.getGameObjectManager().
                getObjectByTagName(m_target);
            ComponentAnimate c = (ComponentAnimate)target.getComponent("animate");
            ComponentHumanoidPhysics cHP = (ComponentHumanoidPhysics)target.getComponent("humanoid_physics");
            if (m_anim != null)
            {
                if (cHP != null)
                {
                    // Physics animation is disabled first so it does not replace the forced
                    // animation; the animate component must exist.
                    cHP.setAnimationDisabled(true);
                }
                c.setAnimation(m_anim);
            }
            else
            {
                if (cHP != null)
                {
                    ComponentTalkable cT = (ComponentTalkable)target.getComponent("talkable");
                    // Physics animation is re-enabled only if the object is not talking, which
                    // leaves a talk animation in place.
                    if (cT == null || !cT.isTalking())
                    {
                        cHP.setAnimationDisabled(false);
                    }
                }
            }
        }
    }
}
