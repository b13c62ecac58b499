using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using CelloSimulator;
using CelloWeb;
using NativeWifi;
using Xunit;

namespace CelloSimulator.Tests
{
    /// <summary>
    /// The configurator against the stand-ins: the WLAN API (its access points from App.config),
    /// the Cello's web server and the firmware cloud, on the addresses App.config names.
    /// </summary>
    public class CelloConfiguratorTests : IDisposable
    {
        private const string CelloId = "Cello_AABBCCDDEEFF";
        private readonly CelloWebServer _cello = new CelloWebServer(CelloConfigurator.URL_CELLO, "AABBCCDDEEFF");
        private readonly CelloConfigurator _configurator = new CelloConfigurator();
        /// <summary>
        /// Every ErrorMessage raised during a test lands here, so a test can assert an exact error
        /// count, and failure messages can list what went wrong.
        /// </summary>
        private readonly List<CelloConfigurator.ExceptionEventArgs> _errors = new List<CelloConfigurator.ExceptionEventArgs>();
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no dashes) gives each test instance its own folder,
        /// so files left by another run cannot collide; Dispose deletes it recursively.
        /// </summary>
        private readonly string _temp = Path.Combine(Path.GetTempPath(), "CelloConfiguratorTests_" + Guid.NewGuid().ToString("N"));

        public CelloConfiguratorTests()
        {
            _cello.Start();
            _configurator.ErrorMessage += (sender, args) => _errors.Add(args);
            Directory.CreateDirectory(_temp);
        }

        public void Dispose()
        {
            // Order matters: the WLAN is disconnected before the Cello profiles are deleted, and
            // only then is the server stopped. A new WlanClient reaches the same adapter the
            // configurator used, since the adapter is shared by all clients.
            _configurator.DisconnectWlan(new WlanClient().Interfaces[0].InterfaceName);
            _configurator.DeleteAllCelloProfile();
            _cello.Stop();
            Directory.Delete(_temp, true);
        }

