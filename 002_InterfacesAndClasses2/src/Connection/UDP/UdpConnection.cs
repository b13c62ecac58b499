/*
 * Presents a UDP_Server as an IConnection that listens on one port on all local addresses and
 * sends to a fixed remote address on that same port. Received packets are trimmed and raised as
 * DataReceived. Starts, stops and errors are reported through ConnectionStateChanged, and the
 * start, stop, restart and send paths catch their exceptions. OpenConnection and CloseConnection
 * start and stop the server, and _hasConnection follows them. When broadcast is requested, it is
 * enabled again after every start or restart.
 */
using System;
using System.Net;
using System.Timers;
using HouseBaseData.Helper.Extensions;

namespace InterfacesAndClasses2.Connection.UDP
{
    public class UdpConnection : IConnection
    {
        protected bool _hasConnection;

        private readonly string _ipAddress;
        private readonly string _localIpAddress;
        private readonly bool _enableBroadcast;
        private readonly int _udpPort;
        private UDP_Server _udpServer;

        private readonly bool _automaticallyReconnect;

        /// <summary>
        /// Delay in milliseconds before RestartUdpTimerCallback fires again.
        /// </summary>
        private const int RestartUdpTimerIntervalInMs = 1000;
        /// <summary>
        /// Null checks guard both uses: StopUdpListener disposes it, and RestartUdpTimerCallback
        /// rearms it.
        /// </summary>
        private  System.Threading.Timer _restartUdpTimer;


        //====================================================================
        // C T O R - S E C T I O N
        //====================================================================
        public UdpConnection(string ipAddress, int udpPort,string localIpAddress=null, bool enableBroadcast=false, bool automaticallyReconnect = true)
        {
            _ipAddress = ipAddress;
            _udpPort = udpPort;
            if (localIpAddress != null)
                _localIpAddress = localIpAddress;
            _enableBroadcast = enableBroadcast;
            _automaticallyReconnect = automaticallyReconnect;

            _udpServer = new UDP_Server();
            // The handler is attached once in the constructor, so packets are forwarded after
            // every Start, including Starts that follow restarts.
            _udpServer.PacketReceived += UdpServer_PacketReceived;

            // Binds to every local interface on _udpPort, the port SendData also uses as its
            // source and destination.
            _udpServer.Bindings = new[]
            {
                new IPEndPoint(IPAddress.Any, _udpPort)
            };
        }


        public void EnableBroadcast()
        {
            // Building the broadcast endpoint needs a parseable local IPv4 address. When that
            // check fails, the failure is reported as a state event with connected set to false
            // rather than thrown.
            if (_udpServer != null && _localIpAddress.IpV4IsValid())
            {
                var endPoint = new IPEndPoint(IPAddress.Parse(_localIpAddress), _udpPort);
                _udpServer.EnableBroadcast(endPoint);
            }
            else
            {
                // The message names the first check that failed, and the null server is tested
                // first.
                var sMsg = "";
                if (_udpServer == null)
                { sMsg = " udp Server is null ";}
                else 
                { if (!_localIpAddress.IpV4IsValid()) sMsg = " local ip is not valid "; }
                if (ConnectionStateChanged != null)
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] EnableBroadcast: " + sMsg, false));
            }
        }

        public event EventHandler<DataReceivedEventArgs> DataReceived;
        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;


        // IConnection - Elements
        #region IConnection


        // Has connection
        public bool HasConnection()
        {
            // This is only a flag set by start and restart and cleared by stop; the socket is not
            // queried.
            return _hasConnection;
        }

