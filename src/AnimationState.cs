using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Where one part is in its animation, and the pose, visibility and colour override the
    /// character draws it with.
    /// </summary>
    class AnimationState
    {
        public Frame m_currentFrame = new Frame();
        public bool m_enabled;
        public bool m_overrideColor;
        public Color m_color;

        private Animation m_animation;
        /// <summary>
        /// Position in frames: the whole part is the frame reached, the rest the blend towards the
        /// next one.
        /// </summary>
        private float m_time;
        private int m_lastFrame;

        public AnimationState(bool enabled)
        {
            m_enabled = enabled;
        }

        public void start(Animation animation)
        {
            m_animation = animation;
            m_time = 0;
            // No frame counts as reached yet, so the first update plays frame 0's cue.
            m_lastFrame = -1;
            m_currentFrame = animation.getFrame(0);
        }

        /// <summary>
        /// Holds the given pose until an animation is started again.
        /// </summary>
        public void setFrame(Frame frame)
        {
            m_animation = null;
            m_currentFrame = frame;
        }

        /// <summary>
        /// Advances by speed frames per second; a speed-linked animation also scales by the
        /// body's speed. A looping animation blends from its last frame back to the first; any
        /// other stops on its last frame.
        /// </summary>
        public void update(float dt, Vector2 velocity, GameResource gr, Vector3 position)
        {
            if (m_animation == null)
            {
                return;
            }

            int count = m_animation.getNumFrames();
            float advance = dt * m_animation.getSpeed();
            if (m_animation.speedLinked())
            {
                advance *= velocity.Length();
            }
            m_time += advance;

            if (m_animation.looping())
            {
                m_time = m_time % count;
            }
            else if (m_time > count - 1)
            {
                m_time = count - 1;
            }

            int frame = (int)m_time;
            int next = (frame + 1) % count;
            if (!m_animation.looping() && frame == count - 1)
            {
                next = frame;
            }

            if (frame != m_lastFrame)
            {
                m_lastFrame = frame;
                string cue = m_animation.getFrame(frame).getCue();
                if (cue != null)
                {
                    gr.getAudioManager().playAndDispose(cue, position);
                }
            }

            m_currentFrame = Frame.interpolateFrames(m_animation.getFrame(frame), m_animation.getFrame(next), m_time - frame);
        }
    }
}
