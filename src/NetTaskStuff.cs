using System.Collections.Specialized;

namespace ExcruciatingGuitarVoyage
{
    /// <summary>
    /// Sends an id (a game or award code) for the logged-in account. Nothing waits for the answer.
    /// </summary>
    class NetTaskStuff : NetTask
    {
        private string m_id;

        public NetTaskStuff(string id)
        {
            m_id = id;
        }

        public override void run(PelveNor pelveNor)
        {
            NameValueCollection form = new NameValueCollection();
            form["user"] = pelveNor.getUsername();
            form["hash"] = pelveNor.getPasswordHash();
            form["id"] = m_id;
            pelveNor.post("stuff", form);
        }
    }
}
