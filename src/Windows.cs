using System;
using System.Runtime.InteropServices;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Windows-only helpers. Where user32 is not present (Mono on Linux) they do nothing.
    /// </summary>
    static class Windows
    {
        [DllImport("user32.dll")]
        static extern bool SystemParametersInfo(uint action, uint param, [In, Out] uint[] data, uint winIni);

        // Get actions of FILTERKEYS, TOGGLEKEYS and STICKYKEYS; the structures are cbSize, dwFlags
        // and, for filter keys, four timings, all DWORDs.
        const uint SPI_GETFILTERKEYS = 0x32;
        const uint SPI_GETTOGGLEKEYS = 0x34;
        const uint SPI_GETSTICKYKEYS = 0x3A;
        // The same flag bit turns the shortcut key on for all three.
        const uint HOTKEYACTIVE = 0x4;

        /// <summary>
        /// Turns the sticky, toggle and filter keys shortcuts on or off, since Shift, Ctrl and Alt
        /// are game keys.
        /// </summary>
        public static void ToggleAccessibilityShortcutKeys(bool enable)
        {
            try
            {
                toggle(SPI_GETSTICKYKEYS, 2, enable);
                toggle(SPI_GETTOGGLEKEYS, 2, enable);
                toggle(SPI_GETFILTERKEYS, 6, enable);
            }
            catch (DllNotFoundException)
            {
            }
            // Mono maps user32 to a library that lacks the entry point.
            catch (EntryPointNotFoundException)
            {
            }
        }

        /// <summary>
        /// Each set action is its get action plus one.
        /// </summary>
        static void toggle(uint getAction, int size, bool enable)
        {
            uint[] data = new uint[size];
            data[0] = (uint)(size * 4);
            SystemParametersInfo(getAction, data[0], data, 0);
            if (enable)
            {
                data[1] |= HOTKEYACTIVE;
            }
            else
            {
                data[1] &= ~HOTKEYACTIVE;
            }
            SystemParametersInfo(getAction + 1, data[0], data, 0);
        }
    }
}
