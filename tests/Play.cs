using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

// Host runs play fights in real time: one at a time, so a loaded machine does not change their outcome.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Plays the program as a person does: the server stand-in runs in this process on free loopback ports,
    /// and the host example runs as its own process (the game keeps its state in statics), fed typed lines.
    /// </summary>
    public sealed class Play : IDisposable
    {
        /// <summary>
        /// Every Play gets its own ports and prefs file, so no two hosts share a server or a saved
        /// player.
        /// </summary>
        public readonly Server.GameServer m_aServer = new Server.GameServer();
        public readonly int nHttpPort = FreePort();
        public readonly int nTcpPort = FreePort();
        private readonly string m_strPrefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

        public Play()
        {
            m_aServer.Start(nHttpPort, nTcpPort);
        }

        /// <summary>
        /// Runs the host with these lines (a "quit" is added) and returns what it printed. Lines are typed at the
        /// pace the host plays them ("wait N" takes N seconds); "server stop" / "server start" act on the server.
        /// </summary>
        public string Run(params string[] arrLine)
        {
            // "dotnet exec" runs Host.dll with the tests' runtime config.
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
                System.Text.StringBuilder aOut = new System.Text.StringBuilder();
                System.Collections.Concurrent.BlockingCollection<string> ltEcho = new System.Collections.Concurrent.BlockingCollection<string>();
                // Runs on a reader thread. Null Data marks the end of the output and completes the
                // queue, which ends any pending TryTake.
                aHost.OutputDataReceived += (s, e) =>
                {
                    if (e.Data == null)
                    {
                        ltEcho.CompleteAdding();
                        return;
                    }
                    lock (aOut)
                    {
                        aOut.AppendLine(e.Data);
                    }
                    // A line starting with "> " is the host's echo of a typed line, and each typed
                    // line waits for one.
                    if (e.Data.StartsWith("> "))
                    {
                        ltEcho.Add(e.Data);
                    }
                };
                aHost.BeginOutputReadLine();
                foreach (string strLine in arrLine)
                {
                    // Server lines act in this process and are never sent to the host.
                    if (strLine == "server stop")
                    {
                        m_aServer.Stop();
                        continue;
                    }
                    if (strLine == "server start")
                    {
                        m_aServer.Start(nHttpPort, nTcpPort);
                        continue;
                    }
                    // Blank lines and "#" lines are skipped.
                    if (strLine.Trim().Length == 0 || strLine.StartsWith("#"))
                    {
                        continue;
                    }
                    aHost.StandardInput.WriteLine(strLine);
                    // Waits up to 60 s for the echo. The result is ignored, so a missing echo only
                    // delays the next line.
                    ltEcho.TryTake(out string _, 60000);
                    if (strLine.StartsWith("wait "))
                    {
                        // "wait 0.5" also sleeps 500 ms here. InvariantCulture makes "0.5" parse
                        // on any locale.
                        System.Threading.Thread.Sleep((int)(1000 * double.Parse(strLine.Substring(5), System.Globalization.CultureInfo.InvariantCulture)));
                    }
                }
                aHost.StandardInput.WriteLine("quit");
                // No timeout: blocks until the host exits after "quit".
                aHost.WaitForExit();
                // "\r" is removed so Show's "\n> " search also works on CRLF output.
                return aOut.ToString().Replace("\r", "");
            }
        }

        /// <summary>The lines that take a new player from the start to the lobby.</summary>
        public static readonly string[] ToLobby = { "wait 2", "click Text_EnterBtn", "wait 3" };

        /// <summary>These lines played from the lobby.</summary>
        public static string[] FromLobby(params string[] arrLine)
        {
            string[] arr = new string[ToLobby.Length + arrLine.Length];
            ToLobby.CopyTo(arr, 0);
            arrLine.CopyTo(arr, ToLobby.Length);
            return arr;
        }

        /// <summary>The GM panel's "add": type (T_ItemType), sn, count, level; the reward screen and the panel are closed after.</summary>
        public static string[] Give(int nType, int nSN, int nNum, int nLv)
        {
            return new[] { "click ButtonFirst", "type InputField " + nType, "type InputField_2 " + nSN, "type InputField_3 " + nNum,
                "type InputField_5 " + nLv, "click ButtonAdd", "wait 0.5", "click Reward_ButtonBack", "click HideHide/ButtonBack" };
        }

        /// <summary>The dump printed by the n-th "show" (0 first).</summary>
        public static string Show(string strOut, int n)
        {
            int nAt = -1;
            // Finds the n-th "> show": n = 1 gives the second one.
            for (int i = 0; i <= n; i++)
                nAt = strOut.IndexOf("> show", nAt + 1, StringComparison.Ordinal);
            // The dump ends at the next echoed line, or at the end of the output.
            int nEnd = strOut.IndexOf("\n> ", nAt + 1, StringComparison.Ordinal);
            return nEnd < 0 ? strOut.Substring(nAt) : strOut.Substring(nAt, nEnd - nAt);
        }

        /// <summary>The last screen dump in a host's output.</summary>
        public static string LastShow(string strOut)
        {
            return strOut.Substring(strOut.LastIndexOf("> show", StringComparison.Ordinal));
        }

        // The design tables load once, before any test: the tests that read them and the servers started by
        // others run at once in this process, and two first reads at the same time would each make their own.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void LoadDesign()
        {
            // A module initializer runs before any test code in this assembly, and reading
            // Instance forces the tables to load.
            GC.KeepAlive(Singleton<GameRunTimeData>.Instance);
        }

        internal static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and released.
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