        private CelloConfigDevice FoundCello()
        {
            // The Cellos dictionary fills in while the test waits, so it is polled every 50 ms
            // until the id shows up or 5000 ms pass. On timeout cello keeps TryGetValue's null
            // default, and the assert fails with the collected errors.
            var watch = Stopwatch.StartNew();
            CelloConfigDevice cello;
            while (!_configurator.Cellos.TryGetValue(CelloId, out cello) && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(50);
            Assert.True(cello != null, "no Cello found; errors: " + string.Join("; ", _errors));
            return cello;
        }

        private CelloConfigDevice ConnectedCello()
        {
            var cello = FoundCello();
            // Asserting the connect here means every test built on this helper starts with the
            // WLAN joined to the Cello.
            Assert.True(_configurator.ConnectToCello(CelloId));
            return cello;
        }

        private static void DeleteDownloadFolders()
        {
            // Removes the folder named after every FirmwareDownload value under the local firmware
            // directory, so files from an earlier run cannot make a download look successful.
            foreach (CelloConfigurator.FirmwareDownload download in Enum.GetValues(typeof(CelloConfigurator.FirmwareDownload)))
            {
                var folder = Path.Combine(CelloConfigurator.GetLocalFirmwareDirectory(), download.ToString());
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        private static string CloudFolder(string root, string url) => Path.Combine(root, new Uri(url).AbsolutePath.Trim('/'));

        [Fact]
        public void ScanConnectReadInfoAndConfigPageThenDisconnect()
        {
            var cello = FoundCello();
            // 80 must match the quality the access-point setting gives this Cello's SSID; an entry
            // without a quality is reported as 100.
            Assert.Equal(80u, cello.WlanSignalQuality);
            Assert.True(_configurator.IsOneOrMoreCelloReachable);
            Assert.Equal("Not connected", cello.GetStatus());

            Assert.True(_configurator.ConnectToCello(CelloId));
            Assert.Equal("Connected", cello.GetStatus());
            // WasAlreadyConnected is checked again after the disconnect below, so once set it must
            // stay set.
            Assert.True(cello.WasAlreadyConnected);

            Assert.True(_configurator.GetInfoFromCello(cello, false));
            Assert.Equal("AABBCCDDEEFF", cello.Info["MAC"]);
            Assert.True(_configurator.GetConfigPageFromCello(cello));
            Assert.Equal(_cello.Settings["DIRECTORPWM"], cello.ConfigSettings["DIRECTORPWM"]);
            // The config page must yield exactly six settings, and DIRECTORPWM must equal the
            // server's value.
            Assert.Equal(6, cello.ConfigSettings.Count);

            _configurator.DisconnectWlan(cello.WlanIface.InterfaceName);
            Assert.False(cello.IsConnected);
            Assert.True(cello.WasAlreadyConnected);
            Assert.True(_configurator.DeleteAllCelloProfile());
            // Deleting all Cello profiles must also remove the profile the connect stored for
            // CelloId.
            Assert.DoesNotContain(cello.WlanIface.GetProfiles(), profile => profile.profileName == CelloId);
        }

        [Fact]
        public void SendsChangeTheCellosSettings()
        {
            var cello = ConnectedCello();
            // Only reboots caused by this test are counted. A WLAN config sent with false adds
            // none, the same call with true adds one, the factory reset adds none, and the
            // explicit reboot adds one, so the count ends at reboots + 2.
            var reboots = _cello.Reboots;

            Assert.True(_configurator.SendWlanConfigToCello("Home", "secret", false));
            Assert.Equal("Home", _cello.Settings["SSID"]);
            Assert.Equal("secret", _cello.Settings["PASSWORD"]);
            Assert.Equal(reboots, _cello.Reboots);

            Assert.True(_configurator.SendCloudConfigToCello("user@home", "Bad"));
            Assert.Equal("Bad", _cello.Settings["CLOUDDESCRIPTION"]);
            // Sending the cloud config must also update the Description the configurator keeps for
            // this Cello.
            Assert.Equal("Bad", cello.Description);

            // These lines cover three ways of sending device config: raw form content, one
            // DeviceConfig key with its value, and a dictionary of several keys. Each of them must
            // reach the server.
            Assert.True(_configurator.SendDeviceConfigToCello(new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("DIRECTORPWM", "15") })));
            Assert.True(_configurator.SendDeviceConfigToCello(CelloConfigurator.DeviceConfig.DIRECTORECOMODE, "1"));
            Assert.True(_configurator.SendDeviceConfigToCello(new Dictionary<string, string> { { "COLORORIENT", "1" }, { "DIRECTORLOCAL", "0" } }));
            Assert.Equal("15", _cello.Settings["DIRECTORPWM"]);
            Assert.Equal("1", _cello.Settings["DIRECTORECOMODE"]);
            Assert.Equal("0", _cello.Settings["DIRECTORLOCAL"]);

            // An empty SSID and password are accepted and stored as empty strings.
            Assert.True(_configurator.SendWlanConfigToCello("", "", true));
            Assert.Equal("", _cello.Settings["SSID"]);
            Assert.Equal(reboots + 1, _cello.Reboots);

            Assert.True(_configurator.SendFactoryResetToCello());
            // The factory reset restores defaults: DIRECTORPWM goes back from 15 to 50, and the
            // cloud description is cleared.
            Assert.Equal("50", _cello.Settings["DIRECTORPWM"]);
            Assert.Equal("", _cello.Settings["CLOUDDESCRIPTION"]);
            Assert.True(_configurator.SendRebootToCello());
            Assert.Equal(reboots + 2, _cello.Reboots);
            Assert.Empty(_errors);
        }

        [Fact]
        public void DeviceConfigTheCelloRefusesIsReported()
        {
            ConnectedCello();
            // A value the Cello refuses ("fast" for DIRECTORPWM) must make the call return false
            // and raise exactly one error, and the server must keep its default of 50.
            Assert.False(_configurator.SendDeviceConfigToCello(new Dictionary<string, string> { { "DIRECTORPWM", "fast" } }));
            Assert.Equal("50", _cello.Settings["DIRECTORPWM"]);
            Assert.Single(_errors);
        }

        [Fact]
        public void FirmwareArrivesWhole()
        {
            ConnectedCello();
            var firmware = new byte[100000];
            // Seed 5 gives the same 100000 bytes on every run, so a failure can be reproduced.
            new Random(5).NextBytes(firmware);
            var path = Path.Combine(_temp, "Cello_9.9.9.bin");
            File.WriteAllBytes(path, firmware);

            // The collected errors serve as the failure message, so a failed upload shows its
            // reasons.
            Assert.True(_configurator.SendFirmwareToCello(path), string.Join("; ", _errors));
            Assert.Equal(firmware, _cello.Firmware);
            Assert.Equal("Firmware übertragen", _configurator.FirmwareUploadState);

            // Flipping the first byte makes the second file differ from the first, so the equality
            // below proves SendFirmwareToCello_Old really replaced the firmware on the server.
            firmware[0] ^= 0xFF;
            File.WriteAllBytes(path, firmware);
            Assert.True(_configurator.SendFirmwareToCello_Old(path), string.Join("; ", _errors));
            Assert.Equal(firmware, _cello.Firmware);
        }

        [Fact]
        public void NothingIsSentWhenNoCelloIsConnected()
        {
            var cello = FoundCello();
            var before = _cello.Settings;
            var path = Path.Combine(_temp, "Cello_9.9.9.bin");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });

