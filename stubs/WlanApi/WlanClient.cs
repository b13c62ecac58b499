// Stand-in for the Windows WLAN adapter API (wlanapi.dll, as the managed NativeWifi wrapper
// "ManagedWifi" shows it): one adapter, scan, available networks, profiles, connect and
// disconnect. The access points in the air are read from the setting WlanStandInAccessPoints
// ("SSID:signal quality;..."), naming the Cellos the stand-in web server (stubs/CelloWeb) plays.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace NativeWifi
{
    public static class Wlan
    {
        public enum WlanGetAvailableNetworkFlags { IncludeAllAdhocProfiles = 1, IncludeAllManualHiddenProfiles = 2 }
        public enum WlanProfileFlags { AllUser = 0 }
        public enum WlanConnectionMode { Profile = 0 }
        public enum Dot11BssType { Infrastructure = 1 }
        public enum WlanInterfaceState { Connected = 1, Disconnected = 4 }

        public struct Dot11Ssid
        {
            public uint SSIDLength;
            public byte[] SSID;
        }

        public struct WlanAvailableNetwork
        {
            public string profileName;
            public Dot11Ssid dot11Ssid;
            public uint wlanSignalQuality;
        }

        public struct WlanProfileInfo
        {
            public string profileName;
        }

        public struct WlanConnectionAttributes
        {
            public WlanInterfaceState isState;
            public string profileName;
        }
    }

    public class WlanClient
    {
        // The PC has one WLAN adapter; every client sees the same one, as with the real service.
        private static readonly WlanInterface Adapter = new WlanInterface();

        public WlanInterface[] Interfaces => new[] { Adapter };

        public class WlanInterface
        {
            private readonly object _lock = new object();
            private readonly Dictionary<string, string> _profiles = new Dictionary<string, string>(); // profile name -> SSID
            private Wlan.WlanAvailableNetwork[] _networks = new Wlan.WlanAvailableNetwork[0];
            private string _connectedProfile;

            public string InterfaceName => "WLAN";

            public Wlan.WlanInterfaceState InterfaceState => _connectedProfile == null ? Wlan.WlanInterfaceState.Disconnected : Wlan.WlanInterfaceState.Connected;

            public Wlan.WlanConnectionAttributes CurrentConnection
            {
                get
                {
                    var profile = _connectedProfile;
                    if (profile == null) throw new InvalidOperationException("The interface is not connected to a network.");
                    return new Wlan.WlanConnectionAttributes { isState = Wlan.WlanInterfaceState.Connected, profileName = profile };
                }
            }

            /// <summary>Reads the access points in the air now.</summary>
            public void Scan()
            {
                var networks = new List<Wlan.WlanAvailableNetwork>();
                foreach (var ap in (ConfigurationManager.AppSettings["WlanStandInAccessPoints"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = ap.Split(':');
                    var ssid = Encoding.ASCII.GetBytes(parts[0].Trim());
                    lock (_lock)
                        networks.Add(new Wlan.WlanAvailableNetwork
                        {
                            profileName = _profiles.FirstOrDefault(p => p.Value == parts[0].Trim()).Key ?? "",
                            dot11Ssid = new Wlan.Dot11Ssid { SSIDLength = (uint)ssid.Length, SSID = ssid },
                            wlanSignalQuality = parts.Length > 1 ? uint.Parse(parts[1]) : 100
                        });
                }
                _networks = networks.ToArray();
            }

            /// <summary>
            /// The flags are ignored, and the networks read by the last Scan are returned. A real
            /// scan only starts and finishes later, but this Scan replaces the list at once.
            /// </summary>
            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(Wlan.WlanGetAvailableNetworkFlags flags) => _networks;

            public void SetProfile(Wlan.WlanProfileFlags flags, string profileXml, bool overwrite)
            {
                // Only the profile's name and SSID are kept, and the rest of the XML is not
                // checked, whereas the real service validates the profile.
                var xml = XDocument.Parse(profileXml);
                var name = xml.Root.Elements().First(e => e.Name.LocalName == "name").Value;
                var ssid = xml.Descendants().First(e => e.Name.LocalName == "SSID").Elements().First(e => e.Name.LocalName == "name").Value;
                lock (_lock)
                {
                    if (!overwrite && _profiles.ContainsKey(name)) throw new InvalidOperationException("The profile " + name + " already exists.");
                    _profiles[name] = ssid;
                }
            }

            public Wlan.WlanProfileInfo[] GetProfiles()
            {
                lock (_lock) return _profiles.Keys.Select(n => new Wlan.WlanProfileInfo { profileName = n }).ToArray();
            }

            public void DeleteProfile(string profileName)
            {
                lock (_lock)
                    if (!_profiles.Remove(profileName)) throw new InvalidOperationException("The profile " + profileName + " does not exist.");
            }

            /// <summary>Connects with a stored profile; false when its network is not in the air.</summary>
            public bool ConnectSynchronously(Wlan.WlanConnectionMode connectionMode, Wlan.Dot11BssType bssType, string profile, int connectTimeout)
            {
                // Unlike the real call, which waits up to connectTimeout, this stub ignores the
                // mode, BSS type and timeout. It only checks, after a fresh Scan, whether the
                // profile's SSID is in the air.
                lock (_lock)
                {
                    if (!_profiles.TryGetValue(profile, out var ssid)) throw new InvalidOperationException("The profile " + profile + " does not exist.");
                    Scan();
                    _connectedProfile = _networks.Any(n => Encoding.ASCII.GetString(n.dot11Ssid.SSID, 0, (int)n.dot11Ssid.SSIDLength) == ssid) ? profile : null;
                    return _connectedProfile != null;
                }
            }

            public void Disconnect()
            {
                _connectedProfile = null;
            }
        }
    }
}
