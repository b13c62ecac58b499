/*
 * Puts the library's SerialPortConnection and the program's CelloSimulator copy through the same
 * tests over a linked pty pair. When PtyPair cannot make that pair, each test logs the reason and
 * returns, and the run counts as passed. The tests check how the port name is formed, bytes sent
 * in both directions, and that CloseConnection cancels a pending reopen. Incoming data is
 * delivered by calling RaiseDataReceived after the peer has written.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Ports;
using System.Threading;
using InterfacesAndClasses2.Connection;
using InterfacesAndClasses2.Connection.Serial;
using Xunit;
using Xunit.Abstractions;

namespace InterfacesAndClasses2.Tests
{
    public class SerialPortConnectionTests
    {
        /// <summary>
        /// This is used only to log why a test was skipped.
        /// </summary>
        private readonly ITestOutputHelper _output;

        public SerialPortConnectionTests(ITestOutputHelper output)
        {
            _output = output;
        }

        [Fact]
        public void PortName_GetsComPrefixOnlyWhenMissing_InAnyCase()
        {
            // A bare "3" gets the prefix, while "com3" is kept unchanged, so the prefix check
            // ignores case.
            Assert.Equal("COM3", new SerialPortConnection("3").SerialPort.PortName);
            Assert.Equal("com3", new SerialPortConnection("com3").SerialPort.PortName);
        }

        /// <summary>
        /// The library's connection or the program's own copy (CelloSimulator.Serial).
        /// </summary>
        private static dynamic Connection(bool programsConnection, string portName) => programsConnection
            ? (object)new CelloSimulator.Serial.SerialPortConnection(portName)
            : new SerialPortConnection(portName, 115200);

        /// <summary>
        /// Each theory runs once per class. The connection is dynamic, so its members are resolved
        /// at run time.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OpensPort_SendsAndReceivesBytes(bool programsConnection)
        {
            using (var pair = PtyPair.Create(out var reason))
            {
                if (pair == null)
                {
                    _output.WriteLine("Skipped: " + reason);
                    return;
                }
                var connection = Connection(programsConnection, pair.PortName);
                var received = new BlockingCollection<byte[]>();
                // The explicit delegate type is needed because a lambda cannot be added to an
                // event of a dynamic object without one.
                connection.DataReceived += new EventHandler<DataReceivedEventArgs>((s, e) => received.Add(e.Data));
                using (var peer = new SerialPort(pair.PeerName, 115200) { ReadTimeout = 3000 })
                {
                    peer.Open();
                    connection.OpenConnection();
                    Assert.True(connection.HasConnection());

                    connection.SendData(new byte[] { 1, 2, 3 });
                    var buffer = new byte[3];
                    // Read can return fewer bytes than asked for, so the offset grows until all 3
                    // bytes have arrived. ReadTimeout makes the loop throw if they never come.
                    for (var read = 0; read < 3; read += peer.Read(buffer, read, 3 - read))
                    {
                    }
                    Assert.Equal(new byte[] { 1, 2, 3 }, buffer);

                    peer.Write(new byte[] { 4, 5 }, 0, 2);
                    // The cast turns the dynamic property into the SerialPort the helper expects.
                    // The helper waits until both bytes are buffered before raising the event.
                    PtyPair.RaiseDataReceived((SerialPort)connection.SerialPort, 2);
                    Assert.True(received.TryTake(out var data, 3000));
                    Assert.Equal(new byte[] { 4, 5 }, data);
                    connection.CloseConnection();
                    Assert.False(connection.HasConnection());
                }
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CloseConnection_StopsThePendingRetry(bool programsConnection)
        {
            using (var pair = PtyPair.Create(out var reason))
            {
                if (pair == null)
                {
                    _output.WriteLine("Skipped: " + reason);
                    return;
                }
                var connection = Connection(programsConnection, pair.PortName);
                File.Move(pair.PortName, pair.PortName + "X"); // the open fails and a retry waits 10 s
                connection.OpenConnection();
                // This second call happens while the retry is pending.
                connection.OpenConnection(); // while that retry waits: one retry is left
                connection.CloseConnection();
                // Restoring the name lets any retry that still runs succeed, and the 11 s sleep
                // outlasts the 10 s delay, so a false HasConnection shows the retry was cancelled.
                File.Move(pair.PortName + "X", pair.PortName);
                Thread.Sleep(11000);
                try
                {
                    Assert.False(connection.HasConnection());
                }
                finally
                {
                    // Closing again releases the port if a retry did open it after all.
                    connection.CloseConnection();
                }
            }
        }
    }
}
