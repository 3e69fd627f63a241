/*
 * Holds a perspective camera as plain public fields and turns them into XNA view and projection
 * matrices; RenderScene copies these fields into its per-frame cameras.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    public class Camera
    {
        public Vector3 m_pos;
        public Vector3 m_lookAt;
        public Vector3 m_up;
        public float m_fov;
     
        public Camera()
        {
            m_pos = new Vector3(20, 80, -30);
            m_lookAt = new Vector3(20, 80, 0);
            // The up vector points along negative Y, so larger world Y values appear lower on
            // screen, matching screen-style coordinates.
            m_up = new Vector3(0, -1, 0);
            m_fov = 45;
        }

        public Matrix getView()
        {
            return Matrix.CreateLookAt(m_pos, m_lookAt, m_up);
        }

        public Matrix getProjection(float aspectRatio)
        {
            aspectRatio =  1280f/720f;
            // Field of view is stored in degrees and converted here; the near and far clip planes
            // sit at 1 and 2000 units.
            return Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(m_fov), aspectRatio,
                1, 2000);
        }
    }
}
