/*
 * Holds a shared static table of key names for controls, matching the keys WinControlInfo binds to
 * them.
 */
using System;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage
{
    class ControlInfo
    {
        /// <summary>
        /// Indexer assignment means a second call overwrites the same entries instead of throwing.
        /// Controls that are not listed have no entry, so looking one up with the indexer throws.
        /// </summary>
        public static void initialiseDictionary()
        {
            m_controlText[Control.eActionUse1] = "Shift";
            m_controlText[Control.eActionUse2] = "Ctrl";
            m_controlText[Control.eActionUse3] = "Alt";
            m_controlText[Control.eActionUse4] = "Tab";
            m_controlText[Control.eActionJump] = "Space";
            m_controlText[Control.eActionItemLeft] = "Page Down";
            m_controlText[Control.eActionItemRight] = "Page Up";
        }

        public static Dictionary<Control, String> m_controlText = new Dictionary<Control,string>();
    }
}
