using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace InterfacesAndClasses2.Tests
{
    /// <summary>
    /// A serial cable stand-in: socat links two ptys as "COMnnnnn" files in the current folder,
    /// where Mono's SerialPort opens a port name. Needs socat and the pty_modem_lines.so preload
    /// (see the csproj); Create returns null and a reason when either is missing.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        private static int _counter;
        private readonly Process _socat;

        private PtyPair(Process socat, string portName, string peerName)
        {
            _socat = socat;
            PortName = portName;
            PeerName = peerName;
        }

        public string PortName { get; }

        public string PeerName { get; }

        public static PtyPair Create(out string reason)
        {
            reason = null;
            if (!File.Exists("/usr/bin/socat"))
            {
                reason = "socat is not installed";
                return null;
            }
            if (!File.ReadAllText("/proc/self/maps").Contains("pty_modem_lines.so"))
            {
                reason = "pty_modem_lines.so is not preloaded (gcc missing?)";
                return null;
            }
            var number = Process.GetCurrentProcess().Id % 10000 * 10 + Interlocked.Increment(ref _counter) % 10;
            string portName = "COM" + number, peerName = portName + "P";
            var socat = Process.Start(new ProcessStartInfo("/usr/bin/socat",
                "pty,raw,echo=0,link=" + Path.GetFullPath(portName) + " pty,raw,echo=0,link=" + Path.GetFullPath(peerName)) { UseShellExecute = false });
            var pair = new PtyPair(socat, portName, peerName);
            for (var i = 0; i < 100 && !(File.Exists(portName) && File.Exists(peerName)); i++)
            {
                Thread.Sleep(50);
            }
            return pair;
        }

        /// <summary>
        /// Mono never raises SerialPort.DataReceived, so the test plays the Windows event thread:
        /// once count bytes are waiting it calls the port's own OnDataReceived.
        /// </summary>
        public static void RaiseDataReceived(SerialPort port, int count)
        {
            for (var i = 0; i < 100 && port.BytesToRead < count; i++)
            {
                Thread.Sleep(50);
            }
            var args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null);
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialDataReceivedEventArgs) }, null)
                .Invoke(port, new[] { args });
        }

        public void Dispose()
        {
            _socat.Kill();
            _socat.WaitForExit();
            File.Delete(PortName);
            File.Delete(PeerName);
        }
    }
}
