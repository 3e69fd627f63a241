// Stand-in for the game's account server: keeps accounts in memory and answers form posts over loopback HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace AccountServer
{
    /// <summary>
    /// Answers POST /create (user, hash, email), /login (user, hash) and /stuff (user, hash, id) with a
    /// result code as plain text.
    /// </summary>
    public class Server
    {
        class Account
        {
            public string m_hash;
            public string m_email;
            public List<string> m_ids = new List<string>();
        }

        // An empty password arrives as the hash of the empty string.
        static readonly string s_emptyHash = BitConverter.ToString(MD5.Create().ComputeHash(new byte[0])).Replace("-", "").ToLowerInvariant();

        Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
        HttpListener m_listener = new HttpListener();
        Thread m_thread;

        public int Port { get; private set; }

        /// <summary>
        /// Listens on 127.0.0.1 at the port, or at a free one when the port is 0.
        /// </summary>
        public Server(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void start()
        {
            m_listener.Start();
            m_thread = new Thread(listen);
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        public void stop()
        {
            m_listener.Close();
            m_thread.Join();
        }

        /// <summary>
        /// The ids sent for the user, in order.
        /// </summary>
        public List<string> getIds(string user)
        {
            lock (m_accounts)
            {
                return new List<string>(m_accounts[user].m_ids);
            }
        }

        void listen()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = m_listener.GetContext();
                    Dictionary<string, string> form = new Dictionary<string, string>();
                    foreach (string pair in new StreamReader(context.Request.InputStream).ReadToEnd().Split('&'))
                    {
                        string[] kv = pair.Split('=');
                        if (kv.Length == 2)
                        {
                            form[kv[0]] = Uri.UnescapeDataString(kv[1].Replace('+', ' '));
                        }
                    }
                    int result;
                    lock (m_accounts)
                    {
                        result = answer(context.Request.Url.AbsolutePath.Trim('/'), form);
                    }
                    byte[] body = Encoding.UTF8.GetBytes(result.ToString());
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // stop() closes the listener, which ends GetContext.
            }
        }

        static string field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : "";
        }

        /// <summary>
        /// create: 0, 2 empty username or password, 3 e-mail in use, 4 username in use, 5 invalid e-mail.
        /// login and stuff: 0, or 1 for an unknown user or wrong hash. Anything else: 2.
        /// </summary>
        int answer(string command, Dictionary<string, string> form)
        {
            string user = field(form, "user");
            string hash = field(form, "hash");
            Account account;
            bool known = m_accounts.TryGetValue(user, out account) && account.m_hash == hash;

            if (command == "create")
            {
                string email = field(form, "email");
                if (user == "" || hash == s_emptyHash)
                {
                    return 2;
                }
                if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                {
                    return 5;
                }
                if (m_accounts.ContainsKey(user))
                {
                    return 4;
                }
                foreach (Account other in m_accounts.Values)
                {
                    if (other.m_email == email)
                    {
                        return 3;
                    }
                }
                account = new Account();
                account.m_hash = hash;
                account.m_email = email;
                m_accounts[user] = account;
                return 0;
            }
            if (command == "login")
            {
                return known ? 0 : 1;
            }
            if (command == "stuff")
            {
                if (!known)
                {
                    return 1;
                }
                account.m_ids.Add(field(form, "id"));
                return 0;
            }
            return 2;
        }
    }
}
