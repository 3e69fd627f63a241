using System.Collections.Specialized;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Creates an account. The password is sent as its hash; the server's code (0 created, 3 e-mail
    /// in use, 4 username in use, 5 invalid e-mail) goes back through setResult.
    /// </summary>
    class NetTaskCreate : NetTask
    {
        private ResultNotify m_notify;
        private string m_username;
        private string m_password;
        private string m_email;

        public NetTaskCreate(ResultNotify notify, string username, string password, string email)
        {
            m_notify = notify;
            m_username = username;
            m_password = password;
            m_email = email;
        }

        public override void run(PelveNor pelveNor)
        {
            NameValueCollection form = new NameValueCollection();
            form["user"] = m_username;
            form["hash"] = PelveNor.HashString(m_password);
            form["email"] = m_email;
            int result = pelveNor.post("create", form);
            // The new account is logged in.
            if (result == 0)
            {
                pelveNor.setAccount(m_username, form["hash"]);
            }
            m_notify.setResult(0, result);
        }
    }
}
