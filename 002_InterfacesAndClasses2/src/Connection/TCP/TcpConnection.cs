/*
 * OpenConnection discards the old TcpClient, creates a new one and starts an asynchronous connect.
 * ConnectCallback then tests the link: on success it starts the observer thread and the first
 * read, and on failure it waits ten seconds and forces a new attempt. ReadCallback raises each
 * chunk as DataReceived and queues the next read on the same buffer. The observer tests the link
 * every second and, when it drops, reopens it if automatic reconnection is on; the shared
 * _isConnecting flag keeps non-forced opens from overlapping an attempt in progress.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace InterfacesAndClasses2.Connection.TCP
{
    /// <summary>
    /// Keeps one TCP link to ipAddress:tcpPort, re-opens it when it drops, and raises received
    /// bytes and state changes as events. With noDelay true, each link it opens sends without the
    /// Nagle delay.
    /// </summary>
    public class TcpConnection : IConnection
    {
        private Thread _connectionObserverThread;
        /// <summary>
        /// Set at the start of every attempt and cleared only after a successful connect; forced
        /// retries ignore it.
        /// </summary>
        private bool _isConnecting;
        /// <summary>
        /// Replaced on every attempt, so the callbacks and HasConnection act on the newest client.
        /// </summary>
        private TcpClient _tcpClient;
        private readonly string _ipAddress;
        private readonly int _tcpPort;
        /// <summary>
        /// Checked only by the observer; failed connect attempts retry whatever its value.
        /// </summary>
        private readonly bool _automaticallyReconnect;
        private readonly bool _noDelay;

        /// <summary>
        /// Does not connect. Before the first open, HasConnection returns false, either because the
        /// socket is not connected or because the poll throws and is caught.
        /// </summary>
        public TcpConnection(string ipAddress, int tcpPort, bool automaticallyReconnect = true, bool noDelay = false)
        {
            _ipAddress = ipAddress;
            _tcpPort = tcpPort;
            _automaticallyReconnect = automaticallyReconnect;
            _noDelay = noDelay;
            _tcpClient = new TcpClient();
        }

        public TcpClient TcpClient
        {
            get { return _tcpClient; }
        }

        public bool HasConnection()
        {
            if (TcpClient == null || TcpClient.Client == null)
            {
                return false;
            }

            try
            {
                // Detect if client disconnected
                var socket = TcpClient.Client;
                // Waits at most 1000 microseconds, so each call, including those made on every
                // read and every observer pass, may block up to 1 ms.
                var part1 = socket.Poll(1000, SelectMode.SelectRead);
                var part2 = false;
                if ((part1 && part2) || !socket.Connected)
                {
                    return false;
                }
                try
                {
                    // a send of zero bytes tests if client is really alive
                    var zeroByte = new byte[1];
                    // Its count is 0, so no data reaches the peer however often this is called.
                    TcpClient.Client.Send(zeroByte, 0, SocketFlags.None);
                }
                catch (SocketException)
                {
                    // Any other exception is caught by the outer handler, so every failure here
                    // yields false.
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void OpenConnection()
        {
            OpenConnection(false);
        }

        /// <summary>
        /// force skips the busy and connected checks; the ten-second retry needs that because
        /// _isConnecting is still true at that point.
        /// </summary>
        public void OpenConnection(bool force)
        {
            if (!force)
            {
                if (_isConnecting || HasConnection())
                {
                    return;
                }
            }

            _isConnecting = true;
            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "Trying to open TCP connection:  " + _ipAddress + ":" + _tcpPort, true));
            }

            try
            {
                // The previous client is closed with errors ignored, so a broken socket cannot
                // stop the new attempt.
                if (_tcpClient != null)
                {
                    try
                    {
                        _tcpClient.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
                _tcpClient = new TcpClient { NoDelay = _noDelay };
                // Returns at once; ConnectCallback finishes the attempt on a thread-pool thread.
                _tcpClient.BeginConnect(_ipAddress, _tcpPort, ConnectCallback, null);
            }
            catch (Exception)
            {
                // Reached when starting the connect throws, for example on a null host.
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "[ERR] TCP connection NOT ready...", false));
                }
                // Retries with force after 10 s on a background thread of its own, so the caller
                // returns and repeated failures do not recurse on its thread.
                new Thread(ForceReconnectAfter10Seconds) { IsBackground = true }.Start();
            }
        }

        private void ConnectCallback(IAsyncResult result)
        {
            try
            {
                try
                {
                    // EndConnect errors are ignored; HasConnection below decides success.
                    TcpClient.EndConnect(result);
                }
                catch (Exception)
                {
                }

                var hasConnection = HasConnection();
                var debugText = hasConnection ? "TCP connection ready..." : "[ERR] TCP connection NOT ready...";

                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(hasConnection, debugText, false));
                }

                if (!hasConnection)
                {
                    // Runs on this callback thread, which then sleeps ten seconds before forcing a
                    // new attempt; _isConnecting stays true meanwhile.
                    ForceReconnectAfter10Seconds();
                    return;
                }

                _isConnecting = false;

                //Initialize the connection observer thread
                _connectionObserverThread = new Thread(ObserveConnection);
                _connectionObserverThread.IsBackground = true;
                _connectionObserverThread.Start();

                // The read buffer is sized to ReceiveBufferSize, e.g. 8192 bytes, and is passed as
                // the state so that each ReadCallback gets the same array back.
                var ns = _tcpClient.GetStream();
                var bytes = new byte[_tcpClient.ReceiveBufferSize];
                ns.BeginRead(bytes, 0, bytes.Length, ReadCallback, bytes);
            }
            catch (Exception exc)
            {
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "[ERR] Error while connecting TCP: " + exc.Message, false));
                }
            }
        }

        /// <summary>
        /// Because the open is forced, it always closes the current client and begins a new
        /// connect.
        /// </summary>
        private void ForceReconnectAfter10Seconds()
        {
            try
            {
                Thread.Sleep(10000);
            }
            catch
            {
            }
            OpenConnection(true);
        }

        private void ReadCallback(IAsyncResult result)
        {
            try
            {
                // When the link is gone, the read chain stops without EndRead; the next successful
                // connect starts a new one.
                if (!HasConnection())
                {
                    return;
                }

                NetworkStream ns;
                try
                {
                    ns = _tcpClient.GetStream();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                var readbytes = result.AsyncState as byte[];
                // EndRead returns 0 when the peer closes. Nothing is raised then, and this end is
                // closed too instead of queuing another read, so the observer sees the lost link.
                var length = ns.EndRead(result);
                // Copies only the bytes read, e.g. 12 bytes of an 8192-byte buffer give a 12-byte
                // array; the copy is needed because the next read reuses the buffer.
                var bytes = new byte[length];
                Buffer.BlockCopy(readbytes, 0, bytes, 0, bytes.Length);

                if (length > 0 && DataReceived != null)
                {
                    DataReceived.Invoke(this, new DataReceivedEventArgs(bytes));
                }
                if (length == 0)
                {
                    _tcpClient.Close();
                    return;
                }
                // The next read is queued only after the data event has returned, so handlers get
                // one chunk at a time.
                ns.BeginRead(readbytes, 0, readbytes.Length, ReadCallback, readbytes);
            }
            catch (Exception exc)
            {
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "[ERR] Error while reading TCP: " + exc.Message, false));
                }
            }
        }

        /// <summary>
        /// The observer is aborted first so that it cannot reconnect after the close.
        /// </summary>
        public void CloseConnection()
        {
            if (_connectionObserverThread != null)
            {
                _connectionObserverThread.Abort();
            }
            _connectionObserverThread = null;

            // The client is closed, and the event raised, only when the link tests as live.
            if (HasConnection() && TcpClient != null)
            {
                TcpClient.Close();
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "Close active TCP connection..."));
                }
            }
        }

        /// <summary>
        /// Sends on the caller's thread through the socket directly, so failures surface as
        /// exceptions and not as state events.
        /// </summary>
        public void SendData(byte[] bytes)
        {
            TcpClient.Client.Send(bytes);
        }

        //Check every second if the connection is still there, otherwise reconnect.
        private void ObserveConnection()
        {
            // Each pass costs one HasConnection poll plus a 1000 ms sleep.
            while (true)
            {
                if (!HasConnection())
                {
                    if (ConnectionStateChanged != null)
                    {
                        ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "[ERR] TCP connetion lost..."));
                    }
                    if (_automaticallyReconnect)
                    {
                        // Not forced, so it returns at once if an attempt is already in progress.
                        OpenConnection();
                    }
                    return;
                }
                try
                {
                    Thread.Sleep(1000);
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Host and port joined by a colon, e.g. "plc" and 502 give "plc:502".
        /// </summary>
        public string ShortDisplayText
        {
            get { return _ipAddress + ":" + _tcpPort; }
        }

        public string TypeAsString
        {
            get { return "TCP"; }
        }

        public event EventHandler<DataReceivedEventArgs> DataReceived;

        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
    }
}