        // Open
        public void OpenConnection()
        {
            try
            {
                // StartUdpListener catches its own exceptions, so this handler only sees what
                // escapes that method.
                StartUdpListener();
            }
            catch (Exception ex)
            {
                if (ConnectionStateChanged != null)
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] OpenConnection: " + ex.Message, false));
            }
        }

        // Close
        public void CloseConnection()
        {
            try
            {
                StopUdpListener();
            }
            catch (Exception ex)
            {
                if (ConnectionStateChanged != null)
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] CloseConnection: " + ex.Message, false));
            }
        }

        #endregion


        // Local
        #region Local methods

        private void StartUdpListener()
        {
            try
            {
                // Calling this on a server that is already running does nothing and raises no
                // second event.
                if (!_udpServer.IsRunning)
                {
                    _udpServer.Start();


                    if (_enableBroadcast)
                        EnableBroadcast();

                    if (ConnectionStateChanged != null)
                        ConnectionStateChanged(this, new ConnectionStateEventArgs(true, "Start UDP listening to port " + _udpPort, true));

                    // The flag is set only after Start and the event succeed; if Start throws, it
                    // keeps its previous value.
                    _hasConnection = true;
                }

            }
            catch (Exception ex)
            {
                if (ConnectionStateChanged != null)
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] StartUdpListener: " + ex.Message + "  "+ex.StackTrace, false));
            }
        }

        private void StopUdpListener()
        {
            try
            {
                if (_udpServer == null) return;
 
                if (_udpServer.IsRunning)
                {
                    // The restart timer is disposed only when the server was running.
                    if (_restartUdpTimer != null) _restartUdpTimer.Dispose();

                    _udpServer.Stop();

                    if (ConnectionStateChanged != null)
                        ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "Stop UDP listening to port " + _udpPort, false));

  
                    _hasConnection = false;

                }
            }
            catch (Exception ex)
            {
                if (ConnectionStateChanged != null)
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] StopUdpListener: " + ex.Message, false));
            }
        }

        /// <summary>
        /// The timer is rearmed as a single shot with a period of -1, so each callback schedules
        /// the next one 1000 ms later instead of repeating on its own.
        /// </summary>
        private void RestartUdpTimerCallback(Object sender)
        {
           RestartUdpListener();

            if (_restartUdpTimer != null)
                _restartUdpTimer.Change(RestartUdpTimerIntervalInMs, -1);
        }

        private void RestartUdpListener()
        {

            try
            {
                // Only a running server is restarted, so a stopped server stays stopped.
                // _hasConnection is false between Stop and Start and stays false if Start throws.
                if (_udpServer.IsRunning)
                {
                    _udpServer.Stop();
                    _hasConnection = false;
                    _udpServer.Start();
                    if (_enableBroadcast) EnableBroadcast();
                    _hasConnection = true;
                }

            }
            catch (Exception ex)
            {
                if (ConnectionStateChanged != null)
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] RestartUdpListener: " + ex.Message, false));
            }
        }


        // Server
        #region UDP Server

        private void UdpServer_PacketReceived(object sender, UDP_e_PacketReceived e)
        {
            // The event buffer may be larger than the packet, so only the first Count bytes are
            // copied; a Count of 12 gives a 12-byte array.
            var data = new byte[e.Count];

            Array.Copy(e.Buffer, 0, data, 0, e.Count);

            // Zero-length packets are dropped without raising an event.
            if (data.Length > 0)
            {
                if (DataReceived != null)
                    DataReceived(this, new DataReceivedEventArgs(data));
            }
        }
        #endregion

        #endregion


        // Display and send
        #region Display and send



        public string ShortDisplayText
        {
            get
            {
                return _ipAddress + ":" + _udpPort;
            }
        }

        public string TypeAsString
        {
            get
            {
                return "UDP";
            }
        }


        // SendData
        public void SendData(byte[] bytes)
        {
            try
            {
                // An empty array, a missing server or a stopped server is reported as "Cannot send
                // data". A null array throws here, and the catch below reports it.
                if (bytes.Length > 0 && _udpServer != null && _udpServer.IsRunning)
                {
                    // If the remote address is not valid IPv4, nothing is sent and no event is raised.
                    if (_ipAddress.IpV4IsValid())
                    {
                       var remote = new IPEndPoint(IPAddress.Parse(_ipAddress), _udpPort);

                       // Both ends use _udpPort; with port 5000 the packet goes from local:5000 to
                       // remote:5000. Without a valid local address it leaves the socket bound to
                       // any address on that port.
                       var endPoint = new IPEndPoint(_localIpAddress.IpV4IsValid() ? IPAddress.Parse(_localIpAddress) : IPAddress.Any, _udpPort);

                        _udpServer.SendPacket(endPoint, bytes, 0, bytes.Length, remote);
                    }
                }
                else
                {
                    if (ConnectionStateChanged != null)
                        ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] Cannot send data: ", false));
                }
            }
            catch (Exception ex)
            {
                if (ConnectionStateChanged != null)
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] SendData: " + ex.Message, false));
            }
        }

        #endregion
    }
}
