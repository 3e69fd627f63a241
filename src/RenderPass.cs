/*
 * Holds a named pass, the index of the camera it uses, and the list of renderables drawn in it.
 * The list starts empty.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    class RenderPass
    {
        public int m_cameraIndex;
        public string m_name;
        public List<IGameRenderable> m_renderList = new List<IGameRenderable>();
        public RenderPass(string name, int cameraIndex)
        {
            m_cameraIndex = cameraIndex;
            m_name = name;
        }
    }
}
