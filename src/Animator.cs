using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Plays a character's named animations, keeping one state per part. Parts that lack the
    /// named animation keep what they had.
    /// </summary>
    class Animator
    {
        private VectorCharacter m_character;
        private Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        private String m_animation;

        public Animator(VectorCharacter character)
        {
            m_character = character;
            foreach (string part in character.getKeyNames())
            {
                m_states[part] = new AnimationState(character.getShape(part).isEnabledByDefault());
            }
        }

        public AnimationState getCurrentState(string part)
        {
            return m_states[part];
        }

        public void update(float dt, Vector2 velocity, GameResource gr, Vector3 position)
        {
            foreach (AnimationState state in m_states.Values)
            {
                state.update(dt, velocity, gr, position);
            }
        }

        /// <summary>
        /// Carries on when the animation is already the current one.
        /// </summary>
        public void setAnimation(String name)
        {
            if (name != m_animation)
            {
                resetAnimation(name);
            }
        }

        /// <summary>
        /// Starts the animation from its first frame, even when it is already playing.
        /// </summary>
        public void resetAnimation(String name)
        {
            m_animation = name;
            foreach (KeyValuePair<string, AnimationState> kv in m_states)
            {
                Animation animation = m_character.getAnimation(kv.Key, name);
                if (animation != null)
                {
                    kv.Value.start(animation);
                }
            }
        }

        public void setFrame(string part, Frame frame)
        {
            m_states[part].setFrame(frame);
        }

        public void overrideColor(string part, Color color)
        {
            m_states[part].m_overrideColor = true;
            m_states[part].m_color = color;
        }

        public void resetColor(string part)
        {
            m_states[part].m_overrideColor = false;
        }

        public void resetColor()
        {
            foreach (AnimationState state in m_states.Values)
            {
                state.m_overrideColor = false;
            }
        }
    }
}
