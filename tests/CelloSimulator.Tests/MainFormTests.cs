/*
 * Runs the program's main window on its own STA thread and drives it through Invoke. The window
 * talks to two Cello devices that CelloDevices answers for over UDP, using the broadcast address,
 * port and local IP from App.config. The constructor starts the devices, opens the window and
 * waits until both devices are listed as rows. Dispose stops any web server, drops the WLAN
 * connection and closes the window, and it stops the devices last so the UDP port is freed even
 * when closing fails. The window reacts to UDP and HTTP traffic asynchronously, so every check
 * polls with WaitFor and reads controls through Ui on the window's thread.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CelloDevice;
using CelloWeb;
using KissNetData.Answer;
using KissNetData.Command;
using KissNetData.Data;
using Xunit;

namespace CelloSimulator.Tests
{
    /// <summary>
    /// The main window, on its own UI thread, against two stand-in Cellos on the UDP port and
    /// addresses App.config names.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Both devices keep their files in one temp folder; their MACs, descriptions and loopback
        /// addresses are the values the listing and debug-info tests expect.
        /// </summary>
        private readonly Cello _cello1 = new Cello("AABBCCDDEE01", "Cello Wohnen", "127.0.0.2", Folder);
        private readonly Cello _cello2 = new Cello("AABBCCDDEE02", "Cello Bad", "127.0.0.3", Folder);
        /// <summary>
        /// Answers for both Cellos on the UDP port and records what each received; Send lets a test
        /// push an unrequested telegram to the window.
        /// </summary>
        private readonly CelloDevices _devices;
        private readonly Thread _uiThread;
        /// <summary>
        /// Assigned on the UI thread, so it is only read after the constructor has waited for the
        /// Shown event.
        /// </summary>
        private MainForm _form;
        /// <summary>
        /// Null unless a WLAN-tab test started a server through ConfigRow; Dispose stops whatever
        /// is left.
        /// </summary>
        private CelloWebServer _web;

        private static string Folder => Path.Combine(Path.GetTempPath(), "MainFormTests");

        public MainFormTests()
        {
            var settings = ConfigurationManager.AppSettings;
            // The devices start before the window, so they are already listening when the window
            // sends its hello on opening.
            _devices = new CelloDevices(settings["UdpBroadcastIp"], int.Parse(settings["UdpPort"]), settings["UdpLocalIp"], new[] { _cello1, _cello2 });
            _devices.Start();
            var shown = new ManualResetEventSlim();
            _uiThread = new Thread(() =>
            {
                // The form must be created on the thread that runs its message loop, because every
                // later Invoke is marshalled to that thread.
                _form = new MainForm();
                _form.Shown += (sender, e) => shown.Set();
                Application.Run(_form);
            });
            // WinForms needs a single-threaded apartment for the window and its controls.
            _uiThread.SetApartmentState(ApartmentState.STA);
            _uiThread.Start();
            try
            {
                // Fails after 10 s if the window never shows.
                Assert.True(shown.Wait(10000));
                // both Cellos answered the hello the window sent on opening
                Assert.True(WaitFor(() => Row(_cello1.Mac) != null && Row(_cello2.Mac) != null));
            }
            catch
            {
                // xunit does not dispose a test whose constructor failed: free the port for the next
                Dispose();
                // Rethrows the original failure after cleanup so the test reports it.
                throw;
            }
        }

        /// <summary>
        /// The steps run in a set order: web server, WLAN, window, UI thread, then the UDP devices
        /// in the finally block.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Stopping the web server first frees its port for the next test's ConfigRow.
                _web?.Stop();
                MainForm.CelloConfigurator?.DisconnectWlan(new NativeWifi.WlanClient().Interfaces[0].InterfaceName);
                if (_form != null && _form.IsHandleCreated)
                    Ui(() => _form.Close());
                // Waits up to 5 s for Application.Run to return after the close.
                _uiThread.Join(5000);
            }
            finally
            {
                // Runs even if closing the window throws, so the next test's constructor can bind
                // the UDP port again.
                _devices.Stop();
            }
        }

        /// <summary>
        /// Invoke blocks until the action has run on the window's thread, so the caller sees its
        /// effects right after the call.
        /// </summary>
        private void Ui(Action action) => _form.Invoke(action);

        /// <summary>
        /// The generic form returns the delegate's result as object and casts it back to T.
        /// </summary>
        private T Ui<T>(Func<T> func) => (T)_form.Invoke(func);

        /// <summary>
        /// Polls every 50 ms and returns false once more than timeoutMs has passed, 15 s by
        /// default. The condition runs on the calling thread, so a condition that reads controls
        /// must wrap itself in Ui.
        /// </summary>
        private static bool WaitFor(Func<bool> condition, int timeoutMs = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>
        /// Returns null until the window has made a row for that MAC; the constructor relies on
        /// this to wait for both devices.
        /// </summary>
        private CelloControl Row(string mac) => _form.celloManager.GetCelloControlByMac(mac);

        /// <summary>
        /// The row for all Cellos is the only CelloControl in the panel with no Cello attached;
        /// Single fails if there is none or more than one.
        /// </summary>
        private CelloControl AllCellosRow => Ui(() => Find<FlowLayoutPanel>(_form, "flowLayoutPanelCellos").Controls.OfType<CelloControl>().Single(row => row.Cello == null));

        /// <summary>
        /// Searches the whole control tree under parent, and Single fails on a missing or duplicate
        /// name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        private string Text(Control parent, string name) => Ui(() => Find<Control>(parent, name).Text);

        // a row's buttons show from the window's first refresh of it on
        private void Click(Control parent, string name)
        {
            // The test waits until the button is visible because PerformClick does nothing on a
            // button that cannot be selected.
            Assert.True(WaitFor(() => Ui(() => Find<Button>(parent, name).Visible)));
            // The click runs on the UI thread and returns only after its handler finishes.
            Ui(() => Find<Button>(parent, name).PerformClick());
        }

        /// <summary>
        /// Matches any console line that contains the text anywhere.
        /// </summary>
        private bool ConsoleHas(string text) => Ui(() => Find<ListBox>(_form, "listBoxConsole").Items.Cast<object>().Any(line => line.ToString().Contains(text)));

        // a firmware file the program ships (the caller deletes it)
        private static string WriteFirmware()
        {
            // The zz_ file is written into the directory the program reads firmware from. The test
            // still compares against GetCurrentFirmwarePath, whichever file that resolves to.
            var firmware = Path.Combine(CelloConfigurator.GetAssemblyFirmwareDirectory(), "zz_MainFormTests.bin");
            Directory.CreateDirectory(Path.GetDirectoryName(firmware));
            var bytes = new byte[1300];
            // The fixed seed gives the same 1300 bytes on every run.
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(firmware, bytes);
            return firmware;
        }

        // the WLAN tab's row of the Cello the web server stand-in plays
        private CelloConfigControl ConfigRow()
        {
            // Mono's HttpListener frees the port of the last test's server a moment after Stop
            Assert.True(WaitFor(() =>
            {
                try
                {
                    (_web = new CelloWebServer(CelloConfigurator.URL_CELLO, "AABBCCDDEEFF")).Start();
                    return true;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    _web = null;
                    return false;
                }
            }));
            // Tab index 1 is the WLAN tab, and the row for the server's access point only appears
            // there.
            Ui(() => Find<TabControl>(_form, "tabControl").SelectedIndex = 1);
            CelloConfigControl row = null;
            // The row is matched by its Cello id, which is "Cello_" followed by the MAC given to
            // the web server.
            Assert.True(WaitFor(() => (row = Ui(() => Find<FlowLayoutPanel>(_form, "flowLayoutPanelCelloConfig").Controls.OfType<CelloConfigControl>()
                                                         .FirstOrDefault(r => r.CelloConfig.Id == "Cello_AABBCCDDEEFF"))) != null));
            return row;
        }

        private void Connect(CelloConfigControl row)
        {
            Click(row, "buttonConnect");
            // Checked right after the click, so the connection must already be made when the click
            // handler returns.
            Assert.True(row.CelloConfig.IsConnected);
        }

        private int EchoCount(Cello cello) => cello.Received.OfType<KissNetCommandEcho>().Count();

        [Fact]
        public void ProgramStartsWithTheMainWindow()
        {
            // 001's output folder beside this one: .../bin/CONFIGURATION/net48
            var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbing five levels from net48 leaves the configuration, bin, test project and
            // tests folders behind. The path then goes into 001_CelloSimulator with the same
            // configuration and framework folder names.
            var exe = Path.Combine(output.Parent.Parent.Parent.Parent.Parent.FullName, "001_CelloSimulator", "bin", output.Parent.Name, output.Name, "CelloSimulator.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false };
            // MONO_IOMAP=all makes Mono match file paths regardless of case and directory
            // separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var program = Process.Start(start))
            {
                // the window's opening hello reaches the stand-in
                Assert.True(WaitFor(() => _cello1.Received.OfType<KissNetCommandHello>().Count() == 2, 30000));
                // WaitForExit returning false after 2 s shows the program is still running rather
                // than having exited at startup.
                Assert.False(program.WaitForExit(2000));
                program.Kill();
            }
        }

        [Fact]
        public void FoundCellosAreListedWithMacIpAndDescription()
        {
            // The IP label of the second row is waited for first because rows fill in
            // asynchronously after the hello answers arrive.
            Assert.True(WaitFor(() => Text(Row(_cello2.Mac), "Label_IP") == "127.0.0.3"));
            Assert.Equal(new[] { "AABBCCDDEE01", "127.0.0.2", "Cello Wohnen", "Cello Bad" },
                new[] { Text(Row(_cello1.Mac), "Label_Mac"), Text(Row(_cello1.Mac), "Label_IP"), Text(Row(_cello1.Mac), "Label_Cello_Desc"), Text(Row(_cello2.Mac), "Label_Cello_Desc") });
        }

        [Fact]
        public void StressTestOfOneCelloCountsAnswersAndLatencyAndLogsUnknownAnswers()
        {
            // A 50 ms interval and payload setting 1 keep ten round trips to about half a second.
            Ui(() => Find<NumericUpDown>(_form, "numericUpDownInterval").Value = 50);
            Ui(() => Find<NumericUpDown>(_form, "numericUpDownPayload").Value = 1);
            var cello = Row(_cello1.Mac).Cello;
            var watch = Stopwatch.StartNew();
            // as under a debugger: a control touched off its thread throws (the start delay runs on a pool thread)
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                Click(Row(_cello1.Mac), "Button_StressTest");
                // Waits for at least ten answers before stopping the stress test.
                Assert.True(WaitFor(() => cello.ReceiveCount >= 10));
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = false;
            }
            // The button is green while a stress test runs.
            Assert.Equal(System.Drawing.Color.Green, Ui(() => Find<Button>(Row(_cello1.Mac), "Button_StressTest").BackColor));
            Click(Row(_cello1.Mac), "Button_StressTest");
            // 10 echoes 50 ms apart take about half a second
            Assert.InRange(watch.ElapsedMilliseconds, 400, 3000);
            // After the second click no more echoes may go out: the count taken after 300 ms must
            // be the same 300 ms later.
            Thread.Sleep(300);
            var sent = EchoCount(_cello1);
            Thread.Sleep(300);
            Assert.Equal(sent, EchoCount(_cello1));
            Assert.Equal(0, EchoCount(_cello2));
            Assert.All(_cello1.Received.OfType<KissNetCommandEcho>(), echo => Assert.Equal("abcd1234", echo.T));

            // Every echo sent was answered, which is why the label shows 100.00%.
            Assert.Equal(sent, (int)cello.SendCount);
            Assert.Equal(sent, (int)cello.ReceiveCount);
            // Checks min ≤ avg ≤ max, with max at most 2000 ms.
            Assert.InRange(cello.MinLatency, 0, cello.AvgLatency);
            Assert.InRange(cello.MaxLatency, cello.AvgLatency, 2000);
            // The free heap reported by the device reaches the window's model as text.
            Assert.Equal(_cello1.FreeHeap.ToString(), cello.FreeHeap);
            Assert.True(WaitFor(() => Text(Row(_cello1.Mac), "Label_Send_Receive").EndsWith("[100.00%]")));
            Assert.StartsWith("Min / Avg / Max", Text(Row(_cello1.Mac), "Label_Latency_desc"));

            // An OK for telegram number 99999, which the window never sent, must be logged and
            // counted as one error without raising the receive count.
            _devices.Send(new KissNetAnswerOk(_cello1.Mac, _form.GetCelloDeviceId(), 99999));
            Assert.True(WaitFor(() => ConsoleHas("Item was not contained in list: 99999")));
            Assert.Equal(1, Row(_cello1.Mac).ErrorCount);
            Assert.Equal(sent, (int)cello.ReceiveCount);
        }

        [Fact]
        public void StressTestOfAllCellosStopsAndResetsAll()
        {
            Ui(() => Find<NumericUpDown>(_form, "numericUpDownPayload").Value = 5);
            Ui(() => Find<CheckBox>(_form, "checkBoxDisableAnimation").Checked = true);
            // Checking the box turns animations off on the gauges of every row, here the second
            // device's.
            Assert.True(Ui(() => Find<LiveCharts.WinForms.AngularGauge>(Row(_cello2.Mac), "angularGauge1").DisableAnimations));

            Click(AllCellosRow, "Button_StressTest");
            // Three answers from each device show that both take part in the stress test for all
            // Cellos.
            Assert.True(WaitFor(() => Row(_cello1.Mac).Cello.ReceiveCount >= 3 && Row(_cello2.Mac).Cello.ReceiveCount >= 3));
            Click(AllCellosRow, "Button_StressTest");
            // The wait before counting lets echoes already in flight arrive; the count is then
            // checked again 300 ms later to show sending has stopped.
            Thread.Sleep(400);
            var sent = EchoCount(_cello1) + EchoCount(_cello2);
            Thread.Sleep(300);
            Assert.Equal(sent, EchoCount(_cello1) + EchoCount(_cello2));
            Assert.Equal(224, _form.celloManager.Payload.Length);
            Assert.All(_cello2.Received.OfType<KissNetCommandEcho>(), echo => Assert.Equal(_form.celloManager.Payload, echo.T));

            // Reset zeroes each Cello's send and receive counters and sets the test start time
            // back to DateTime.MinValue.
            Click(_form, "buttonReset");
            Assert.All(new[] { _cello1, _cello2 }, c => Assert.Equal(0, Row(c.Mac).Cello.SendCount + Row(c.Mac).Cello.ReceiveCount));
            Assert.Equal(DateTime.MinValue, _form.TestStartDateTime);
        }

        [Fact]
        public void IdentifyReachesOnlyThatCello()
        {
            Click(Row(_cello2.Mac), "button_Identify");
            Assert.True(WaitFor(() => _cello2.IdentifyCount == 1));
            // The device must receive exactly one system-config telegram carrying this data body,
            // and the other device none.
            Assert.Equal("|YSCFG|CFG=Identify|V=0", _cello2.Received.OfType<KissNetCommandSystemConfig>().Single().DataBody);
            Assert.Equal(0, _cello1.IdentifyCount);
        }

        [Fact]
        public void FirmwareUpdateArrivesWholePacketByPacket()
        {
            var firmware = WriteFirmware();
            try
            {
                var current = CelloConfigurator.GetCurrentFirmwarePath();
                Click(Row(_cello1.Mac), "buttonUpdate");
                // an OK handled before the timer's handler restarts its 30 s countdown leaves the next packet waiting that long
                Assert.True(WaitFor(() => _cello1.FirmwareFile != null, 75000));
                // The device checks the MD5 it was sent against the bytes it received, and the
                // saved file must match the current firmware byte for byte.
                Assert.True(_cello1.FirmwareMd5Ok);
                Assert.Equal(File.ReadAllBytes(current), File.ReadAllBytes(_cello1.FirmwareFile));
                // each telegram went out once, after the OK of the one before
                var data = _cello1.Received.OfType<KissNetDataTelegram>().ToList();
                Assert.IsType<KissNetDataStart>(data.First());
                Assert.IsType<KissNetDataEnd>(data.Last());
                // Without Start and End there are Count - 2 packets, and their offsets must run 0,
                // 512, 1024 and so on in order. With five telegrams, for example, the three
                // packets sit at 0, 512 and 1024, so none was repeated or skipped.
                Assert.Equal(Enumerable.Range(0, data.Count - 2).Select(i => i * 512), data.OfType<KissNetDataPacket>().Select(p => p.Offset));
                // The button caption goes back to "Update" when the transfer ends.
                Assert.True(WaitFor(() => Text(Row(_cello1.Mac), "buttonUpdate") == "Update"));
            }
            finally
            {
                File.Delete(firmware);
            }
        }

        [Fact]
        public void DebugInfoFillsLabelsAndReachesTheConsole()
        {
            // RSSI -55 and the hardware text with heap 60000 come from the devices' own status
            // answers.
            Assert.True(WaitFor(() => Text(Row(_cello1.Mac), "Label_RSSI") == "-55"));
            Assert.Equal("CelloV2 Heap [60000]", Text(Row(_cello1.Mac), "Label_Hardware"));
            Click(_form, "buttonDebugInfo");
            // The debug-info line is description;MAC;IP;RSSI;hardware; for each device.
            Assert.True(WaitFor(() => ConsoleHas("Cello Wohnen;AABBCCDDEE01;127.0.0.2;-55;CelloV2;") && ConsoleHas("Cello Bad;AABBCCDDEE02;127.0.0.3;-55;CelloV2;")));
        }

        [Fact]
        public void ConfigRowsListAccessPointsAndConnectShowsStartPage()
        {
            var row = ConfigRow();
            Assert.Equal("Cello_AABBCCDDEEFF", Text(row, "labelCelloName"));
            // Before connecting, the row shows the access point's signal quality and "Not
            // connected".
            Assert.Equal("80%", Text(row, "labelSignalQuality"));
            Assert.Equal("Not connected", Text(row, "labelStatus"));
            Connect(row);
            Assert.True(WaitFor(() => Text(row, "labelStatus") == "Connected"));
            // the start page is shown once the Cello's info is read (Mono's WebBrowser loads nothing)
            Assert.True(WaitFor(() => row.CelloConfig.Info.TryGetValue("MAC", out var mac) && mac == "AABBCCDDEEFF"));
            // The WLAN is dropped from outside the row, and the row must then report the earlier
            // connection.
            MainForm.CelloConfigurator.DisconnectWlan(row.CelloConfig.WlanIface.InterfaceName);
            Assert.True(WaitFor(() => Text(row, "labelHasConnected") == "was already connected"));
        }

        [Fact]
        public void ConfigureSendsWlanAndCloudSettingsThenDisconnects()
        {
            var row = ConfigRow();
            Connect(row);
            // The click and the colour read run in one Invoke, so the red mark for the empty cloud
            // description is seen before anything else can change it.
            Assert.Equal(System.Drawing.Color.Red, Ui(() =>
            {
                Find<Button>(row, "buttonConfigure").PerformClick();
                return Find<ComboBox>(row, "comboBoxCloudDescription").BackColor;
            }));
            Thread.Sleep(300);
            // Nothing was sent on refusal, so the server's SSID stays empty.
            Assert.Equal("", _web.Settings["SSID"]);

            Ui(() => Find<ComboBox>(row, "comboBoxCloudDescription").Text = "Bad");
            Click(row, "buttonConfigure");
            // A successful configure ends the WLAN connection.
            Assert.True(WaitFor(() => !row.CelloConfig.IsConnected));
            // the home WLAN and cloud user come from the program's settings
            var settings = ConfigurationManager.AppSettings;
            var expected = new[] { settings["ApSSID"], settings["ApPassword"], settings["CloudUserName"], "Bad" };
            // The settings must be non-empty, so the equality below cannot pass on blank values.
            Assert.All(expected, Assert.NotEmpty);
            Assert.Equal(expected, new[] { "SSID", "PASSWORD", "CLOUDUSER", "CLOUDDESCRIPTION" }.Select(key => _web.Settings[key]));

            // a Cello that does not take the settings leaves the row in ErrorConfig
            _web.Stop();
            _web = null;
            // Connecting still works with the server stopped, but configuring then fails.
            Connect(row);
            Click(row, "buttonConfigure");
            Assert.True(WaitFor(() => Text(row, "labelStatus") == "ErrorConfig"));
        }

        [Fact]
        public void ConfigButtonsReachTheCelloOrRefuseWithoutConnection()
        {
            var row = ConfigRow();
            var buttons = new[] { "buttonCelloConfigSendConfig", "buttonNonEcoMode", "buttonReboot", "buttonDeleteWlan", "buttonConfigureWlan", "buttonCelloConfigFactoryReset" };
            // Without a connection each button turns red and nothing reaches the server, so no
            // reboot is counted.
            Assert.All(buttons, name => Assert.Equal(System.Drawing.Color.Red, Ui(() =>
            {
                Find<Button>(row, name).PerformClick();
                return Find<Button>(row, name).BackColor;
            })));
            Assert.Equal(0, _web.Reboots);

            Connect(row);
            // Entry 5 of the config list sends DIRECTORPWM=15.
            Ui(() => Find<ComboBox>(row, "comboBoxConfig").SelectedIndex = 5);
            Click(row, "buttonCelloConfigSendConfig");
            Assert.Equal("15", _web.Settings["DIRECTORPWM"]);
            Click(row, "buttonNonEcoMode");
            Assert.Equal("1", _web.Settings["DIRECTORECOMODE"]);
            // The reboot count climbs one per rebooting action: 1 after non-eco mode, 2 after
            // reboot, 3 after configuring WLAN and 4 after deleting it. Each of these drops the
            // connection, so the row reconnects before the next button.
            Assert.Equal(1, _web.Reboots);
            Connect(row);
            Click(row, "buttonReboot");
            Assert.Equal(2, _web.Reboots);
            Connect(row);
            Click(row, "buttonConfigureWlan");
            Assert.NotEmpty(ConfigurationManager.AppSettings["ApSSID"]);
            Assert.Equal(ConfigurationManager.AppSettings["ApSSID"], _web.Settings["SSID"]);
            Assert.Equal(ConfigurationManager.AppSettings["ApPassword"], _web.Settings["PASSWORD"]);
            Assert.True(WaitFor(() => !row.CelloConfig.IsConnected));
            Connect(row);
            Click(row, "buttonDeleteWlan");
            Assert.Equal("", _web.Settings["SSID"]);
            Assert.Equal(4, _web.Reboots);
            Connect(row);
            Click(row, "buttonCelloConfigFactoryReset");
            // Factory reset puts DIRECTORPWM back to 50 and eco mode back to 0 on the server.
            Assert.True(WaitFor(() => _web.Settings["DIRECTORPWM"] == "50" && _web.Settings["DIRECTORECOMODE"] == "0"));
        }

        [Fact]
        public void FirmwareIsUploadedAutomaticallyAndAFailedUploadShowsUpdateError()
        {
            var firmware = WriteFirmware();
            try
            {
                var row = ConfigRow();
                // With auto update on, connecting alone uploads the current firmware and then
                // disconnects.
                Ui(() => Find<CheckBox>(_form, "checkBoxAutoUpdate").Checked = true);
                Click(row, "buttonConnect");
                Assert.True(WaitFor(() => _web.Firmware != null));
                Assert.Equal(File.ReadAllBytes(CelloConfigurator.GetCurrentFirmwarePath()), _web.Firmware);
                Assert.True(WaitFor(() => !row.CelloConfig.IsConnected));

                _web.Stop();
                _web = null;
                Connect(row);
                Click(row, "buttonUploadFirmware");
                // An upload with no server behind the URL must end in UpdateError within 15 s.
                Assert.True(WaitFor(() => Text(row, "labelStatus") == "UpdateError", 15000));
            }
            finally
            {
                File.Delete(firmware);
            }
        }
    }
}
