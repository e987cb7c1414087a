// Stand-in for the game's login web service and game server: the HTTP login on loopback and the TCP game
// server speaking the client's framing (4-byte big-endian length of the rest, 4-byte big-endian message id,
// protobuf body). One player's state per open id, kept in memory while the program runs.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using Google.Protobuf;
using HotFix;
using Proto.HotFix;

namespace Server
{
    public partial class GameServer
    {
        // false: the web login answers 400 ("server not open"), as the real service does before opening time
        public bool bServerOpen = true;
        // a new player as made at first login, for a run that starts further on (a stage passed, the guide over)
        public Action<PlayerState> OnNewPlayer;

        /// <summary>
        /// Start loads the design tables, then opens an HTTP listener and a TCP listener on
        /// loopback, and gives each its own background thread. A POST to either login path gets a
        /// JSON reply: the open id comes from hashing the access token, and the secure string is an
        /// MD5 of that id and a fresh token. Each TCP connection becomes a Session with its own
        /// reading thread. Frames are dispatched one at a time under m_aLock, which also guards the
        /// session list. A nonzero handler result is sent back as an error message, and changes are
        /// sent once a player is attached.
        /// </summary>
        HttpListener m_aHttp;
        TcpListener m_aTcp;
        int m_nTcpPort;
        volatile bool m_bRun;
        readonly object m_aLock = new object();
        readonly List<Session> m_ltSession = new List<Session>();
        readonly Dictionary<long, PlayerState> m_mapPlayer = new Dictionary<long, PlayerState>();
        readonly Dictionary<int, Func<Session, byte[], int>> m_mapHandler = new Dictionary<int, Func<Session, byte[], int>>();

        public GameServer()
        {
            AddHandlers();
        }

        public void Start(int nHttpPort, int nTcpPort)
        {
            // the design tables load here, before the listeners' threads read them
            GC.KeepAlive(Singleton<GameRunTimeData>.Instance);
            m_nTcpPort = nTcpPort;
            m_bRun = true;
            m_aHttp = new HttpListener();
            m_aHttp.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", nHttpPort));
            m_aHttp.Start();
            m_aTcp = new TcpListener(IPAddress.Loopback, nTcpPort);
            m_aTcp.Start();
            StartThread(HttpLoop);
            StartThread(TcpLoop);
        }

        public void Stop()
        {
            m_bRun = false;
            m_aHttp.Close();
            m_aTcp.Stop();
            lock (m_aLock)
            {
                foreach (Session s in m_ltSession)
                    s.Close();
                m_ltSession.Clear();
            }
        }

        static void StartThread(ThreadStart fn)
        {
            Thread t = new Thread(fn);
            t.IsBackground = true;
            t.Start();
        }

        #region HTTP login

        void HttpLoop()
        {
            while (m_bRun)
            {
                HttpListenerContext aContext;
                try
                {
                    aContext = m_aHttp.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    AnswerHttp(aContext);
                }
                catch (Exception e)
                {
                    Console.WriteLine("http: " + e.Message);
                }
            }
        }

