/*
 * Runs one game-server TCP connection across several threads. Connect, called on the caller's
 * thread, starts DoConnect on the thread pool. DoConnect retries until it connects or its deadline
 * passes, then starts a background ReadLoop thread. Connect, message and disconnect events from
 * those threads go into one concurrent queue, which DispatchEvents drains on the main thread into
 * the callbacks. Each Connect makes a new Connection object, whose close flag keeps one connection
 * from reporting more than one disconnect, whichever thread fails first. Close and a new Connect
 * retire the old connection without a report.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;

namespace NetEngine
{
    /// <summary>
    /// 一条网络消息：消息号和protobuf消息体
    /// </summary>
    public class MSGProtoBuf
    {
        public int IntMsgId;
        public byte[] Bytes;

        public MSGProtoBuf(int nMsgId, byte[] aBytes)
        {
            IntMsgId = nMsgId;
            Bytes = aBytes;
        }
    }

    /// <summary>
    /// 游戏服的TCP连接。
    /// 每条消息：4字节大端长度（后面的字节数）+ 4字节大端消息号 + protobuf消息体。
    /// 后台线程收消息，连接/断开/消息都放进队列，由主线程 DispatchEvents 派发。
    /// </summary>
    public class TcpSocket
    {
        /// <summary>
        /// One shared instance, made when the class is first used.
        /// </summary>
        public static TcpSocket Instance { get; } = new TcpSocket();

        // 连不上时在这段时间内继续尝试，超时才算连接失败
        public const int ConnectTimeoutMs = 10000;
        /// <summary>
        /// Wait between connect attempts after a socket error.
        /// </summary>
        const int ConnectRetryMs = 500;

        /// <summary>
        /// Called only from DispatchEvents, so on whichever thread calls it.
        /// </summary>
        public Action OnConnected;
        public Action OnDisconnect;
        public Action<MSGProtoBuf> OnMessage;

        enum NetEventType { Connected, Disconnected, Message }

        struct NetEvent
        {
            public NetEventType eType;
            public MSGProtoBuf aMsg;
        }

        /// <summary>
        /// 一次连接；第一次关闭时报告断开
        /// </summary>
        class Connection
        {
            public TcpClient aClient = new TcpClient();
            /// <summary>
            /// Null until the connect succeeds; SendMessage drops messages while it is null.
            /// </summary>
            public NetworkStream aStream;
            /// <summary>
            /// 0 while open and 1 once closed; only Close changes it.
            /// </summary>
            int nClosed = 0;

            public bool IsClosed
            {
                get { return Volatile.Read(ref nClosed) == 1; }
            }

            public bool Close()
            {
                // Exchange lets exactly one caller see the change from 0 to 1. So the client is
                // closed once, and CloseAndReport queues one disconnect, even when the read
                // thread, a send and the main thread fail at the same time.
                if (Interlocked.Exchange(ref nClosed, 1) == 1)
                {
                    return false;
                }
                aClient.Close();
                return true;
            }
        }

        private readonly ConcurrentQueue<NetEvent> m_aEvents = new ConcurrentQueue<NetEvent>();
        private Connection m_aConnection;

        public void Connect(string strHost, int nPort)
        {
            // 换连接时旧连接直接关掉，不再报告断开
            Close();
            // The task gets this object, not the field. After a later Connect or Close, the old
            // task keeps working on its own Connection and finds it closed.
            Connection aConnection = new Connection();
            m_aConnection = aConnection;
            Task.Run(() => DoConnect(aConnection, strHost, nPort));
        }

        async Task DoConnect(Connection aConnection, string strHost, int nPort)
        {
            // One deadline covers all attempts, while each attempt also gets its own token of the
            // full timeout.
            DateTime tEnd = DateTime.UtcNow.AddMilliseconds(ConnectTimeoutMs);
            while (true)
            {
                try
                {
                    using (CancellationTokenSource aCancel = new CancellationTokenSource(ConnectTimeoutMs))
                    {
                        await aConnection.aClient.ConnectAsync(strHost, nPort, aCancel.Token);
                    }
                    aConnection.aClient.NoDelay = true;
                    aConnection.aStream = aConnection.aClient.GetStream();
                    break;
                }
                catch (Exception e) when (e is SocketException || e is OperationCanceledException || e is ObjectDisposedException)
                {
                    // Close or a new Connect closed this connection while it was connecting. Those
                    // report nothing, so neither does this path.
                    if (aConnection.IsClosed)
                    {
                        // 连接途中被关掉了
                        return;
                    }
                    // Only socket errors retry, until the deadline. A timed-out attempt or a
                    // disposed client ends at once with one disconnect. Example: a server that
                    // refuses at once is tried about every 500 ms until 10000 ms have passed.
                    if (DateTime.UtcNow >= tEnd || !(e is SocketException))
                    {
                        CloseAndReport(aConnection);
                        return;
                    }
                    await Task.Delay(ConnectRetryMs);
                    aConnection.aClient.Dispose();
                    aConnection.aClient = new TcpClient();
                }
            }
            // Close may have run while the last attempt was connecting or waiting, possibly on a
            // client since replaced. The connected client is closed here, with no report.
            if (aConnection.IsClosed)
            {
                aConnection.aClient.Close();
                return;
            }
            // Queued before the read thread starts, so Connected is dispatched before any message
            // of this connection.
            m_aEvents.Enqueue(new NetEvent { eType = NetEventType.Connected });
            Thread aThread = new Thread(() => ReadLoop(aConnection));
            // A background thread does not keep the process running at exit.
            aThread.IsBackground = true;
            aThread.Start();
        }

        void ReadLoop(Connection aConnection)
        {
            // The 8-byte header buffer is reused for every message.
            byte[] aHead = new byte[8];
            try
            {
                while (true)
                {
                    // ReadExactly blocks until all bytes arrive. If the stream ends first it
                    // throws EndOfStreamException, an IOException, which ends the loop.
                    aConnection.aStream.ReadExactly(aHead, 0, 8);
                    int nLength = ReadInt32BE(aHead, 0);
                    int nMsgId = ReadInt32BE(aHead, 4);
                    // The length covers the ID and the body, so the body is 4 bytes shorter.
                    // Example: a length of 10 gives a 6-byte body.
                    byte[] aBody = new byte[nLength - 4];
                    aConnection.aStream.ReadExactly(aBody, 0, aBody.Length);
                    // Each message gets its own body array, so queued messages never share a
                    // buffer.
                    m_aEvents.Enqueue(new NetEvent { eType = NetEventType.Message, aMsg = new MSGProtoBuf(nMsgId, aBody) });
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
                // Any read failure lands here, including the closing of this connection from
                // elsewhere. CloseAndReport then reports only if this thread closed the connection
                // first.
                CloseAndReport(aConnection);
            }
        }

        void CloseAndReport(Connection aConnection)
        {
            // Reports only if this call did the closing.
            if (aConnection.Close())
            {
                m_aEvents.Enqueue(new NetEvent { eType = NetEventType.Disconnected });
            }
        }

        /// <summary>
        /// 主动断开，同样会报告一次断开
        /// </summary>
        public void Disconnect()
        {
            if (m_aConnection != null)
            {
                CloseAndReport(m_aConnection);
                // Cleared so that later sends are dropped until the next Connect.
                m_aConnection = null;
            }
        }

        /// <summary>
        /// 关闭连接，不报告断开（退出或换连接时）
        /// </summary>
        public void Close()
        {
            if (m_aConnection != null)
            {
                m_aConnection.Close();
                m_aConnection = null;
            }
        }

        public void SendMessage(int nMsgId, byte[] aBody)
        {
            // Reads the field once, so the check and the write use the same connection even if
            // another thread replaces it.
            Connection aConnection = m_aConnection;
            if (aConnection == null || aConnection.aStream == null)
            {
                MyLog.LogError("TcpSocket 未连接，丢弃消息 ", nMsgId);
                return;
            }
            byte[] aData = new byte[8 + aBody.Length];
            // Example: a 6-byte body gives a length of 10 in the header and a 14-byte frame.
            WriteInt32BE(aData, 0, 4 + aBody.Length);
            WriteInt32BE(aData, 4, nMsgId);
            Buffer.BlockCopy(aBody, 0, aData, 8, aBody.Length);
            try
            {
                // The write blocks the calling thread until the stream takes the data.
                aConnection.aStream.Write(aData, 0, aData.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // A failed write closes the connection and reports once. The read thread then
                // fails too but reports nothing more.
                CloseAndReport(aConnection);
            }
        }

        public void SendMessage(int nMsgId, IMessage aMessage)
        {
            using (MemoryStream aStream = new MemoryStream())
            {
                // The protobuf message is serialized to memory first, then framed by the other
                // overload.
                aMessage.WriteTo(aStream);
                SendMessage(nMsgId, aStream.ToArray());
            }
        }

        /// <summary>
        /// 主线程每帧调用：按到达顺序派发连接、消息和断开
        /// </summary>
        public void DispatchEvents()
        {
            NetEvent aEvent;
            // Drains the queue completely, including events queued while this loop runs.
            while (m_aEvents.TryDequeue(out aEvent))
            {
                switch (aEvent.eType)
                {
                    case NetEventType.Connected:
                        // An event whose callback is unset is dropped.
                        OnConnected?.Invoke();
                        break;
                    case NetEventType.Message:
                        OnMessage?.Invoke(aEvent.aMsg);
                        break;
                    case NetEventType.Disconnected:
                        OnDisconnect?.Invoke();
                        break;
                }
            }
        }

        static int ReadInt32BE(byte[] aBuf, int nOffset)
        {
            // Bytes become ints before shifting. Example: 00 00 01 02 gives 258.
            return (aBuf[nOffset] << 24) | (aBuf[nOffset + 1] << 16) | (aBuf[nOffset + 2] << 8) | aBuf[nOffset + 3];
        }

        static void WriteInt32BE(byte[] aBuf, int nOffset, int nValue)
        {
            // Casting to byte keeps the low 8 bits. Example: 258 is written as 00 00 01 02.
            aBuf[nOffset] = (byte)(nValue >> 24);
            aBuf[nOffset + 1] = (byte)(nValue >> 16);
            aBuf[nOffset + 2] = (byte)(nValue >> 8);
            aBuf[nOffset + 3] = (byte)nValue;
        }
    }
}
