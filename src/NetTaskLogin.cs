using System.Collections.Specialized;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Logs in with a password hash; the server's code (0 logged in, 1 unknown user or wrong
    /// password) goes back through setResult.
    /// </summary>
    class NetTaskLogin : NetTask
    {
        private ResultNotify m_notify;
        private string m_username;
        private string m_passwordHash;

        public NetTaskLogin(ResultNotify notify, string username, string passwordHash)
        {
            m_notify = notify;
            m_username = username;
            m_passwordHash = passwordHash;
        }

        public override void run(PelveNor pelveNor)
        {
            NameValueCollection form = new NameValueCollection();
            form["user"] = m_username;
            form["hash"] = m_passwordHash;
            int result = pelveNor.post("login", form);
            if (result == 0)
            {
                pelveNor.setAccount(m_username, m_passwordHash);
            }
            m_notify.setResult(1, result);
        }
    }
}
