/*
 * Opening the form starts a UDP connection, broadcasts a hello to all devices, and builds one
 * CelloContainer and one control for each Cello that answers. Datagrams are parsed on the receive
 * path and then handed to TelegramsReceived on the UI thread through BeginInvoke, so _cellos and
 * the controls are only changed there. Console lines from any source go into a concurrent queue,
 * which the 200 ms timer empties into the list box. The same tick refreshes every Cello row and
 * syncs the WLAN configuration rows with CelloConfigurator.Cellos. Closing stops the timer, then
 * the stress tests, then the connection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using InterfacesAndClasses2.Connection;
using InterfacesAndClasses2.Connection.UDP;
using KissNetData;
using KissNetData.Answer;
using KissNetData.Command;
using KissNetData.Event;
using static CelloSimulator.CelloManager;

namespace CelloSimulator
{
    /// <summary>
    /// Main window: finds the Cellos on the network over UDP (KISSnet) and shows one CelloControl
    /// per Cello, plus one CelloConfigControl per Cello access point the WLAN configurator finds.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// The program's own KISSnet address, the sender CelloControl also uses for firmware.
        /// </summary>
        private const string CelloDeviceId = "000000000000";

        /// <summary>
        /// KISSnet address of all devices.
        /// </summary>
        private const string AllDevicesId = "FFFFFFFFFFFF";

        /// <summary>
        /// Static, so it is reachable as MainForm.CelloConfigurator without a form reference. Each
        /// MainForm constructor replaces it.
        /// </summary>
        public static CelloConfigurator CelloConfigurator { get; private set; }

        public CelloManager celloManager = new CelloManager();

        public DateTime TestStartDateTime { get; set; }

        public bool IsCelloConfigAutoUpdate => checkBoxAutoUpdate.Checked;

        private readonly UdpConnection _udpConnection;
        /// <summary>
        /// Only read and changed by AddCello, which runs on the UI thread, so a plain List is
        /// enough here.
        /// </summary>
        private readonly List<CelloContainer> _cellos = new List<CelloContainer>();
        /// <summary>
        /// Filled by AddLineToConsoleThreadSafe, whose callers include event handlers that may run
        /// off the UI thread. Only timerUpdateUI_Tick takes lines out.
        /// </summary>
        private readonly ConcurrentQueue<ConsoleLogEntry> _consoleLines = new ConcurrentQueue<ConsoleLogEntry>();

        /// <summary>
        /// The row without a Cello: its stress test button acts on all Cellos.
        /// </summary>
        private readonly CelloControl _allCellosControl;

        /// <summary>
        /// Raised with Interlocked.Increment before each send, so the first telegram gets number 1.
        /// Past int.MaxValue it wraps to int.MinValue.
        /// </summary>
        private int _telegramNumber;

        public MainForm()
        {
            InitializeComponent();
            Text += " " + ConfigurationManager.AppSettings["CelloSimulatorVersion"];
            // Added before any Cello answers, so in the top-down panel it stays the first row.
            _allCellosControl = new CelloControl(this);
            flowLayoutPanelCellos.Controls.Add(_allCellosControl);

            CelloConfigurator = new CelloConfigurator();
            CelloConfigurator.ErrorMessage += (sender, e) => AddLineToConsoleThreadSafe("[" + sender + "] " + e, ConsoleLogEntry.EnumLogType.Error);
            CelloConfigurator.EventMessage += (sender, s) => AddLineToConsoleThreadSafe("[" + sender + "] " + s, ConsoleLogEntry.EnumLogType.Info);

            // An empty address setting is taken from the active network adapter.
            var localIp = Setting("UdpLocalIp") ?? NicHelper.GetActiveNic(NicHelper.GetNetworkInterfaces()).IpV4.ToString();
            var broadcastIp = Setting("UdpBroadcastIp") ??
                              NicHelper.GetBroadCastAddressOfActiveNic(NicHelper.GetActiveNic(NicHelper.GetNetworkInterfaces())).ToString();
            // int.Parse throws if UdpPort is missing or not a number, and the form is then not
            // created.
            _udpConnection = new UdpConnection(broadcastIp, int.Parse(ConfigurationManager.AppSettings["UdpPort"]), localIp, true);
            _udpConnection.DataReceived += UdpConnectionOnDataReceived;
            // Messages starting with "[ERR]" are logged as errors; all others are logged as info.
            _udpConnection.ConnectionStateChanged += (sender, e) => AddLineToConsoleThreadSafe(e.Message,
                e.Message.StartsWith("[ERR]") ? ConsoleLogEntry.EnumLogType.Error : ConsoleLogEntry.EnumLogType.Info);
        }

        /// <summary>
        /// Returns null for a missing, empty or whitespace-only setting, so callers can chain a
        /// default with ??.
        /// </summary>
        private static string Setting(string key)
        {
            var value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrWhiteSpace(value) ? null : value;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The connection must be open before SearchCellos sends its broadcast hello. The timer
            // starts last, once there is something to show.
            _udpConnection.OpenConnection();
            SearchCellos();
            timerUpdateUI.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer is stopped first, so no tick touches the controls during shutdown. Stress
            // tests stop before the UDP connection closes.
            timerUpdateUI.Stop();
            celloManager.StopStressTestAllCellos();
            _udpConnection.CloseConnection();
            base.OnFormClosed(e);
        }

        public string GetCelloDeviceId()
        {
            return CelloDeviceId;
        }

        /// <summary>
        /// Asks all Cellos to answer with their hello event.
        /// </summary>
        private void SearchCellos()
        {
            SendToUdp(new KissNetCommandHello(GetCelloDeviceId(), AllDevicesId), null);
        }

        /// <summary>
        /// Numbers the telegram, writes and sends it. A send to a Cello is recorded for matching its
        /// answer.
        /// </summary>
        public void SendToUdp(KissNetTelegram telegram, CelloContainer cello)
        {
            // Interlocked keeps numbers unique even when sends come from more than one thread.
            telegram.TelegramNumber = Interlocked.Increment(ref _telegramNumber);
            // Data is only read after PrepareDataBody, so the recorded content and the bytes sent
            // are the same text.
            telegram.PrepareDataBody();
            // A null cello, as for the broadcast hello, means nothing is recorded and SendCount is
            // left unchanged.
            if (cello != null)
            {
                cello.SendReceiveList.Add(new CelloSendRecieveInfo
                {
                    SendTime = DateTime.Now,
                    PackageNumber = telegram.TelegramNumber,
                    Content = telegram.Data
                });
                cello.SendCount++;
            }
            _udpConnection.SendData(Encoding.UTF8.GetBytes(telegram.Data));
        }

        /// <summary>
        /// The telegrams are handled on the UI thread in their order, where the controls start what
        /// an answer continues (a Cello's control exists when its debug info arrives, a firmware
        /// update has its timer when the first OK arrives).
        /// </summary>
        private void UdpConnectionOnDataReceived(object sender, DataReceivedEventArgs e)
        {
            // One datagram can carry several telegrams. The receive thread does not wait for them
            // to be handled, because BeginInvoke returns at once.
            var telegrams = new KissNetTelegrams(Encoding.UTF8.GetString(e.Data));
            BeginInvoke((Action)(() => TelegramsReceived(telegrams)));
        }

        private void TelegramsReceived(KissNetTelegrams telegrams)
        {
            // Parse errors are logged first. Telegram types not matched below are ignored.
            foreach (var exception in telegrams.Exceptions)
                AddLineToConsoleThreadSafe(exception.Message, ConsoleLogEntry.EnumLogType.Error);
            foreach (var telegram in telegrams.List)
            {
                switch (telegram)
                {
                    case KissNetEventHello hello:
                        AddCello(hello);
                        break;
                    case KissNetEventSystemInfo info:
                        // The debug data is tied to its Cello by the sender address, which becomes
                        // Mac.
                        celloManager.DebugDataForCello(new CelloDebugInfo(info.InfoValue) { Mac = info.AddressFrom });
                        break;
                    case KissNetAnswerOk answerOk:
                        // An OK from a MAC that has no control yet is dropped by the
                        // null-conditional call.
                        celloManager.GetCelloControlByMac(answerOk.AddressFrom)?.DataReceived(answerOk);
                        break;
                }
            }
        }

        private void AddCello(KissNetEventHello hello)
        {
            // A repeated hello from a known MAC, for example after Search is clicked again, only
            // refreshes Ip and Desc. Counters stay as they are and no second control is made.
            var known = _cellos.Find(c => c.Mac == hello.AddressFrom);
            if (known != null)
            {
                known.Ip = hello.Ip;
                known.Desc = hello.Desc;
                return;
            }
            _cellos.Add(new CelloContainer
            {
                Mac = hello.AddressFrom,
                Ip = hello.Ip,
                Desc = hello.Desc,
                MinLatency = double.MinValue,
                MaxLatency = double.MinValue,
                AvgLatency = double.MinValue,
                Requests = new ConcurrentBag<string>(),
                SendReceiveList = new ConcurrentBag<CelloSendRecieveInfo>()
            });
            // UpdateCellosFromMain may return controls that are already shown. The Contains check
            // adds each control to the panel only once.
            foreach (var control in celloManager.UpdateCellosFromMain(_cellos, this))
            {
                if (!flowLayoutPanelCellos.Controls.Contains(control))
                    flowLayoutPanelCellos.Controls.Add(control);
            }
        }

        public void AddLineToConsoleThreadSafe(string text, ConsoleLogEntry.EnumLogType logType)
        {
            _consoleLines.Enqueue(new ConsoleLogEntry(text, logType));
        }

        private void timerUpdateUI_Tick(object sender, EventArgs e)
        {
            // All lines queued since the last tick are moved over at once, oldest first.
            while (_consoleLines.TryDequeue(out var line))
                listBoxConsole.Items.Add(line);
            _allCellosControl.UpdateUI();
            foreach (CelloControl control in celloManager.MacToCelloControls.Values)
                control.UpdateUI();
            UpdateCelloConfigControls();
        }

        /// <summary>
        /// One row per Cello access point found, in shaded alternation.
        /// </summary>
        private void UpdateCelloConfigControls()
        {
            // The rows are copied into a list first, so removing rows below does not change the
            // collection being read.
            var rows = flowLayoutPanelCelloConfig.Controls.OfType<CelloConfigControl>().ToList();
            // A row whose device is no longer in CelloConfigurator.Cellos is removed and disposed.
            // A device without a row gets a new one, with both events wired.
            foreach (var row in rows.Where(r => !CelloConfigurator.Cellos.Values.Contains(r.CelloConfig)))
            {
                flowLayoutPanelCelloConfig.Controls.Remove(row);
                row.Dispose();
            }
            foreach (var device in CelloConfigurator.Cellos.Values.Where(d => rows.All(r => r.CelloConfig != d)))
            {
                var row = new CelloConfigControl(device, this);
                row.BrowserNavigateStartPage += CelloConfigControlOnBrowserNavigateStartPage;
                row.DisconnectWlanEvent += CelloConfigControlOnDisconnectWlanEvent;
                flowLayoutPanelCelloConfig.Controls.Add(row);
            }
            // Shading starts with true on the first row and then alternates: with rows A, B, C
            // they get true, false, true. OfType skips checkBoxAutoUpdate, which shares the panel.
            var isEven = true;
            foreach (var row in flowLayoutPanelCelloConfig.Controls.OfType<CelloConfigControl>())
            {
                row.UpdateUI(isEven);
                isEven = !isEven;
            }
        }

        private void CelloConfigControlOnBrowserNavigateStartPage(object sender, EventArgs e)
        {
            // The navigation is posted with BeginInvoke, so the handler returns at once and the
            // browser is used on the UI thread.
            BeginInvoke((Action)(() => webBrowser.Navigate(CelloConfigurator.URL_CELLO)));
        }

        private void CelloConfigControlOnDisconnectWlanEvent(object sender, EventArgs e)
        {
            // The sender has to be a CelloConfigControl. The WLAN is disconnected by the name of
            // the adapter that sees that row's Cello.
            CelloConfigurator.DisconnectWlan(((CelloConfigControl)sender).CelloConfig.WlanIface.InterfaceName);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            SearchCellos();
        }

        private void numericUpDownInterval_ValueChanged(object sender, EventArgs e)
        {
            // The control limits the value to 1 to 10000, so the cast from decimal cannot
            // overflow.
            celloManager.Interval = (int)numericUpDownInterval.Value;
        }

        private void numericUpDownPayload_ValueChanged(object sender, EventArgs e)
        {
            // The control limits the payload size to 1 to 5.
            celloManager.SetPayloadSize((int)numericUpDownPayload.Value);
        }

        private void checkBoxDisableAnimation_CheckedChanged(object sender, EventArgs e)
        {
            celloManager.SetAnimationStatus(checkBoxDisableAnimation.Checked);
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            celloManager.ResetAllTestValues();
        }

        private void buttonDebugInfo_Click(object sender, EventArgs e)
        {
            // Each control's debug text becomes one console line. These appear with the next timer
            // tick.
            foreach (CelloControl control in celloManager.MacToCelloControls.Values)
                AddLineToConsoleThreadSafe(control.GenerateDebugString(), ConsoleLogEntry.EnumLogType.Info);
        }

        /// <summary>
        /// A label that paints without flicker, as the Cello rows refresh several times a second.
        /// </summary>
        public class LabelX : Label
        {
            public LabelX()
            {
                DoubleBuffered = true;
            }
        }

        /// <summary>
        /// One line of the console log.
        /// </summary>
        public class ConsoleLogEntry
        {
            public enum EnumLogType
            {
                Info,
                Error
            }

            public ConsoleLogEntry(string text, EnumLogType logType)
            {
                Time = DateTime.Now;
                Text = text;
                LogType = logType;
            }

            public DateTime Time { get; }
            public string Text { get; }
            public EnumLogType LogType { get; }

            public override string ToString()
            {
                // An error logged at 14:03:07.25 shows as "14:03:07.250 Error " followed by the
                // text.
                return Time.ToString("HH:mm:ss.fff") + " " + LogType + " " + Text;
            }
        }
    }
}
