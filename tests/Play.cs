using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    /// <summary>
    /// Plays the program as a person does: the server stand-in runs in this process on free loopback ports,
    /// and the host example runs as its own process (the game keeps its state in statics), fed typed lines.
    /// </summary>
    public sealed class Play : IDisposable
    {
        public readonly Server.GameServer m_aServer = new Server.GameServer();
        public readonly int nHttpPort = FreePort();
        public readonly int nTcpPort = FreePort();
        private readonly string m_strPrefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

        public Play()
        {
            m_aServer.Start(nHttpPort, nTcpPort);
        }

        /// <summary>Runs the host with these lines (a "quit" is added) and returns what it printed.</summary>
        public string Run(params string[] arrLine)
        {
            ProcessStartInfo aInfo = new ProcessStartInfo("dotnet");
            aInfo.ArgumentList.Add("exec");
            aInfo.ArgumentList.Add("--runtimeconfig");
            aInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Tests.runtimeconfig.json"));
            aInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
            aInfo.WorkingDirectory = AppContext.BaseDirectory;
            aInfo.RedirectStandardInput = true;
            aInfo.RedirectStandardOutput = true;
            aInfo.Environment["LOGIN_WEB_URL"] = "http://127.0.0.1:" + nHttpPort + "/user_login/login";
            aInfo.Environment["PLAYERPREFS_PATH"] = m_strPrefs;
            using (Process aHost = Process.Start(aInfo))
            {
                aHost.StandardInput.WriteLine(string.Join("\n", arrLine) + "\nquit");
                string strOut = aHost.StandardOutput.ReadToEnd();
                aHost.WaitForExit();
                return strOut;
            }
        }

        /// <summary>The lines that take a new player from the start to the lobby.</summary>
        public static readonly string[] ToLobby = { "wait 2", "click Text_EnterBtn", "wait 3" };

        /// <summary>The last screen dump in a host's output.</summary>
        public static string LastShow(string strOut)
        {
            return strOut.Substring(strOut.LastIndexOf("> show", StringComparison.Ordinal));
        }

        static int FreePort()
        {
            TcpListener aListener = new TcpListener(IPAddress.Loopback, 0);
            aListener.Start();
            int nPort = ((IPEndPoint)aListener.LocalEndpoint).Port;
            aListener.Stop();
            return nPort;
        }

        public void Dispose()
        {
            m_aServer.Stop();
            File.Delete(m_strPrefs);
        }
    }
}
