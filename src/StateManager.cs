/*
 * Holds named states and runs one at a time: start picks the first active state, update advances
 * it and switches when it reports a transition name, and draw renders it. States are matched by
 * exact name, and each switch runs exit on the old state before enter on the new one.
 */
using System;
using System.Collections.Generic;

namespace ExcruciatingGuitarVoyage
{
    class StateManager
    {
        private State m_currentState;
        private List<State> m_states;
        private bool m_ready; 

        public StateManager()
        {
            m_states = new List<State>();
        }

        public void addState(State newState)
        {
            m_states.Add(newState);
        }

        /// <summary>
        /// stateName must match an added state; if several share the name, the last one added wins.
        /// </summary>
        public void start(string stateName)
        {
           
            foreach (State state in m_states)
            {
                if (state.getName().CompareTo(stateName) == 0)
                {
                    m_currentState = state;
                    m_ready = true;
                }
            }

            m_currentState.enter();
        }

        public void draw()
        {
            if ((m_currentState != null)&&(m_ready))
            {
                    m_currentState.draw();
            }
        }

        public void update(float deltaTime)
        {
            if (m_currentState != null)
            {
                m_currentState.update(deltaTime);
                string transition = m_currentState.getTransition();
                if (transition != null)
                {
                    //Transition to this state
                    //Run Exit
                    m_currentState.exit();
                    // m_ready is false from exit until the new state's enter returns, so draw
                    // skips the state during the switch.
                    m_ready = false;
                    //Set new state
                    foreach (State state in m_states)
                    {
                        if (state.getName().CompareTo(transition) == 0)
                        {
                            m_currentState = state;
                        }
                    }
                    //Run Enter
                    m_currentState.enter();
                    m_ready = true;
                }
            }
        }
    }
}
