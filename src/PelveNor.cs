using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// The account service. Queued tasks run one at a time on a worker thread and post their forms
    /// to the account server named by the "AccountServer" setting of the game's config file.
    /// </summary>
    class PelveNor
    {
        // Base address of the account server, read once; tests point it at their own server.
        internal static string s_server = ConfigurationManager.AppSettings["AccountServer"];

        private Queue<NetTask> m_tasks = new Queue<NetTask>();
        private bool m_running;
        private bool m_closed;
        private Thread m_thread;

        // The account last logged in or created; tasks that act for the player send it.
        private string m_username = "";
        private string m_passwordHash = "";

        public PelveNor()
        {
            m_thread = new Thread(run);
            // A background thread, so a service nobody closes does not keep the process alive.
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        /// <summary>
        /// Lower-case hex MD5 of the string's UTF-8 bytes.
        /// </summary>
        public static string HashString(string contents)
        {
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(contents));
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }

        public void addTask(NetTask task)
        {
            lock (m_tasks)
            {
                m_tasks.Enqueue(task);
                Monitor.Pulse(m_tasks);
            }
        }

        /// <summary>
        /// True while a task is queued or running.
        /// </summary>
        public bool isBusy()
        {
            lock (m_tasks)
            {
                return m_tasks.Count > 0 || m_running;
            }
        }

        /// <summary>
        /// Stops the worker once the running task, if any, has finished; queued tasks are dropped.
        /// </summary>
        public void close()
        {
            lock (m_tasks)
            {
                m_closed = true;
                Monitor.Pulse(m_tasks);
            }
            m_thread.Join();
        }

        public void setAccount(string username, string passwordHash)
        {
            m_username = username;
            m_passwordHash = passwordHash;
        }

        public string getUsername()
        {
            return m_username;
        }

        public string getPasswordHash()
        {
            return m_passwordHash;
        }

        /// <summary>
        /// Posts the form to the server's command path and returns the code it answers, or -1 when
        /// the server cannot be reached or gives no code.
        /// </summary>
        public int post(string command, NameValueCollection form)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    return int.Parse(Encoding.UTF8.GetString(client.UploadValues(s_server + command, form)));
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private void run()
        {
            while (true)
            {
                NetTask task;
                lock (m_tasks)
                {
                    // m_running stays set until the finished task has reported, so isBusy never
                    // turns false before the result is in.
                    m_running = false;
                    while (m_tasks.Count == 0 && !m_closed)
                    {
                        Monitor.Wait(m_tasks);
                    }
                    if (m_closed)
                    {
                        return;
                    }
                    task = m_tasks.Dequeue();
                    m_running = true;
                }
                task.run(this);
            }
        }
    }
}
