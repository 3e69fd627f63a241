/*
 * Lists the logical input actions and the interface used to read them: stick vectors by index,
 * held actions, and actions pressed this frame. eMax's value equals the number of actions before
 * it.
 */
namespace ExcruciatingGuitarVoyage
{
    public enum Control
    {
        eStart,
        ePause,
        eBack,
        eActionJump,
        eActionBack,
        eActionUse1,
        eActionUse2,
        eActionUse3,
        eActionUse4,
        eActionItemLeft,
        eActionItemRight,
        eSkipDialogue,
        eMax,
    }

    interface IControlInfo
    {
        Microsoft.Xna.Framework.Vector2 getStickStatus(int index);
        bool isPressed(Control control);
        bool pressedThisFrame(Control c);
    }
}