        void AnswerHttp(HttpListenerContext aContext)
        {
            string strPath = aContext.Request.Url.AbsolutePath;
            if (aContext.Request.HttpMethod != "POST" || (strPath != "/user_login/login" && strPath != "/user_login/login_test"))
            {
                aContext.Response.StatusCode = 404;
                aContext.Response.Close();
                return;
            }
            string strBody = new StreamReader(aContext.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string strReply = JsonSerializer.Serialize(WebLogin(strBody));
            byte[] aBytes = Encoding.UTF8.GetBytes(strReply);
            aContext.Response.ContentType = "application/json";
            aContext.Response.ContentLength64 = aBytes.Length;
            aContext.Response.OutputStream.Write(aBytes, 0, aBytes.Length);
            aContext.Response.Close();
        }

        // request {appkey, accessToken, deviceType}; reply {code, message, data{gameToken, openId, secureStr, serverInfo[]}}
        object WebLogin(string strBody)
        {
            string strAccess = null;
            try
            {
                using (JsonDocument aDoc = JsonDocument.Parse(strBody))
                {
                    JsonElement a;
                    if (aDoc.RootElement.TryGetProperty("accessToken", out a) && a.ValueKind == JsonValueKind.String)
                        strAccess = a.GetString();
                }
            }
            catch (JsonException)
            {
            }
            if (string.IsNullOrEmpty(strAccess))
                return new { code = 401, message = "accessToken missing" };
            if (!bServerOpen)
                return new { code = 400, message = "server not open" };

            long nOpenId = OpenIdOf(strAccess);
            string strToken = Guid.NewGuid().ToString("N");
            return new
            {
                code = 200,
                message = "ok",
                data = new
                {
                    gameToken = strToken,
                    openId = nOpenId.ToString(),
                    secureStr = SecureOf(nOpenId, strToken),
                    serverInfo = new[] { new { serverGroup = 1, serverId = 1, serverName = "本地一服", ip = "127.0.0.1", port = m_nTcpPort } },
                },
            };
        }

        static long OpenIdOf(string strAccess)
        {
            byte[] aHash = SHA256.HashData(Encoding.UTF8.GetBytes(strAccess));
            return 100000 + (BitConverter.ToInt64(aHash, 0) & 0x7fffffff);
        }

        static string SecureOf(long nOpenId, string strToken)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(nOpenId + ":" + strToken))).ToLowerInvariant();
        }

        // the secure string signs open id and token, so a game server started again still takes a reconnect
        static bool CheckToken(long nOpenId, string strToken, string strMd5)
        {
            return !string.IsNullOrEmpty(strToken) && SecureOf(nOpenId, strToken) == strMd5;
        }

        #endregion

        #region TCP game server

        void TcpLoop()
        {
            while (m_bRun)
            {
                TcpClient aClient;
                try
                {
                    aClient = m_aTcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session s = new Session(aClient);
                lock (m_aLock)
                    m_ltSession.Add(s);
                StartThread(() => ReadLoop(s));
            }
        }

        void ReadLoop(Session s)
        {
            try
            {
                byte[] aHead = new byte[8];
                while (m_bRun)
                {
                    s.m_aStream.ReadExactly(aHead);
                    byte[] aBody = new byte[BinaryPrimitives.ReadInt32BigEndian(aHead) - 4];
                    s.m_aStream.ReadExactly(aBody);
                    lock (m_aLock)
                        Dispatch(s, BinaryPrimitives.ReadInt32BigEndian(aHead.AsSpan(4)), aBody);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            lock (m_aLock)
                m_ltSession.Remove(s);
            s.Close();
        }

        void Dispatch(Session s, int nId, byte[] aBody)
        {
            Func<Session, byte[], int> fn;
            if (!m_mapHandler.TryGetValue(nId, out fn))
            {
                Console.WriteLine("tcp: no handler for message {0}", nId);
                return;
            }
            if (s.m_aPlayer == null && nId != (int)HotFixCmdEnum.PlayerLoginC2S && nId != (int)HotFixCmdEnum.PlayerReconnectC2S)
            {
                Console.WriteLine("tcp: message {0} before login", nId);
                return;
            }
            // a refused request is answered with the error code of the net language table
            int nErr;
            try
            {
                nErr = fn(s, aBody);
            }
            catch (Exception e) when (!(e is IOException))
            {
                Console.WriteLine("tcp: message {0}: {1}", nId, e.Message);
                nErr = PlayerState.ERR_PARAM;
            }
            if (nErr != 0)
                s.Send(HotFixCmdEnum.ErrorMessageS2C, new ErrorMessage_S2C { ErrorCode = nErr });
            if (s.m_aPlayer != null)
                SendChanges(s);
        }

        sealed class Session
        {
            readonly TcpClient m_aClient;
            public readonly NetworkStream m_aStream;
            public PlayerState m_aPlayer;

            public Session(TcpClient aClient)
            {
                m_aClient = aClient;
                m_aClient.NoDelay = true;
                m_aStream = aClient.GetStream();
            }

            public void Send(HotFixCmdEnum eId, IMessage aMessage)
            {
                byte[] aBody = HotFixTools.NetMessageToBytes(aMessage);
                byte[] aFrame = new byte[8 + aBody.Length];
                BinaryPrimitives.WriteInt32BigEndian(aFrame, aBody.Length + 4);
                BinaryPrimitives.WriteInt32BigEndian(aFrame.AsSpan(4), (int)eId);
                aBody.CopyTo(aFrame, 8);
                try
                {
                    m_aStream.Write(aFrame, 0, aFrame.Length);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    Close();
                }
            }

            public void Close()
            {
                m_aClient.Close();
            }
        }

        #endregion
    }
}
