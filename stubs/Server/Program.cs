// Stand-in for the game's login web service and game server: one program on loopback that answers the
// client's web login over HTTP and plays the game server over TCP, keeping the player's state in memory.
//   Server [httpPort] [tcpPort]    (defaults 8981 / 8982); runs until stdin closes or Ctrl-C.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int nHttpPort = args.Length > 0 ? int.Parse(args[0]) : 8981;
            int nTcpPort = args.Length > 1 ? int.Parse(args[1]) : 8982;

            GameServer aServer = new GameServer();
            aServer.Start(nHttpPort, nTcpPort);
            Console.WriteLine("login web service on http://127.0.0.1:{0}/user_login/login, game server on 127.0.0.1:{1}", nHttpPort, nTcpPort);

            ManualResetEvent aQuit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; aQuit.Set(); };
            Thread aStdin = new Thread(() =>
            {
                while (Console.In.ReadLine() != null)
                {
                }
                aQuit.Set();
            });
            aStdin.IsBackground = true;
            aStdin.Start();

            aQuit.WaitOne();
            aServer.Stop();
            return 0;
        }
    }
}
