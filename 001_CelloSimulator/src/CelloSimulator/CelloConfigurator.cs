/*
 * Keeps a live list of nearby Cellos and drives the HTTP exchange with the one the PC is joined
 * to. A timer runs ScanWlan every two seconds on a thread-pool thread and rebuilds Cellos from
 * each adapter's network list; callers read the same dictionary from other threads. ConnectToCello
 * writes an open profile named after the SSID and joins it. After that, each Cello request goes
 * through GetFromCello or PostToCello, which first check that the device is connected. Failures do
 * not throw to the caller; they are reported through ErrorMessage, and the request returns null or
 * false. Firmware is fetched from the clouds into per-enum folders under the local data directory,
 * and GetCurrentFirmwarePath picks the file that UploadFirmware sends.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using KissNetData;
using NativeWifi;
using Newtonsoft.Json;

namespace CelloSimulator
{
    /// <summary>
    /// Finds Cellos by their WLAN access points (a background scan keeps <see cref="Cellos"/> up to
    /// date), connects the PC's WLAN adapter to one and talks HTTP to its web server: info,
    /// configuration page, WLAN, cloud and device settings, firmware, reboot and factory reset.
    /// Also fetches firmware from the cloud into the local firmware folders.
    /// </summary>
    public class CelloConfigurator
    {
        /// <summary>
        /// Carries the name of the member that failed, which comes from CallerMemberName in
        /// OnError, together with the exception itself.
        /// </summary>
        public class ExceptionEventArgs : EventArgs
        {
            public ExceptionEventArgs(string source, Exception exception)
            {
                Source = source;
                Exception = exception;
            }

            public string Source { get; }
            public Exception Exception { get; }

            /// <summary>
            /// For example, "ConnectToCello: could not connect to Cello_X".
            /// </summary>
            public override string ToString() => Source + ": " + Exception.Message;
        }

        /// <summary>The member names are the form keys the Cello receives.</summary>
        public enum DeviceConfig
        {
            /// <summary>
            /// SendDeviceConfigToCello(DeviceConfig, string) sends setting.ToString() as the form
            /// key, so renaming a member changes what the Cello receives.
            /// </summary>
            CONFIGRELAIS_LOCAL1,
            CONFIGRELAIS_CENTRAL1,
            DIRECTORLOCAL,
            DIRECTORPWM,
            COLORORIENT,
            DIRECTORECOMODE
        }

        /// <summary>Which firmware of which cloud to fetch; each has its own download folder.</summary>
        public enum FirmwareDownload
        {
            /// <summary>
            /// GetDownloadPath uses the member name as the folder name. DownloadFirmware treats the
            /// *All members as every entry, the *Current members as entries with Current set, and
            /// the rest as entries with Newest set.
            /// </summary>
            ProductiveCloudCurrent,
            ProductiveCloudNewest,
            ProductiveCloudAll,
            TestCloudCurrent,
            TestCloudNewest,
            TestCloudAll
        }

        /// <summary>One entry of a cloud's firmware list.</summary>
        public class FirmwareInfo
        {
            /// <summary>
            /// The name in the cloud list; it is appended to the list's base URL and also used as
            /// the local file name.
            /// </summary>
            public string File { get; set; }
            /// <summary>
            /// Compared with == against Md5(), which yields lowercase hex without dashes, so only a
            /// list giving that exact form matches.
            /// </summary>
            public string Md5 { get; set; }
            /// <summary>The released firmware.</summary>
            public bool Current { get; set; }
            /// <summary>The latest firmware, released or not.</summary>
            public bool Newest { get; set; }
            /// <summary>
            /// Not read from JSON; GetFirmwareInfo fills it with the base URL followed by File.
            /// </summary>
            [JsonIgnore]
            public string Url { get; set; }
        }

        /// <summary>
        /// Can be raised on the scan timer's thread-pool thread as well as on the caller's thread.
        /// </summary>
        public event EventHandler<ExceptionEventArgs> ErrorMessage;
        public event EventHandler<string> EventMessage;

        /// <summary>The Cello's web server as seen from its own access point.</summary>
        public static readonly string URL_CELLO = ConfigurationManager.AppSettings["CelloWebUrl"];
        /// <summary>
        /// Used as plain prefixes: "list" and the file names are appended with no separator added.
        /// </summary>
        public static readonly string URL_PRODUCTIVE_CLOUD = ConfigurationManager.AppSettings["UrlProductiveCloud"];
        public static readonly string URL_TEST_CLOUD = ConfigurationManager.AppSettings["UrlTestCloud"];

        /// <summary>
        /// Filters the scan results and selects which profiles DeleteAllCelloProfile removes.
        /// </summary>
        private const string CelloSsidPrefix = "Cello_";
        /// <summary>
        /// Also the period of _scanTimer, whose first run is immediate.
        /// </summary>
        private const int ScanIntervalInMs = 2000;
        /// <summary>
        /// 16384 bytes per request: a 40000-byte file is sent at offsets 0, 16384 and 32768, with
        /// the last piece holding 7232 bytes.
        /// </summary>
        private const int FirmwareChunkSize = 16 * 1024;
        private const string FirmwareSearchPattern = "*.bin";

        // A Cello's access point is open; the profile carries only its SSID.
        private const string ProfileXml = "<?xml version=\"1.0\"?><WLANProfile xmlns=\"http://www.microsoft.com/networking/WLAN/profile/v1\"><name>{0}</name>" +
                                          "<SSIDConfig><SSID><name>{0}</name></SSID></SSIDConfig><connectionType>ESS</connectionType><connectionMode>manual</connectionMode>" +
                                          "<MSM><security><authEncryption><authentication>open</authentication><encryption>none</encryption><useOneX>false</useOneX></authEncryption></security></MSM></WLANProfile>";

        /// <summary>
        /// Shared by the Cello and cloud calls. UseProxy false sends requests straight to the host,
        /// and the 10 s timeout applies to every call, firmware downloads included.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Parent of the Settings and Firmware folders.
        /// </summary>
        private static readonly string LocalDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CelloKonfigurator");

        /// <summary>Where ConfigPageQuickly keeps its presets (.ini).</summary>
        public static readonly string SettingsDirectory = Path.Combine(LocalDataDirectory, "Settings");

        public static string AssemblyDirectory => Path.GetDirectoryName(typeof(CelloConfigurator).Assembly.Location);

        /// <summary>
        /// Used by both the timer callback and the connect, disconnect and profile methods.
        /// </summary>
        private readonly WlanClient _wlanClient = new WlanClient();
        /// <summary>
        /// Holding the timer in a field keeps it referenced, so it keeps firing.
        /// </summary>
        private readonly Timer _scanTimer;

        public CelloConfigurator()
        {
            // A due time of 0 starts the first scan at once; after that, every ScanIntervalInMs.
            _scanTimer = new Timer(ScanWlan, null, 0, ScanIntervalInMs);
        }

        /// <summary>The Cellos whose access points the last scan saw, by Id (SSID).</summary>
        public ConcurrentDictionary<string, CelloConfigDevice> Cellos { get; } = new ConcurrentDictionary<string, CelloConfigDevice>();

        /// <summary>
        /// A device is in Cellos only if the last scan saw it, and its quality is refreshed on each
        /// scan.
        /// </summary>
        public bool IsOneOrMoreCelloReachable => Cellos.Values.Any(cello => cello.WlanSignalQuality > 0);

        /// <summary>The home WLAN the Cello is to join.</summary>
        public string ApSSID { get; set; } = ConfigurationManager.AppSettings["ApSSID"] ?? "";
        /// <summary>
        /// ApPassword and CloudUserName come from the app settings; each falls back to "" when the
        /// key is missing. CloudDescription always starts empty.
        /// </summary>
        public string ApPassword { get; set; } = ConfigurationManager.AppSettings["ApPassword"] ?? "";
        public string CloudUserName { get; set; } = ConfigurationManager.AppSettings["CloudUserName"] ?? "";
        public string CloudDescription { get; set; } = "";

        /// <summary>Progress of the running firmware upload, for display.</summary>
        public string FirmwareUploadState { get; private set; } = "";

        /// <summary>
        /// Covers every adapter. If any adapter throws, the loop stops before the removal step, so
        /// Cellos stays as it was until a scan succeeds.
        /// </summary>
        private void ScanWlan(object state)
        {
            try
            {
                var seen = new HashSet<string>();
                foreach (var iface in _wlanClient.Interfaces)
                {
                    iface.Scan();
                    foreach (var network in iface.GetAvailableNetworkList(0))
                    {
                        // The SSID array has a fixed size; only the first SSIDLength bytes belong
                        // to the name.
                        var ssid = Encoding.ASCII.GetString(network.dot11Ssid.SSID, 0, (int)network.dot11Ssid.SSIDLength);
                        if (!ssid.StartsWith(CelloSsidPrefix))
                            continue;
                        seen.Add(ssid);
                        // GetOrAdd keeps the existing device, so FirstSeen, Info and the adapter
                        // from the first sighting survive. When two adapters see the same Cello,
                        // the device keeps the first adapter, but the quality from the adapter
                        // enumerated last wins.
                        Cellos.GetOrAdd(ssid, id =>
                        {
                            EventMessage?.Invoke(this, "[ScanWlan] found " + id);
                            return new CelloConfigDevice(id, iface);
                        }).WlanSignalQuality = network.wlanSignalQuality;
                    }
                }

                // A Cello missing from this scan on every adapter is removed, and its Info,
                // ConfigPage and WasAlreadyConnected go with it; a later sighting creates a fresh
                // device.
                foreach (var gone in Cellos.Keys.Where(id => !seen.Contains(id)))
                    Cellos.TryRemove(gone, out _);
            }
            catch (Exception e)
            {
                // Reported with source "ScanWlan"; the timer keeps running.
                OnError(e);
            }
        }

        /// <summary>
        /// The id must already be in Cellos, that is, seen by the last scan.
        /// </summary>
        public bool ConnectToCello(string id)
        {
            try
            {
                if (!Cellos.TryGetValue(id, out var cello))
                    throw new InvalidOperationException(id + " is not in range");
                // The id fills both the profile name and the SSID, and the existing profile of
                // that name is overwritten for all users. IsConnected later relies on the profile
                // name equalling Id.
                cello.WlanIface.SetProfile(Wlan.WlanProfileFlags.AllUser, string.Format(ProfileXml, id), true);
                // Waits up to 10000 ms for the connection.
                if (!cello.WlanIface.ConnectSynchronously(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Infrastructure, id, 10000))
                    throw new InvalidOperationException("could not connect to " + id);
                // Set only here; nothing in this class clears it.
                cello.WasAlreadyConnected = true;
                EventMessage?.Invoke(this, "[ConnectToCello] connected to " + id);
                return true;
            }
            catch (Exception e)
            {
                OnError(e);
                return false;
            }
        }

        /// <summary>
        /// First throws when no adapter has that name; the exception is caught below and reported.
        /// </summary>
        public void DisconnectWlan(string interfaceName)
        {
            try
            {
                _wlanClient.Interfaces.First(iface => iface.InterfaceName == interfaceName).Disconnect();
                EventMessage?.Invoke(this, "[DisconnectWlan] " + interfaceName);
            }
            catch (Exception e)
            {
                OnError(e);
            }
        }

        /// <summary>Deletes the WLAN profiles ConnectToCello has left on every adapter.</summary>
        public bool DeleteAllCelloProfile()
        {
            try
            {
                // Removes every profile starting with the prefix, whoever created it.
                foreach (var iface in _wlanClient.Interfaces)
                foreach (var profile in iface.GetProfiles().Where(profile => profile.profileName.StartsWith(CelloSsidPrefix)))
                    iface.DeleteProfile(profile.profileName);
                return true;
            }
            catch (Exception e)
            {
                OnError(e);
                return false;
            }
        }

        /// <summary>
        /// Reads the Cello's info page into <see cref="CelloConfigDevice.Info"/> and its description.
        /// With <paramref name="waitForCello"/> it tries for some seconds, as a Cello answers only a
        /// moment after the adapter has joined its access point (not for the UI thread).
        /// </summary>
        public bool GetInfoFromCello(CelloConfigDevice device, bool waitForCello)
        {
            // With waiting, up to five GETs with 1 s pauses between them (none after the last), so
            // about 4 s of sleep plus request time. Each failed try also raises ErrorMessage.
            for (var tries = waitForCello ? 5 : 1; tries > 0; tries--)
            {
                var info = GetFromCello(device, "info");
                if (info != null)
                {
                    // Splits each line at the first '=': "MAC=AA:BB" becomes MAC → "AA:BB", and a
                    // line without '=' maps to "". If a key repeats, ToDictionary throws, and that
                    // exception leaves this method.
                    device.Info = info.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                                      .Select(line => line.Split(new[] { '=' }, 2))
                                      .ToDictionary(pair => pair[0], pair => pair.Length > 1 ? pair[1] : "");
                    // With no CLOUDDESCRIPTION the description is "", so DisplayName shows only
                    // the Id.
                    device.Description = device.Info.TryGetValue("CLOUDDESCRIPTION", out var description) ? description : "";
                    return true;
                }

                if (tries > 1)
                    Thread.Sleep(1000);
            }

            return false;
        }

        /// <summary>Reads the Cello's configuration page and the fields of its form.</summary>
        public bool GetConfigPageFromCello(CelloConfigDevice device)
        {
            var page = GetFromCello(device, "config");
            if (page == null)
                return false;
            device.ConfigPage = page;
            // Matches only inputs whose name precedes value in the same tag, both in double
            // quotes; other inputs are skipped. Entities are decoded, e.g. "&amp;" becomes "&". If
            // a name repeats, ToDictionary throws past this method.
            device.ConfigSettings = Regex.Matches(page, "<input[^>]*\\bname=\"([^\"]*)\"[^>]*\\bvalue=\"([^\"]*)\"").Cast<Match>()
                                         .ToDictionary(m => WebUtility.HtmlDecode(m.Groups[1].Value), m => WebUtility.HtmlDecode(m.Groups[2].Value));
            return true;
        }

        /// <summary>Sends the home WLAN; with <paramref name="reboot"/> the Cello restarts into it at once.</summary>
        public bool SendWlanConfigToCello(string ssid, string password, bool reboot)
        {
            // The reboot is posted only when the WLAN post succeeded and reboot is true; otherwise
            // the result is that of the WLAN post.
            return PostToCello("wlan", new Dictionary<string, string> { { "SSID", ssid }, { "PASSWORD", password } }) && (!reboot || SendRebootToCello());
        }

        public bool SendCloudConfigToCello(string userName, string description)
        {
            // Read once, so the description is stored on the same device that received the post.
            // Null ends in "no Cello connected" from PostToCello.
            var cello = ConnectedCello;
            if (!PostToCello(cello, "cloud", new FormUrlEncodedContent(new Dictionary<string, string> { { "CLOUDUSER", userName }, { "CLOUDDESCRIPTION", description } })))
                return false;
            // The local copy changes only after the Cello accepted the post.
            cello.Description = description;
            return true;
        }

        public bool SendDeviceConfigToCello(FormUrlEncodedContent content) => PostToCello(ConnectedCello, "config", content);

        public bool SendDeviceConfigToCello(IEnumerable<KeyValuePair<string, string>> settings) => SendDeviceConfigToCello(new FormUrlEncodedContent(settings));

        /// <summary>
        /// Sends one field, e.g. DIRECTORPWM=value.
        /// </summary>
        public bool SendDeviceConfigToCello(DeviceConfig setting, string value) => SendDeviceConfigToCello(new Dictionary<string, string> { { setting.ToString(), value } });

        /// <summary>
        /// Reboot and factory reset post an empty form.
        /// </summary>
        public bool SendRebootToCello() => PostToCello("reboot", new Dictionary<string, string>());

        public bool SendFactoryResetToCello() => PostToCello("factoryreset", new Dictionary<string, string>());

        /// <summary>Uploads a firmware file in pieces; an empty path means the current firmware.</summary>
        public bool SendFirmwareToCello(string path) => UploadFirmware(path, FirmwareChunkSize);

        /// <summary>The old uploader: the whole file in one request.</summary>
        public bool SendFirmwareToCello_Old(string path) => UploadFirmware(path, int.MaxValue);

        /// <summary>
        /// An empty path with no firmware found makes GetCurrentFirmwarePath return "".
        /// ReadAllBytes("") then throws, which is caught below and yields false. With chunkSize
        /// int.MaxValue, offset jumps past any array length after the first request, so exactly one
        /// request is sent.
        /// </summary>
        private bool UploadFirmware(string path, int chunkSize)
        {
            var cello = ConnectedCello;
            try
            {
                var firmware = File.ReadAllBytes(string.IsNullOrEmpty(path) ? GetCurrentFirmwarePath() : path);
                for (var offset = 0; offset < firmware.Length; offset += chunkSize)
                {
                    // Computed in long to avoid overflow. It is set before each piece, so 16384 of
                    // 40000 shows "40% übertragen" and 100% is never shown.
                    FirmwareUploadState = offset * 100L / firmware.Length + "% übertragen";
                    // A failed piece stops the upload; no firmwaredone is sent.
                    if (!PostToCello(cello, "firmware?offset=" + offset, new ByteArrayContent(firmware, offset, Math.Min(chunkSize, firmware.Length - offset))))
                        return false;
                }

                FirmwareUploadState = "Firmware wird geprüft";
                // An empty file skips the loop, so only this request goes out, with size 0.
                if (!PostToCello(cello, "firmwaredone?size=" + firmware.Length + "&md5=" + Md5(firmware), new StringContent("")))
                    return false;
                FirmwareUploadState = "Firmware übertragen";
                return true;
            }
            catch (Exception e)
            {
                OnError(e);
                return false;
            }
        }

        public List<FirmwareInfo> GetFirmwareInfo(string url)
        {
            try
            {
                // Blocks on Result. A "null" body gives an empty list.
                var list = JsonConvert.DeserializeObject<List<FirmwareInfo>>(Http.GetStringAsync(url + "list").Result) ?? new List<FirmwareInfo>();
                list.ForEach(info => info.Url = url + info.File);
                return list;
            }
            catch (Exception e)
            {
                OnError(e);
                return new List<FirmwareInfo>();
            }
        }

        /// <summary>
        /// Fetches the current, the newest or all firmware of a list into its download folder.
        /// A Current or Newest folder keeps only that one file.
        /// </summary>
        public bool DownloadFirmware(FirmwareDownload download, List<FirmwareInfo> firmwareInfo)
        {
            var all = download == FirmwareDownload.ProductiveCloudAll || download == FirmwareDownload.TestCloudAll;
            var current = download == FirmwareDownload.ProductiveCloudCurrent || download == FirmwareDownload.TestCloudCurrent;
            // For example, TestCloudNewest selects the entries with Newest true.
            var wanted = firmwareInfo.Where(info => all || (current ? info.Current : info.Newest)).ToList();
            var directory = GetDownloadPath(download);
            try
            {
                Directory.CreateDirectory(directory);
                foreach (var file in Directory.GetFiles(directory, FirmwareSearchPattern))
                {
                    // A Current or Newest folder loses every .bin that is not selected. All
                    // folders keep old files.
                    if (!all && wanted.All(info => info.File != Path.GetFileName(file)))
                        File.Delete(file);
                }

                foreach (var info in wanted)
                {
                    var target = Path.Combine(directory, info.File);
                    // A target whose hash already equals the list entry is not downloaded again.
                    if (KissNetFactory.ComputeMd5Hash(target) == info.Md5)
                        continue;
                    var firmware = Http.GetByteArrayAsync(info.Url).Result;
                    // The check comes before writing, so a mismatched download is never written.
                    // Files written earlier in the loop stay, and the method returns false.
                    if (Md5(firmware) != info.Md5)
                        throw new InvalidDataException(info.Url + ": MD5 does not match the list");
                    File.WriteAllBytes(target, firmware);
                    EventMessage?.Invoke(this, "[DownloadFirmware] " + target);
                }

                return true;
            }
            catch (Exception e)
            {
                OnError(e);
                return false;
            }
        }

        /// <summary>
        /// Pings a host (e.g. to see whether the internet is there). The setting PingHost, where
        /// set, is pinged instead of the host named.
        /// </summary>
        public static bool PingHost(string host)
        {
            try
            {
                // The PingHost setting overrides the argument. Only PingException is turned into
                // false; other exceptions leave the method.
                using (var ping = new Ping())
                    return ping.Send(ConfigurationManager.AppSettings["PingHost"] ?? host, 2000)?.Status == IPStatus.Success;
            }
            catch (PingException)
            {
                return false;
            }
        }

        /// <summary>The firmware shipped with the program.</summary>
        public static string GetAssemblyFirmwareDirectory() => Path.Combine(AssemblyDirectory, "Firmware");

        /// <summary>The firmware kept on this PC; the cloud downloads go to folders below it.</summary>
        public static string GetLocalFirmwareDirectory() => Path.Combine(LocalDataDirectory, "Firmware");

        public static string GetDownloadPathProductiveCloudAll() => GetDownloadPath(FirmwareDownload.ProductiveCloudAll);

        public static string GetDownloadPathTestCloudAll() => GetDownloadPath(FirmwareDownload.TestCloudAll);

        /// <summary>
        /// For example, ...\CelloKonfigurator\Firmware\TestCloudAll.
        /// </summary>
        private static string GetDownloadPath(FirmwareDownload download) => Path.Combine(GetLocalFirmwareDirectory(), download.ToString());

        /// <summary>The firmware files of a folder, the highest name first; none if the folder does not exist.</summary>
        public static IEnumerable<string> GetAllFirmwareInFirmwareDirectory(string directory)
        {
            // Compared character by character, so "fw_9.bin" comes before "fw_10.bin".
            return Directory.Exists(directory)
                ? Directory.GetFiles(directory, FirmwareSearchPattern).OrderByDescending(file => Path.GetFileName(file), StringComparer.OrdinalIgnoreCase).ToList()
                : new List<string>();
        }

        /// <summary>The released firmware from the productive cloud, else the newest shipped with the program; "" if none.</summary>
        public static string GetCurrentFirmwarePath()
        {
            // Files in the productive Current folder come before the shipped ones, and the first
            // file overall wins.
            return GetAllFirmwareInFirmwareDirectory(GetDownloadPath(FirmwareDownload.ProductiveCloudCurrent))
                   .Concat(GetAllFirmwareInFirmwareDirectory(GetAssemblyFirmwareDirectory())).FirstOrDefault() ?? "";
        }

        /// <summary>The newest firmware of the productive cloud, released or not, else the current one.</summary>
        public static string GetNewestFirmwarePath()
        {
            return GetAllFirmwareInFirmwareDirectory(GetDownloadPath(FirmwareDownload.ProductiveCloudNewest)).FirstOrDefault() ?? GetCurrentFirmwarePath();
        }

        public IEnumerable<string> GetAllSettingsInSettingsDirectory()
        {
            // Only top-level .ini files; an empty array when the folder is missing.
            return Directory.Exists(SettingsDirectory) ? Directory.GetFiles(SettingsDirectory, "*.ini") : new string[0];
        }

        /// <summary>
        /// The first device whose IsConnected is true, or null. The enumeration order of a
        /// ConcurrentDictionary is not defined.
        /// </summary>
        private CelloConfigDevice ConnectedCello => Cellos.Values.FirstOrDefault(cello => cello.IsConnected);

        /// <summary>
        /// caller is the public method that called in, so errors are named after it, e.g.
        /// "GetInfoFromCello". Result wraps failures in AggregateException, which OnError unwraps.
        /// </summary>
        private string GetFromCello(CelloConfigDevice device, string path, [CallerMemberName] string caller = "")
        {
            try
            {
                if (device == null || !device.IsConnected)
                    throw new InvalidOperationException("no Cello connected");
                return Http.GetStringAsync(URL_CELLO + path).Result;
            }
            catch (Exception e)
            {
                OnError(e, caller);
                return null;
            }
        }

        /// <summary>
        /// Resolves ConnectedCello at call time and passes caller on, so the public method's name
        /// is kept.
        /// </summary>
        private bool PostToCello(string path, Dictionary<string, string> form, [CallerMemberName] string caller = "") =>
            PostToCello(ConnectedCello, path, new FormUrlEncodedContent(form), caller);

        private bool PostToCello(CelloConfigDevice device, string path, HttpContent content, [CallerMemberName] string caller = "")
        {
            try
            {
                if (device == null || !device.IsConnected)
                    throw new InvalidOperationException("no Cello connected");
                using (var response = Http.PostAsync(URL_CELLO + path, content).Result)
                {
                    // A non-success status becomes an exception carrying the code and the response
                    // body.
                    if (!response.IsSuccessStatusCode)
                        throw new HttpRequestException(path + ": " + (int)response.StatusCode + " " + response.Content.ReadAsStringAsync().Result);
                }

                // For example, "[SendRebootToCello] reboot sent".
                EventMessage?.Invoke(this, "[" + caller + "] " + path + " sent");
                return true;
            }
            catch (Exception e)
            {
                OnError(e, caller);
                return false;
            }
        }

        private static string Md5(byte[] data)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }

        private void OnError(Exception e, [CallerMemberName] string source = "")
        {
            // Unwraps one level of AggregateException, so handlers see the inner HTTP or IO error.
            ErrorMessage?.Invoke(this, new ExceptionEventArgs(source, e is AggregateException ? e.InnerException : e));
        }
    }
}
