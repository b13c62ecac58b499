/*
 * Drives the UDP and TCP connection classes over real loopback sockets and asserts both the bytes
 * that cross in each direction and the text raised through ConnectionStateChanged. FreeUdpPort
 * finds a port number, and Messages attaches a collector before OpenConnection so that the first
 * state message is not missed. Data arriving on the connection's threads reaches the test through
 * BlockingCollection takes with timeouts, so a missing event fails the test instead of hanging it.
 * The TCP test depends on the connection reconnecting by itself after the peer drops, and it
 * accepts that second link from the same listener.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using InterfacesAndClasses2.Connection;
using InterfacesAndClasses2.Connection.TCP;
using InterfacesAndClasses2.Connection.UDP;
using Xunit;

namespace InterfacesAndClasses2.Tests
{
    public class ConnectionTests
    {
        /// <summary>
        /// Binding to port 0 makes the system assign an unused port. The probe is disposed before
        /// the number is used, so the port is only known to be free at the moment it was probed.
        /// </summary>
        private static int FreeUdpPort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
        }

        private static List<string> Messages(IConnection connection)
        {
            var messages = new List<string>();
            // The handler can run on the connection's worker threads, so each add is locked on the
            // list itself.
            connection.ConnectionStateChanged += (s, e) => { lock (messages) messages.Add(e.Message); };
            return messages;
        }

        [Fact]
        public void Udp_DeviceOnSamePort_ReceivesAndBroadcastsOverLoopback()
        {
            var port = FreeUdpPort();
            var broadcast = new IPEndPoint(IPAddress.Parse("127.255.255.255"), port);
            // With a null local ip and true as the last argument, the failure test gets an
            // EnableBroadcast error, which ties that flag to broadcast sending.
            var connection = new UdpConnection("127.255.255.255", port, "127.0.0.1", true);
            var received = new BlockingCollection<byte[]>();
            connection.DataReceived += (s, e) => received.Add(e.Data);
            var messages = Messages(connection);

            // The device stand-in shares the port, as UdpConnection sends from and to one port.
            using (var device = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // ReuseAddress must be set before Bind so that the device and the connection can
                // both hold the same port.
                device.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                device.EnableBroadcast = true;
                device.ReceiveTimeout = 3000;
                device.Bind(new IPEndPoint(IPAddress.Any, port));
                connection.OpenConnection();
                Assert.True(connection.HasConnection());
                // Single also asserts that OpenConnection raised exactly one state message.
                Assert.Equal("Start UDP listening to port " + port, messages.Single());

                device.SendTo(new byte[] { 1, 2 }, broadcast);
                Assert.True(received.TryTake(out var data, 3000));
                Assert.Equal(new byte[] { 1, 2 }, data);

                connection.SendData(new byte[] { 3, 4, 5 });
                var buffer = new byte[16];
                int count;
                // The device also gets a copy of its own 2-byte broadcast, so 2-byte datagrams are
                // skipped until the 3-byte send arrives. If nothing comes within ReceiveTimeout,
                // Receive throws after 3000 ms.
                do
                {
                    count = device.Receive(buffer); // its own broadcast comes first
                } while (count == 2);
                Assert.Equal(new byte[] { 3, 4, 5 }, buffer.Take(count));

                connection.CloseConnection();
                Assert.False(connection.HasConnection());
                // Last is used because the stop message follows the start message in the same
                // list.
                Assert.Equal("Stop UDP listening to port " + port, messages.Last());
            }
        }

        [Fact]
        public void Udp_Failures_AreReportedThroughStateEvents()
        {
            var port = FreeUdpPort();
            var noLocalIp = new UdpConnection("127.255.255.255", port, null, true);
            var messages = Messages(noLocalIp);
            noLocalIp.OpenConnection();
            // The expected text, including its doubled and trailing spaces, must match exactly.
            // The next assert shows that the open still counts as connected after this error.
            Assert.Equal("[ERR] EnableBroadcast:  local ip is not valid ", messages[0]);
            Assert.True(noLocalIp.HasConnection());
            noLocalIp.CloseConnection();

            // Without SO_BROADCAST the system refuses a send to a broadcast address.
            var noBroadcast = new UdpConnection("127.255.255.255", port, "127.0.0.1");
            messages = Messages(noBroadcast);
            noBroadcast.OpenConnection();
            noBroadcast.SendData(new byte[] { 1 });
            // Only the prefix is checked, because the rest is the text of the socket exception.
            Assert.StartsWith("[ERR] SendData: ", messages.Last());
            noBroadcast.CloseConnection();
            noBroadcast.SendData(new byte[] { 1 });
            // After close, SendData reports an error message with nothing after the colon and does
            // not throw.
            Assert.Equal("[ERR] Cannot send data: ", messages.Last());
        }

        [Fact]
        public void Udp_WithoutLocalAddress_SendsFromThePortOnAnyAddress()
        {
            var port = FreeUdpPort();
            // With no local address given, the test expects the send to leave from this port on
            // any address.
            var connection = new UdpConnection("127.0.0.1", port);
            using (var device = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                // Bound to the address itself, the device gets the unicast before the listener.
                device.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                device.ReceiveTimeout = 3000;
                device.Bind(new IPEndPoint(IPAddress.Loopback, port));
                connection.OpenConnection();
                try
                {
                    connection.SendData(new byte[] { 8, 9 });
                    // Receive returns the datagram's length, so 2 means the whole payload arrived.
                    Assert.Equal(2, device.Receive(new byte[16]));
                }
                finally
                {
                    // Closing in finally releases the port and the listening thread even when an
                    // assert fails.
                    connection.CloseConnection();
                }
            }
        }

        [Fact]
        public void Tcp_ExchangesBytes_AndReconnectsAfterPeerDrops()
        {
            // Port 0 lets the listener pick a free port, which is read from LocalEndpoint after
            // Start.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var connection = new TcpConnection("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            var received = new BlockingCollection<byte[]>();
            var ready = new BlockingCollection<bool>();
            connection.DataReceived += (s, e) => received.Add(e.Data);
            // One true is added for each link that becomes ready, and one is taken per accepted
            // peer, so the second take waits for the reconnect.
            connection.ConnectionStateChanged += (s, e) => { if (e.Message == "TCP connection ready...") ready.Add(true); };
            try
            {
                connection.OpenConnection();
                // Accept allows 8 s, which leaves time for the reconnect to be attempted more than
                // once.
                using (var peer = Accept(listener))
                {
                    Assert.True(ready.TryTake(out _, 5000));
                    connection.SendData(new byte[] { 1, 2, 3 });
                    Assert.Equal(new byte[] { 1, 2, 3 }, ReadPayload(peer, 3));
                    peer.GetStream().Write(new byte[] { 4, 5, 6 }, 0, 3);
                    Assert.True(received.TryTake(out var data, 3000));
                    Assert.Equal(new byte[] { 4, 5, 6 }, data);

                    // Once the peer ends its stream, the connection closes its end too.
                    peer.Client.Shutdown(SocketShutdown.Send);
                    // ReadByte returns -1 once the connection has closed its side after seeing the
                    // peer's end of stream.
                    Assert.Equal(-1, peer.GetStream().ReadByte());
                }

                // The observer checks once a second and opens a new link.
                using (var peer = Accept(listener))
                {
                    Assert.True(ready.TryTake(out _, 5000));
                    connection.SendData(new byte[] { 7 });
                    Assert.Equal(new byte[] { 7 }, ReadPayload(peer, 1));
                }
            }
            finally
            {
                connection.CloseConnection();
                listener.Stop();
            }
        }

        [Fact]
        public void Tcp_OpenConnection_ReturnsWhenTheConnectCannotStart()
        {
            // Port -1 is out of range, so the connect cannot start. Running OpenConnection inside
            // Task.Run with Wait(3000) turns a hang into a failed assert instead of a blocked run.
            var connection = new TcpConnection("127.0.0.1", -1);
            Assert.True(Task.Run(() => connection.OpenConnection()).Wait(3000));
        }

        private static TcpClient Accept(TcpListener listener)
        {
            var accept = listener.AcceptTcpClientAsync();
            // Result is read only after Wait has returned true, so it does not block.
            Assert.True(accept.Wait(8000), "no connection");
            return accept.Result;
        }

        /// <summary>
        /// Reads count bytes: the payload alone, as the connection's checks send no data.
        /// </summary>
        private static byte[] ReadPayload(TcpClient peer, int count)
        {
            // A read with no data then throws after 3 s instead of blocking forever.
            peer.ReceiveTimeout = 3000;
            var payload = new List<byte>();
            while (payload.Count < count)
            {
                var value = peer.GetStream().ReadByte();
                // -1 means the peer's stream ended before count bytes arrived.
                Assert.NotEqual(-1, value);
                payload.Add((byte)value);
            }
            return payload.ToArray();
        }
    }
}