            // Nothing was connected, so each of the eight calls must return false and raise one
            // error, eight in all. The server must see no change, no reboot and no firmware.
            Assert.False(_configurator.GetInfoFromCello(cello, false));
            Assert.False(_configurator.GetConfigPageFromCello(cello));
            Assert.False(_configurator.SendWlanConfigToCello("Home", "secret", true));
            Assert.False(_configurator.SendCloudConfigToCello("user", "Bad"));
            Assert.False(_configurator.SendDeviceConfigToCello(CelloConfigurator.DeviceConfig.DIRECTORPWM, "15"));
            Assert.False(_configurator.SendFactoryResetToCello());
            Assert.False(_configurator.SendRebootToCello());
            Assert.False(_configurator.SendFirmwareToCello(path));
            Assert.Equal(before, _cello.Settings);
            Assert.Equal(0, _cello.Reboots);
            Assert.Null(_cello.Firmware);
            Assert.Equal(8, _errors.Count);
        }

        [Fact]
        public void CloudFirmwareIsDownloadedAndNamed()
        {
            // Both cloud folders sit under _temp at their URL paths, so the single FirmwareCloud
            // started at the productive URL's scheme, host and port serves both. This works only
            // if the test cloud shares that authority.
            var productive = Directory.CreateDirectory(CloudFolder(_temp, CelloConfigurator.URL_PRODUCTIVE_CLOUD)).FullName;
            var test = Directory.CreateDirectory(CloudFolder(_temp, CelloConfigurator.URL_TEST_CLOUD)).FullName;
            File.WriteAllBytes(Path.Combine(productive, "Cello_1.2.0.bin"), new byte[] { 1, 2, 0 });
            File.WriteAllBytes(Path.Combine(productive, "Cello_1.3.0.bin"), new byte[] { 1, 3, 0 });
            // current.txt names 1.2.0 while 1.3.0 is the highest name, so "current" and "newest"
            // point at different files.
            File.WriteAllText(Path.Combine(productive, "current.txt"), "Cello_1.2.0.bin");
            File.WriteAllBytes(Path.Combine(test, "Cello_1.4.0.bin"), new byte[] { 1, 4, 0 });
            // Clearing the download folders first means each download must really create its file.
            DeleteDownloadFolders();
            var cloud = new FirmwareCloud(new Uri(CelloConfigurator.URL_PRODUCTIVE_CLOUD).GetLeftPart(UriPartial.Authority) + "/", _temp);
            cloud.Start();
            try
            {
                Assert.True(CelloConfigurator.PingHost("1.1.1.1"));
                var info = _configurator.GetFirmwareInfo(CelloConfigurator.URL_PRODUCTIVE_CLOUD);
                // Two entries are expected, one for each .bin file in the productive folder.
                Assert.Equal(2, info.Count);
                Assert.True(_configurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudCurrent, info));
                Assert.True(_configurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudNewest, info));
                Assert.True(_configurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudAll, info));
                Assert.True(_configurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.TestCloudAll, _configurator.GetFirmwareInfo(CelloConfigurator.URL_TEST_CLOUD)));

                Assert.Equal("Cello_1.2.0.bin", Path.GetFileName(CelloConfigurator.GetCurrentFirmwarePath()));
                Assert.Equal(new byte[] { 1, 2, 0 }, File.ReadAllBytes(CelloConfigurator.GetCurrentFirmwarePath()));
                Assert.Equal("Cello_1.3.0.bin", Path.GetFileName(CelloConfigurator.GetNewestFirmwarePath()));
                // The expected order lists 1.3.0 before 1.2.0, so
                // GetAllFirmwareInFirmwareDirectory must return the higher version first.
                Assert.Equal(new[] { "Cello_1.3.0.bin", "Cello_1.2.0.bin" },
                             CelloConfigurator.GetAllFirmwareInFirmwareDirectory(CelloConfigurator.GetDownloadPathProductiveCloudAll()).Select(Path.GetFileName));
                Assert.Equal(new[] { "Cello_1.4.0.bin" },
                             CelloConfigurator.GetAllFirmwareInFirmwareDirectory(CelloConfigurator.GetDownloadPathTestCloudAll()).Select(Path.GetFileName));
                // For a path not expected to exist on the test machine, the call must return an
                // empty sequence instead of throwing.
                Assert.Empty(CelloConfigurator.GetAllFirmwareInFirmwareDirectory("D:\\Development\\Devices\\cello\\Debug"));

                // a release moves on: the current folder keeps only the new current firmware
                File.WriteAllText(Path.Combine(productive, "current.txt"), "Cello_1.3.0.bin");
                Assert.True(_configurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.ProductiveCloudCurrent, _configurator.GetFirmwareInfo(CelloConfigurator.URL_PRODUCTIVE_CLOUD)));
                Assert.Equal("Cello_1.3.0.bin", Path.GetFileName(CelloConfigurator.GetCurrentFirmwarePath()));
                // After current.txt moves to 1.3.0, downloading the current firmware again must
                // leave exactly one file in its folder.
                Assert.Single(Directory.GetFiles(Path.GetDirectoryName(CelloConfigurator.GetCurrentFirmwarePath())));

                // a file that does not match the list's MD5 is not kept
                info = _configurator.GetFirmwareInfo(CelloConfigurator.URL_TEST_CLOUD);
                // A wrong MD5 in the list must make the download fail. Directory.GetFiles throws
                // on a missing folder, so the next assert also requires the TestCloudNewest folder
                // to exist after the failure.
                info[0].Md5 = "00";
                Assert.False(_configurator.DownloadFirmware(CelloConfigurator.FirmwareDownload.TestCloudNewest, info));
                Assert.Empty(Directory.GetFiles(Path.Combine(CelloConfigurator.GetLocalFirmwareDirectory(), "TestCloudNewest")));
                Assert.Empty(_configurator.GetFirmwareInfo(new Uri(new Uri(CelloConfigurator.URL_PRODUCTIVE_CLOUD), "/nocloud/").ToString()));
            }
            finally
            {
                // Runs even when an assert fails, so the listener frees its prefix and downloaded
                // files do not leak into other tests.
                cloud.Stop();
                DeleteDownloadFolders();
            }
        }
    }
}
