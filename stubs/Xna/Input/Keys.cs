// Part of the XNA 3.1 stand-in: keyboard keys the game names, valued as the Windows virtual-key codes (the game casts them to char; other keys arrive by their code).
namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        Back = 8, Tab = 9, Enter = 13, Escape = 27, Space = 32, PageUp = 33, PageDown = 34,
        Left = 37, Up = 38, Right = 39, Down = 40, D2 = 50, A = 65, D = 68, S = 83, W = 87, Subtract = 109,
        LeftShift = 160, RightShift = 161, LeftControl = 162, RightControl = 163, LeftAlt = 164, RightAlt = 165,
        OemPeriod = 190
    }
}
