// Stand-in for the game's account server: runs it until the process is stopped.
using System;
using System.Threading;

namespace AccountServer
{
    class Program
    {
        /// <summary>
        /// The port is the first argument; the default matches the game's shipped config.
        /// </summary>
        static void Main(string[] args)
        {
            Server server = new Server(args.Length > 0 ? int.Parse(args[0]) : 7780);
            server.start();
            Console.WriteLine("Account server listening on http://127.0.0.1:" + server.Port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
