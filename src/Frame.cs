/*
 * One key pose of an animation: position, rotation in degrees, visibility, a texture index and an
 * optional cue string. Frames come from data nodes or are made by interpolateFrames, which blends
 * two of them, and getTransform turns a frame into a world matrix.
 */
using Microsoft.Xna.Framework;

namespace ExcruciatingGuitarVoyage
{
    class Frame
    {
        private Vector3 m_position;
        private Vector3 m_rotation;
        private int m_tFrame;
        private string m_cue;
        private bool m_enabled = true;

        public Frame(DataNode node)
        {
            m_position = node.getVector();
            // Rotation components come from rx, ry and rz and are treated as degrees by
            // getTransform.
            m_rotation = node.getVector("rx", "ry", "rz");
            m_enabled = true;
            if (node.getNode("enabled") != null)
            {
                m_enabled = node.getNode("enabled").getValueB();
            }

            // Without a texture child the frame selects texture 0; without a cue child the cue
            // stays null.
            m_tFrame = 0;
            if (node.getNode("texture") != null)
            {
                m_tFrame = node.getNode("texture").getValueI();
            }

            m_cue = null;
            if (node.getNode("cue") != null)
            {
                m_cue = node.getNode("cue").getValue();
            }
        }

        public Frame()
        {
            m_rotation = m_position = Vector3.Zero;
            m_enabled = true;
            m_tFrame = 0;
        }

        public Frame(Vector3 pos, Vector3 rot, int tFrame)
        {
            m_position = pos;
            m_rotation = rot;
            m_enabled = true;
            m_tFrame = tFrame;
        }

        public Frame(Vector3 pos, Vector3 rot, bool enabled, int tFrame)
        {
            m_position = pos;
            m_rotation = rot;
            m_enabled = enabled;
            m_tFrame = tFrame;
        }

        public string getCue()
        {
            return m_cue;
        }

        public Vector3 getRotation()
        {
            return m_rotation;
        }

        public Vector3 getPosition()
        {
            return m_position;
        }

        public bool isEnabled()
        {
            return m_enabled;
        }

        /// <summary>
        /// Position and rotation blend linearly: interp 0.25 from x = 0 to x = 8 gives 2. Enabled
        /// and texture index do not blend; they switch to b's values only when interp exceeds 0.5,
        /// so exactly 0.5 still uses a's. The blended frame carries no cue.
        /// </summary>
        public static Frame interpolateFrames(Frame a, Frame b, float interp)
        {
            Vector3 pos = a.getPosition() * (1.0f-interp) + b.getPosition() * interp;
            Vector3 rot = a.getRotation() * (1.0f - interp) + b.getRotation() * interp;
            bool enabled = a.isEnabled();
            if (interp > 0.5f) { enabled = b.isEnabled(); }

            int texFrame = a.getTFrame();
            if (interp > 0.5f) { texFrame = b.getTFrame(); }

            return new Frame(pos, rot, enabled, texFrame);
        }

        public int getTFrame()
        {
            return m_tFrame;
        }

        public Matrix getTransform()
        {
            // X, Y and Z are yaw, pitch and roll in degrees; the rotation happens about the
            // frame's origin before the translation moves it.
            return Matrix.CreateFromYawPitchRoll(MathHelper.ToRadians(m_rotation.X), MathHelper.ToRadians(m_rotation.Y), MathHelper.ToRadians(m_rotation.Z))
                * Matrix.CreateTranslation(m_position);
        }
    }
}
