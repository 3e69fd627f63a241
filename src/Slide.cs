/*
 * Holds a slide's save index, chapter name, texture and special string as plain public fields.
 */
using System;
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class Slide
    {
        public int m_saveIndex;
        public String m_chapterName;
        public Microsoft.Xna.Framework.Graphics.Texture2D m_texture;
        public String m_special;
    }
}
