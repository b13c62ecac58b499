using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace InterfacesAndClasses2.Connection.UDP
{
    /// <summary>
    /// UDP server with one socket per binding. Sockets are bound with ReuseAddress, so several
    /// programs on one machine can listen on the same port; a datagram sent to a broadcast address
    /// such as 127.255.255.255 reaches all of them.
    /// </summary>
    public class UDP_Server
    {
        private const int PollIntervalInMicroseconds = 100000;
        private const int MaxPacketSize = 65536;

        private readonly object _syncObj = new object();
        private List<Socket> _sockets = new List<Socket>();
        private List<Thread> _receiveThreads = new List<Thread>();
        private volatile bool _isRunning;

        /// <summary>
        /// The local end points to listen on. Changes take effect at the next Start.
        /// </summary>
        public IPEndPoint[] Bindings { get; set; }

        public bool IsRunning
        {
            get { return _isRunning; }
        }

        /// <summary>
        /// Raised on a receive thread for each datagram.
        /// </summary>
        public event EventHandler<UDP_e_PacketReceived> PacketReceived;

        public void Start()
        {
            lock (_syncObj)
            {
                if (_isRunning)
                {
                    return;
                }
                if (Bindings == null || Bindings.Length == 0)
                {
                    throw new InvalidOperationException("UDP_Server has no bindings.");
                }

                var sockets = new List<Socket>();
                try
                {
                    foreach (var binding in Bindings)
                    {
                        var socket = new Socket(binding.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                        sockets.Add(socket);
                        socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                        socket.Bind(binding);
                    }
                }
                catch
                {
                    foreach (var socket in sockets)
                    {
                        socket.Close();
                    }
                    throw;
                }

                _sockets = sockets;
                _receiveThreads = new List<Thread>();
                _isRunning = true;
                foreach (var socket in sockets)
                {
                    var receiveSocket = socket;
                    var thread = new Thread(() => ReceiveLoop(receiveSocket));
                    thread.IsBackground = true;
                    _receiveThreads.Add(thread);
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// Ends the receive threads and closes the sockets; the port is free when this returns.
        /// </summary>
        public void Stop()
        {
            List<Socket> sockets;
            List<Thread> receiveThreads;
            lock (_syncObj)
            {
                if (!_isRunning)
                {
                    return;
                }
                _isRunning = false;
                sockets = _sockets;
                receiveThreads = _receiveThreads;
                _sockets = new List<Socket>();
                _receiveThreads = new List<Thread>();
            }

            // The receive loops poll, so they see the flag within one poll interval. The wait is
            // outside the lock, as a handler may still send; a handler that calls Stop runs on a
            // receive thread, which must not wait for itself.
            foreach (var thread in receiveThreads)
            {
                if (thread != Thread.CurrentThread)
                {
                    thread.Join();
                }
            }
            foreach (var socket in sockets)
            {
                socket.Close();
            }
        }

        /// <summary>
        /// Sends from the socket bound to localEP (or bound to Any on its port) to remoteEP.
        /// </summary>
        public void SendPacket(IPEndPoint localEP, byte[] packet, int offset, int count, IPEndPoint remoteEP)
        {
            GetSocket(localEP).SendTo(packet, offset, count, SocketFlags.None, remoteEP);
        }

        /// <summary>
        /// Allows the socket bound to localEP (or bound to Any on its port) to send broadcasts.
        /// </summary>
        public void EnableBroadcast(IPEndPoint localEP)
        {
            GetSocket(localEP).EnableBroadcast = true;
        }

        private Socket GetSocket(IPEndPoint localEP)
        {
            lock (_syncObj)
            {
                foreach (var socket in _sockets)
                {
                    var bound = (IPEndPoint)socket.LocalEndPoint;
                    if (bound.Port == localEP.Port && (bound.Address.Equals(localEP.Address) || bound.Address.Equals(IPAddress.Any)))
                    {
                        return socket;
                    }
                }
            }
            throw new InvalidOperationException("No running UDP socket is bound to " + localEP + ".");
        }

        private void ReceiveLoop(Socket socket)
        {
            // One buffer per socket is reused; handlers copy the Count bytes they need.
            var buffer = new byte[MaxPacketSize];
            while (_isRunning)
            {
                int count;
                try
                {
                    if (!socket.Poll(PollIntervalInMicroseconds, SelectMode.SelectRead))
                    {
                        continue;
                    }
                    EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    count = socket.ReceiveFrom(buffer, ref remote);
                }
                catch (SocketException)
                {
                    // Windows reports an ICMP "port unreachable" for an earlier send this way.
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                var handler = PacketReceived;
                if (handler != null)
                {
                    handler(this, new UDP_e_PacketReceived(buffer, count));
                }
            }
        }
    }
}
