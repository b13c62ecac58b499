/*
 * Drives the configuration wizard from startup on its own STA thread, with a CelloWebServer and a
 * FirmwareCloud hosted in this process. The constructor writes two firmware files and current.txt
 * into a temp cloud folder, starts the cloud and then the Cello server, writes a settings preset,
 * and waits until the window shows. Tests switch pages by raising protected On... methods through
 * reflection on the UI thread, as user input would. Until polls a condition on the UI thread and
 * names the page and wizard state when it times out. Dispose closes the window, stops its scan
 * timer, clears the found Cellos, removes the WLAN profiles, then stops both servers and deletes
 * the temp and preset files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CelloSimulator.SimpleConfigurationWindows;
using CelloWeb;
using NativeWifi;
using Xunit;
using Selection = CelloSimulator.SimpleConfigurationWindows.SelectionPage.SelectionPageArgs.SelectionEnum;

namespace CelloSimulator.Tests
{
    /// <summary>
    /// The configuration wizard from its start, as a user drives it, against the stand-ins: the
    /// Cello's web server and the firmware cloud (in this process), the WLAN API and the firewall
    /// policy (compiled into the program).
    /// </summary>
    public class SimpleConfigTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps the cloud folders of separate tests apart.
        /// </summary>
        private readonly string _cloudFolder = Path.Combine(Path.GetTempPath(), "SimpleConfigTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Firmware(n) puts 16 GUID bytes in front of n zero bytes, so _current has 3016 bytes and
        /// _newest 5016, and two images never match by chance.
        /// </summary>
        private readonly byte[] _current = Firmware(3000), _newest = Firmware(5000);
        private readonly FirmwareCloud _cloud;
        private CelloWebServer _cello;
        private MainFormSimpleConfig _form;
        private readonly Thread _ui;
        /// <summary>
        /// Collects the configurator's error messages so that a timeout in Until can report them.
        /// </summary>
        private string _errors = "";

        public SimpleConfigTests()
        {
            Directory.CreateDirectory(Path.Combine(_cloudFolder, "productive"));
            File.WriteAllBytes(Path.Combine(_cloudFolder, "productive", "Cello_1.0.bin"), _current);
            File.WriteAllBytes(Path.Combine(_cloudFolder, "productive", "Cello_2.0.bin"), _newest);
            // current.txt names Cello_1.0.bin as the current firmware, which leaves Cello_2.0.bin
            // as the newest.
            File.WriteAllText(Path.Combine(_cloudFolder, "productive", "current.txt"), "Cello_1.0.bin");
            // Resolving "/" against the productive cloud URL keeps only scheme, host and port, so
            // the cloud is served at that host's root.
            _cloud = new FirmwareCloud(new Uri(new Uri(CelloConfigurator.URL_PRODUCTIVE_CLOUD), "/").ToString(), _cloudFolder);
            _cloud.Start();
            _cello = new CelloWebServer(CelloConfigurator.URL_CELLO, "AABBCCDDEEFF");
            try
            {
                // If the Cello server cannot start, the cloud is stopped here because xunit will
                // not call Dispose.
                _cello.Start();
            }
            catch
            {
                _cloud.Stop();
                throw;
            }
            Directory.CreateDirectory(CelloConfigurator.SettingsDirectory);
            // A preset with two settings for the quick-configuration test; Dispose deletes every
            // SimpleConfigTest*.ini file.
            File.WriteAllLines(Preset("SimpleConfigTest"), new[] { "DIRECTORPWM=15", "COLORORIENT=1" });

            var shown = new ManualResetEventSlim();
            _ui = new Thread(() =>
            {
                _form = new MainFormSimpleConfig();
                _form.CelloConfigurator.ErrorMessage += (sender, e) => _errors += "; " + e;
                _form.Shown += (sender, e) => shown.Set();
                Application.Run(_form);
            });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            // Waits up to 10 s for the Shown event.
            if (!shown.Wait(10000))
            {
                // xunit does not dispose a test whose constructor failed: free the ports for the next
                Dispose();
                // Assert.Fail throws after cleanup, so the test reports the failure.
                Assert.Fail("the window did not open");
            }
        }

        public void Dispose()
        {
            try
            {
                // a test that closed the window itself has destroyed its handle already
                if (_ui.IsAlive && _form.IsHandleCreated)
                    _form.BeginInvoke(new Action(_form.Close));
                _ui.Join(10000);
                // The window's worker timer outlives it: with its scan stopped and no Cello left it only searches.
                ((System.Threading.Timer)Field(_form.CelloConfigurator, "_scanTimer")).Change(Timeout.Infinite, Timeout.Infinite);
                Thread.Sleep(100);
                _form.CelloConfigurator.Cellos.Clear();
                // The first WLAN adapter is disconnected and all its profiles are deleted, so the
                // next test starts with none.
                var adapter = new WlanClient().Interfaces[0];
                adapter.Disconnect();
                foreach (var profile in adapter.GetProfiles())
                    adapter.DeleteProfile(profile.profileName);
            }
            finally
            {
                _cello.Stop();
                _cloud.Stop();
                Directory.Delete(_cloudFolder, true);
                // Deletes the preset from the constructor and any presets the quick-configuration
                // test saved under the same prefix.
                foreach (var preset in Directory.GetFiles(CelloConfigurator.SettingsDirectory, "SimpleConfigTest*.ini"))
                    File.Delete(preset);
            }
        }

        private static byte[] Firmware(int size) => Guid.NewGuid().ToByteArray().Concat(new byte[size]).ToArray();

        private static string Preset(string name) => Path.Combine(CelloConfigurator.SettingsDirectory, name + ".ini");

        /// <summary>
        /// Reads a private instance field declared on the object's runtime type.
        /// </summary>
        private static object Field(object owner, string name) => owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        // Item is called by reflection: the interop types it names are the program's own.
        private static FirewallPolicy.FwRule Rule() => (FirewallPolicy.FwRule)typeof(FirewallPolicy.FwRules).GetMethod("Item").Invoke(FirewallPolicy.FwPolicy2.AllRules, new object[] { "CelloKonfigurator DNS Block" });

        private T Ui<T>(Func<T> func) => (T)_form.Invoke(func);

        /// <summary>
        /// The condition is evaluated on the UI thread each time, so it can read controls directly.
        /// </summary>
        private void Until(Func<bool> condition, int timeoutMs = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (!Ui(condition))
            {
                // On timeout the message names the current page type, the wizard's _actualState
                // and any collected errors.
                Assert.True(watch.ElapsedMilliseconds < timeoutMs, "timed out on page " + Ui(() => Page?.GetType().Name) + ", state " + Field(_form, "_actualState") + _errors);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The current page is the first control inside the form's single panel, or null between
        /// pages.
        /// </summary>
        private Control Page => _form.Controls.OfType<Panel>().Single().Controls.Cast<Control>().FirstOrDefault();

        /// <summary>
        /// Searches the page's whole control tree on the UI thread and fails on a missing or
        /// duplicate name.
        /// </summary>
        private TControl Find<TControl>(string name) where TControl : Control => Ui(() => (TControl)Page.Controls.Find(name, true).Single());

        /// <summary>Raises a protected On... of a control on its thread (without waiting), as user input would.</summary>
        private void Raise(Control control, string onEvent, EventArgs args)
        {
            // Not waiting matters when a handler opens a modal dialog, as the restart button does;
            // an Invoke would block the test until the dialog closed.
            _form.BeginInvoke(new Action(() => typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args })));
        }

        private void Click(string name) => Raise(Find<Control>(name), "OnClick", EventArgs.Empty);

        /// <summary>
        /// Sends Ctrl+Shift+D through the form's OnKeyDown, the key combination that toggles debug
        /// mode.
        /// </summary>
        private void CtrlShiftD() => Raise(_form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Shift | Keys.D));

        private void ToSelectionPage() => Until(() => Page is SelectionPage);

        private void Select(Selection selection)
        {
            ToSelectionPage();
            // The button name is "Button" plus the enum name, for example "ButtonLocalSettings"
            // for Selection.LocalSettings.
            Click("Button" + selection);
        }

        /// <summary>
        /// The search has started again once the start page shows with no connected Cello.
        /// </summary>
        private void UntilSearchingAgain() => Until(() => Page is StartPage && _form.ActualConnectedCello == null);

        [Fact]
        public void StartEnablesTheRuleFetchesFirmwareReadsTheNewestCelloAndCloseUndoesIt()
        {
            // The DNS block rule is enabled at startup and, as checked below, disabled again once
            // the window closes.
            Assert.True(Rule().Enabled);
            ToSelectionPage();
            Assert.Equal(16, Ui(() => _form.Icon.Width));
            // The cloud's current image (1.0) and newest image (2.0) were downloaded to the local
            // firmware paths, and the title names the current one.
            Assert.Equal(_current, File.ReadAllBytes(CelloConfigurator.GetCurrentFirmwarePath()));
            Assert.Equal(_newest, File.ReadAllBytes(CelloConfigurator.GetNewestFirmwarePath()));
            Assert.Contains("(Firmware Cello_1.0)", Ui(() => _form.Text));
            var cello = _form.ActualConnectedCello;
            Assert.True(cello.IsConnected);
            Assert.Equal("AABBCCDDEEFF", cello.Info["MAC"]);
            var configPage = (ConfigPage)Field(_form, "_configPage");
            // OldSettings fill asynchronously once the Cello's settings are read; six entries are
            // waited for.
            Until(() => configPage.OldSettings.Count == 6);
            Assert.Equal("50", configPage.NewSettings["DIRECTORPWM"]);

            // Closing through Invoke returns only after Close has run, so the connection and the
            // rule are checked after the window's shutdown work.
            Ui(() => { _form.Close(); return true; });
            Assert.False(cello.IsConnected);
            Assert.False(Rule().Enabled);
        }

        [Fact]
        public void WlanCloudAndLocalSettingsAreSentThenTheSearchStartsAgain()
        {
            Select(Selection.WlanCloudLocalSettings);
            Until(() => Page is WlanCloudConfigPage);
            Ui(() =>
            {
                // The text boxes come in the order SSID, password and cloud user, and are
                // prefilled from the program's settings.
                var boxes = Page.Controls.OfType<TextBox>().ToList();
                // the page starts with the home WLAN and cloud user of the program's settings
                var appSettings = System.Configuration.ConfigurationManager.AppSettings;
                Assert.Equal(new[] { appSettings["ApSSID"], appSettings["ApPassword"], appSettings["CloudUserName"] }, boxes.Select(box => box.Text));
                boxes[0].Text = "GuestNet";
                boxes[1].Text = "secret12";
                boxes[2].Text = "user@home";
                Page.Controls.OfType<ComboBox>().Single().SelectedItem = "Küche";
                return true;
            });
            Click("ButtonWeiter");
            Until(() => Page is ConfigPage);
            // SetPostData queues DIRECTORPWM=15, which goes to the Cello together with the WLAN
            // and cloud settings.
            Ui(() => { ((ConfigPage)Page).SetPostData("DIRECTORPWM", "15"); return true; });
            Click("ButtonWeiter");
            UntilSearchingAgain();

            var settings = _cello.Settings;
            Assert.Equal(new[] { "GuestNet", "secret12", "user@home", "Küche", "15" }, new[] { "SSID", "PASSWORD", "CLOUDUSER", "CLOUDDESCRIPTION", "DIRECTORPWM" }.Select(key => settings[key]));
            // This path sends the settings without a reboot and leaves no WLAN profile behind.
            Assert.Equal(0, _cello.Reboots);
            Assert.Empty(new WlanClient().Interfaces[0].GetProfiles());
        }

        [Fact]
        public void LocalSettingsBackCancelAndNextSendTheChangesAndReboot()
        {
            Select(Selection.LocalSettings);
            Until(() => Page is ConfigPage);
            // Going back and choosing the same entry again must still reach the config page.
            Click("ButtonZurück");
            Select(Selection.LocalSettings);
            Until(() => Page is ConfigPage);
            Click("ButtonNeuStarten");
            Until(() => Application.OpenForms.Count > 1);
            // Setting DialogResult on the modal dialog closes it with "No".
            Ui(() => Application.OpenForms.Cast<Form>().First(form => form != _form).DialogResult = DialogResult.No);
            // The pause gives a reboot time to arrive if one were sent after "No"; none may
            // arrive.
            Thread.Sleep(1500);
            Assert.Equal(0, _cello.Reboots);

            var configPage = (ConfigPage)Ui(() => Page);
            Ui(() => { configPage.SetPostData("DIRECTORPWM", "15"); return true; });
            Click("ButtonWeiter");
            UntilSearchingAgain();
            Assert.Equal("15", _cello.Settings["DIRECTORPWM"]);
            Assert.Equal(1, _cello.Reboots);
            // Only the one edited setting counts as changed.
            Assert.Equal("DIRECTORPWM=15", string.Join(";", configPage.ChangedSettings.Select(setting => setting.Key + "=" + setting.Value)));
        }

        [Fact]
        public void QuickConfigurationLoadsAPresetSavesChangesAndAllAndReloadsOldSettings()
        {
            Select(Selection.LocalSettings);
            Until(() => Page is ConfigPage);
            // Double-clicking the info control opens the quick configuration page.
            Raise(Ui(() => Page.Controls.OfType<CelloInfoControl>().Single()), "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Until(() => Page is ConfigPageQuickly);
            var grid = Find<DataGridView>("dataGridViewConfig");
            // Reads the new value in column 2 of the row whose column 0 holds the key.
            Func<string, string> newValue = key => grid.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells[0].Value == key).Cells[2].Value as string;
            Until(() => grid.Rows.Count == 6);
            Ui(() => Find<ComboBox>("blackComboBoxQuickConfig").SelectedItem = Find<ComboBox>("blackComboBoxQuickConfig").Items.Cast<object>().Single(item => item.ToString() == "SimpleConfigTest"));
            // After the preset loads, its two keys carry the preset's values and a key the preset
            // lacks, such as DIRECTORLOCAL, shows an empty new value.
            Until(() => newValue("DIRECTORPWM") == "15" && newValue("COLORORIENT") == "1" && newValue("DIRECTORLOCAL") == "");

            var name = Find<TextBox>("textBoxSettingName");
            // Three saves: with only changes (2 lines), with all settings (6 lines), and once with
            // an empty name. The folder then holds 3 matching files (the preset, Changes and All),
            // so the empty-name save writes no file.
            foreach (var save in new[] { "Changes", "All", "" })
            {
                Ui(() => name.Text = save == "" ? "" : "SimpleConfigTest" + save);
                Click("altaVioButtonSaveSetting" + (save == "" ? "All" : save));
                // Raise only queues the click, and this empty Invoke runs after it, so the save
                // has finished before the next step.
                Ui(() => true);
            }
            Assert.Equal(new[] { "COLORORIENT=1", "DIRECTORPWM=15" }, File.ReadAllLines(Preset("SimpleConfigTestChanges")).OrderBy(line => line));
            Assert.Equal(6, File.ReadAllLines(Preset("SimpleConfigTestAll")).Length);
            Assert.Equal(3, Directory.GetFiles(CelloConfigurator.SettingsDirectory, "SimpleConfigTest*.ini").Length);

            // Reloading the old settings clears the new values and makes NewSettings equal
            // OldSettings.
            Click("altaVioButtonReloadOldSettings");
            Until(() => newValue("DIRECTORPWM") == "");
            var configPage = (ConfigPage)Field(_form, "_configPage");
            Assert.Equal(configPage.OldSettings, configPage.NewSettings);
        }

        [Fact]
        public void FirmwareUpdateShowsErrorThenUploadsWithTheOldUploaderInDebugMode()
        {
            // A 4016-byte image that differs from both cloud images.
            var debugFirmware = Firmware(4000);
            Directory.CreateDirectory(CelloConfigurator.GetAssemblyFirmwareDirectory());
            var debugFile = Path.Combine(CelloConfigurator.GetAssemblyFirmwareDirectory(), "Cello_0.9_SimpleConfigTest.bin");
            File.WriteAllBytes(debugFile, debugFirmware);
            try
            {
                Select(Selection.FirmwareUpdate);
                Until(() => Page is FirmwareUpdatePage);
                // Clicking the version label shows the path of the newest firmware.
                Click("labelSoftwareVersion");
                Until(() => Find<Label>("labelFirmwarePath").Text == CelloConfigurator.GetNewestFirmwarePath());

                // With the Cello server stopped the update fails, showing "Fehler!" with the next
                // button visible again; a fresh server on the same URL is started afterwards.
                _cello.Stop();
                Click("ButtonNext");
                Until(() => Find<Label>("labelState").Text == "Fehler!" && Find<Control>("ButtonNext").Visible);
                _cello = new CelloWebServer(CelloConfigurator.URL_CELLO, "AABBCCDDEEFF");
                _cello.Start();

                // Ctrl+Shift+D shows the firmware list, which includes the file written above.
                CtrlShiftD();
                var firmwareList = Find<ComboBox>("comboBoxCelloFirmware");
                Until(() => firmwareList.Visible && firmwareList.Items.Count > 0);
                Ui(() =>
                {
                    Find<CheckBox>("checkBoxUseTheOldUploader").Checked = true;
                    firmwareList.SelectedItem = firmwareList.Items.Cast<FirmwareUpdatePage.ComboboxItemFirmware>().Single(item => item.Path == debugFile);
                    return true;
                });
                // a second click before the page hides its buttons starts no second upload
                var next = Find<Control>("ButtonNext");
                // Both clicks are queued one after the other on the UI thread.
                Raise(next, "OnClick", EventArgs.Empty);
                Raise(next, "OnClick", EventArgs.Empty);
                Until(() => Find<Label>("labelState").Text == "Erfolg!");
                // The pause gives a second upload time to show up, which would change the state or
                // the reboot count of 1.
                Thread.Sleep(1000);
                Assert.Equal(new object[] { "Erfolg!", 1 }, new object[] { Find<Label>("labelState").Text, _cello.Reboots });
                // The server received exactly the selected debug image.
                Assert.Equal(debugFirmware, _cello.Firmware);
            }
            finally
            {
                File.Delete(debugFile);
            }
        }

        [Fact]
        public void OfTwoNewCellosOnlyTheNewestIsConnected()
        {
            ToSelectionPage();
            // the WLAN stand-in reads the access points in the air from the settings at each scan; Mono's
            // ConfigurationManager hands out copies of them, so its cached configuration is changed
            var system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var accessPoints = ((System.Configuration.Configuration)Field(system, "cfg")).AppSettings.Settings["WlanStandInAccessPoints"];
            var inTheAir = accessPoints.Value;
            try
            {
                foreach (var id in new[] { "Cello_AABBCCDDEE01", "Cello_AABBCCDDEE02" })
                {
                    // Each id is added with signal 70, and the loop waits until the configurator
                    // has found it before adding the next.
                    accessPoints.Value += ";" + id + ":70";
                    Until(() => _form.CelloConfigurator.Cellos.ContainsKey(id));
                }
                Select(Selection.AbortNewStart);
                // Waits until the wizard has moved to a Cello other than the server's. It must be
                // the later one, EE02, and EE01 must not be marked as already connected.
                Until(() => Page is SelectionPage && _form.ActualConnectedCello != null && _form.ActualConnectedCello.Id != "Cello_AABBCCDDEEFF");
                Assert.Equal("Cello_AABBCCDDEE02", _form.ActualConnectedCello.Id);
                Assert.False(_form.CelloConfigurator.Cellos["Cello_AABBCCDDEE01"].WasAlreadyConnected);
            }
            finally
            {
                // Restores the access point list even when the test fails, since the change is
                // made in the cached configuration.
                accessPoints.Value = inTheAir;
            }
        }

        [Theory]
        [InlineData(Selection.FactoryReset)]
        [InlineData(Selection.DeleteWlanSettings)]
        [InlineData(Selection.DeleteCloudUserSettings)]
        [InlineData(Selection.AbortNewStart)]
        public void SelectionActionsReachTheCelloAndTheSearchStartsAgain(Selection selection)
        {
            using (var http = new HttpClient())
            {
                // Stores WLAN and cloud settings on the server over HTTP first, so each action's
                // deletions show up in the result.
                http.PostAsync(CelloConfigurator.URL_CELLO + "wlan", new StringContent("SSID=HomeNet&PASSWORD=x", null, "application/x-www-form-urlencoded")).Result.EnsureSuccessStatusCode();
                http.PostAsync(CelloConfigurator.URL_CELLO + "cloud", new StringContent("CLOUDUSER=user&CLOUDDESCRIPTION=Bad", null, "application/x-www-form-urlencoded")).Result.EnsureSuccessStatusCode();
            }

            Select(selection);
            UntilSearchingAgain();
            var settings = _cello.Settings;
            // Factory reset clears all three values and deleting WLAN clears only the SSID; each
            // reboots once. Deleting the cloud user clears only the user and does not reboot.
            // Abort changes nothing and reboots once.
            var expected = new
            {
                Ssid = selection == Selection.FactoryReset || selection == Selection.DeleteWlanSettings ? "" : "HomeNet",
                User = selection == Selection.FactoryReset || selection == Selection.DeleteCloudUserSettings ? "" : "user",
                Description = selection == Selection.FactoryReset ? "" : "Bad",
                Reboots = selection == Selection.DeleteCloudUserSettings ? 0 : 1
            };
            Assert.Equal(expected, new { Ssid = settings["SSID"], User = settings["CLOUDUSER"], Description = settings["CLOUDDESCRIPTION"], _cello.Reboots });
        }

        [Fact]
        public void DebugModeTogglesThreeWaysShowsTheDebugBoxAndWritesTheLog()
        {
            // The Windows log folder path is given the platform's directory separator.
            var logFolder = @"C:\altaVio\CelloKonfigurator\Log\".Replace('\\', Path.DirectorySeparatorChar);
            // Logs that already exist are noted so that Except below leaves only the one written
            // by this run.
            var earlierLogs = Directory.Exists(logFolder) ? Directory.GetFiles(logFolder) : new string[0];
            var debugBox = Ui(() => _form.Controls.Find("textBoxDoDebug", false).Single());
            var touchLabel = Ui(() => _form.Controls.Find("labelTouchDebugMode", false).Single());

            Until(() => Page is StartPage);
            // Double-clicking the start page's picture shows the debug box; Ctrl+Shift+D hides it,
            // and three taps on the touch label show it again with the state text.
            Raise(Ui(() => Page.Controls.OfType<PictureBox>().Single()), "OnDoubleClick", EventArgs.Empty);
            Until(() => debugBox.Visible);
            CtrlShiftD();
            Until(() => !debugBox.Visible);
            for (var tap = 0; tap < 3; tap++)
                Raise(touchLabel, "OnClick", EventArgs.Empty);
            Until(() => debugBox.Visible && debugBox.Text.Contains("State: "));

            ToSelectionPage();
            // Closing disables the firewall rule and writes that event to the new log file, which
            // is deleted afterwards.
            Ui(() => { _form.Close(); return true; });
            var log = Directory.GetFiles(logFolder, "CelloKonfigurator_log_*.log").Except(earlierLogs).Single();
            Assert.Contains("[event] [DisableDnsBlockFirewallRule] disabled", File.ReadAllText(log));
            File.Delete(log);
        }
    }
}
