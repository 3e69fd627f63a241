/*
 * Script step that waits until the lift component on the object tagged by its lift node reports
 * finished, looking the object up again on each check while the game keeps updating.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class WaitForLift : IScriptItem
    {
        string m_lift;
        GameResource m_gameResource;
        public WaitForLift(DataNode n, GameResource gr)
        {
            m_gameResource = gr;
            m_lift = n.getNode("lift").getValue();
        }

        public override bool isComplete()
        {
            GameObject liftObj = m_gameResource.getGameObjectManager().getObjectByTagName(m_lift);
            ComponentLift lift = (ComponentLift)liftObj.getComponent("lift");
            return lift.isFinished();
        }

        public override bool shouldUpdateGame()
        {
            return true;
        }
    }
}
