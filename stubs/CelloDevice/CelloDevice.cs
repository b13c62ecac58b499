// Stand-in for Cello wall switches on the network: one program plays one or more Cellos that
// answer KISSnet telegrams over UDP (hello, echo, identify, firmware update), parsed and built
// with the project's KissNetData classes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using InterfacesAndClasses2.Connection;
using InterfacesAndClasses2.Connection.UDP;
using KissNetData;
using KissNetData.Answer;
using KissNetData.Command;
using KissNetData.Data;
using KissNetData.Event;

namespace CelloDevice
{
    /// <summary>
    /// One simulated Cello: answers the telegrams addressed to it and keeps what it received.
    /// </summary>
    public class Cello
    {
        private const int HeapSize = 60000;

        private readonly string _firmwareFolder;
        private KissNetDataStart _firmwareStart;
        private MemoryStream _firmware;

        public Cello(string mac, string desc, string ip, string firmwareFolder)
        {
            Mac = mac;
            Desc = desc;
            Ip = ip;
            _firmwareFolder = Path.Combine(firmwareFolder, mac);
        }

        public string Mac { get; }
        public string Desc { get; }
        public string Ip { get; }
        public string Hardware { get; set; } = "CelloV2";
        public string Rssi { get; set; } = "-55";
        public DateTime StartupTime { get; } = DateTime.Now;
        public ConcurrentQueue<KissNetTelegram> Received { get; } = new ConcurrentQueue<KissNetTelegram>();
        public int IdentifyCount { get; private set; }

        /// <summary>The last firmware file received whole, and whether its MD5 matched.</summary>
        public string FirmwareFile { get; private set; }
        public bool FirmwareMd5Ok { get; private set; }

        /// <summary>A firmware being received takes its size from the heap.</summary>
        public int FreeHeap => HeapSize - (int)(_firmware?.Length ?? 0);

        public string DebugInfo => "Hardware=" + Hardware + ";Firmware=" + Path.GetFileName(FirmwareFile) + ";StartupTime=" + StartupTime.ToString("s") +
                                   ";RSSI=" + Rssi + ";FreeHeap=" + FreeHeap;

        /// <summary>
        /// The telegrams this Cello sends in reply to one it received.
        /// </summary>
        public List<KissNetTelegram> Receive(KissNetTelegram telegram)
        {
            Received.Enqueue(telegram);
            var to = telegram.AddressFrom;
            switch (telegram)
            {
                case KissNetCommandHello _:
                    return new List<KissNetTelegram> { new KissNetEventHello(Mac, to, Ip, Desc), new KissNetEventSystemInfo(Mac, to, "DEBUG", DebugInfo) };
                case KissNetCommandEcho _:
                    return Ok(telegram, FreeHeap);
                case KissNetCommandSystemConfig config when config.Config == "Identify":
                    IdentifyCount++;
                    return Ok(telegram);
                case KissNetDataStart start:
                    _firmwareStart = start;
                    _firmware = new MemoryStream();
                    return Ok(telegram);
                case KissNetDataPacket packet when _firmware != null && packet.Filename == _firmwareStart.Filename:
                    _firmware.Position = packet.Offset;
                    _firmware.Write(packet.DataBytes, 0, packet.DataBytes.Length);
                    return Ok(telegram);
                case KissNetDataEnd end when _firmware != null && end.Filename == _firmwareStart.Filename:
                    Directory.CreateDirectory(_firmwareFolder);
                    var file = Path.Combine(_firmwareFolder, Path.GetFileName(end.Filename));
                    File.WriteAllBytes(file, _firmware.ToArray());
                    _firmware = null;
                    FirmwareMd5Ok = KissNetFactory.ComputeMd5Hash(file) == _firmwareStart.MD5.ToLowerInvariant();
                    // set last: who waits for the file finds it written and checked
                    FirmwareFile = file;
                    if (FirmwareMd5Ok)
                        return Ok(telegram);
                    return new List<KissNetTelegram> { new KissNetAnswerError(Mac, to, telegram.TelegramNumber, Enums.ErrorCodes.InvalidParameter, "MD5") };
                default:
                    return new List<KissNetTelegram>();
            }
        }

        /// <summary>Code 0 tells the sender nothing about the heap.</summary>
        private List<KissNetTelegram> Ok(KissNetTelegram telegram, int code = 0)
        {
            return new List<KissNetTelegram> { new KissNetAnswerOk(Mac, telegram.AddressFrom, telegram.TelegramNumber) { Code = code } };
        }
    }

    /// <summary>
    /// The Cellos on one UDP port. On one machine they meet the program through the loopback
    /// broadcast address.
    /// </summary>
    public class CelloDevices
    {
        /// <summary>KISSnet address of all devices.</summary>
        public const string AllDevicesId = "FFFFFFFFFFFF";

        private readonly UdpConnection _udpConnection;
        private int _telegramNumber;

        public CelloDevices(string broadcastIp, int port, string localIp, IEnumerable<Cello> cellos)
        {
            Cellos = cellos.ToList();
            _udpConnection = new UdpConnection(broadcastIp, port, localIp, true);
            _udpConnection.DataReceived += UdpConnectionOnDataReceived;
            _udpConnection.ConnectionStateChanged += (sender, e) => Console.WriteLine(e.Message);
        }

        public List<Cello> Cellos { get; }

        public void Start() => _udpConnection.OpenConnection();

        public void Stop() => _udpConnection.CloseConnection();

        public void Send(KissNetTelegram telegram)
        {
            telegram.TelegramNumber = Interlocked.Increment(ref _telegramNumber);
            telegram.PrepareDataBody();
            _udpConnection.SendData(Encoding.UTF8.GetBytes(telegram.Data));
        }

        private void UdpConnectionOnDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Events and answers (the Cellos' own ones among them) are not answered.
            foreach (var telegram in new KissNetTelegrams(Encoding.UTF8.GetString(e.Data)).List)
            {
                if (telegram.Type != Enums.TelegramType.Command && telegram.Type != Enums.TelegramType.Data)
                    continue;
                foreach (var cello in Cellos.Where(c => telegram.AddressTo == c.Mac || telegram.AddressTo == AllDevicesId))
                foreach (var reply in cello.Receive(telegram))
                    Send(reply);
            }
        }

        /// <summary>
        /// CelloDevice.exe MAC DESCRIPTION IP [MAC DESCRIPTION IP ...]: plays these Cellos on UDP port
        /// 47000 via 127.255.255.255 until stopped; received firmware goes to %TEMP%/CelloDevice/MAC.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length == 0 || args.Length % 3 != 0)
            {
                Console.WriteLine("usage: CelloDevice.exe MAC DESCRIPTION IP [MAC DESCRIPTION IP ...]");
                return;
            }
            var folder = Path.Combine(Path.GetTempPath(), "CelloDevice");
            var devices = new CelloDevices("127.255.255.255", 47000, "127.0.0.1",
                Enumerable.Range(0, args.Length / 3).Select(i => new Cello(args[3 * i], args[3 * i + 1], args[3 * i + 2], folder)));
            devices.Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
