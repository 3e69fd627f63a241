// Part of the XNA 3.1 stand-in: game pad buttons (only those the game names).
using System;

namespace Microsoft.Xna.Framework.Input
{
    [Flags]
    public enum Buttons
    {
        DPadUp = 1, DPadDown = 2, Start = 16, Back = 32, LeftShoulder = 256, RightShoulder = 512,
        A = 4096, B = 8192, X = 16384, Y = 32768
    }
}
