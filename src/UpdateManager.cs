/*
 * Keeps the list of objects ticked each frame and defers adds and removes to the start of the next
 * update, so the list never changes while it is being walked. Within one update, pending adds go
 * in before pending removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcruciatingGuitarVoyage
{
    class UpdateManager
    {
        private List<IGameUpdateable> m_updateList = new List<IGameUpdateable>();
        private List<IGameUpdateable> m_removeList = new List<IGameUpdateable>();
        private List<IGameUpdateable> m_addList = new List<IGameUpdateable>();

        public UpdateManager()
        {

        }

        public void addUpdatable(IGameUpdateable up)
        {
            // Skips objects already listed or waiting to be added, so an object registered twice
            // is ticked once.
            if (m_updateList.Contains(up) == false && m_addList.Contains(up) == false)
            {
                m_addList.Add(up);
            }
        }

        public void removeUpdatable(IGameUpdateable up)
        {
            m_removeList.Add(up);
        }

        /// <summary>
        /// Empties only the active list; pending adds and removes stay and are applied on the next
        /// update.
        /// </summary>
        public void clear()
        {
            m_updateList.Clear();
        }

        public void update(float dt)
        {
            //--Add updatables which need adding
            foreach (IGameUpdateable up in m_addList)
            {
                m_updateList.Add(up);
            }
            m_addList.Clear();

            //--Remove updatables which need removing
            foreach (IGameUpdateable up in m_removeList)
            {
                m_updateList.Remove(up);
            }
            m_removeList.Clear();

            //--Update
            foreach (IGameUpdateable up in m_updateList)
            {
                up.update(dt);
            }
        }
    }
}
