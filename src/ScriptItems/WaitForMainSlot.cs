/*
 * A script step that finishes once the shared main-slot queue is empty, and keeps the game
 * updating while it waits.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace ExcruciatingGuitarVoyage.ScriptItems
{
    class WaitForMainSlot : IScriptItem
    {
        public override bool isComplete()
        {
            return ComponentTalkable.m_mainSlotQueue.Count == 0;
        }

        public override bool shouldUpdateGame()
        {
            return true;
        }
    }
}
