using System;
using System.Collections.Generic;
using NativeWifi;

namespace CelloSimulator
{
    /// <summary>
    /// A Cello found by the WLAN scan through its own access point (SSID "Cello_" + MAC).
    /// </summary>
    public class CelloConfigDevice
    {
        public CelloConfigDevice(string id, WlanClient.WlanInterface wlanIface)
        {
            Id = id;
            WlanIface = wlanIface;
            FirstSeen = DateTime.Now;
        }

        /// <summary>The SSID of the Cello's access point; also the name of its WLAN profile.</summary>
        public string Id { get; }

        /// <summary>The adapter that sees the Cello.</summary>
        public WlanClient.WlanInterface WlanIface { get; }

        public DateTime FirstSeen { get; }

        /// <summary>0..100, from the last scan.</summary>
        public uint WlanSignalQuality { get; set; }

        /// <summary>The Cello's cloud description, read by GetInfoFromCello.</summary>
        public string Description { get; set; } = "";

        public bool WasAlreadyConnected { get; set; }

        /// <summary>What the Cello's info page tells (MAC, FIRMWARE, SSID, CLOUDUSER, CLOUDDESCRIPTION), read by GetInfoFromCello.</summary>
        public Dictionary<string, string> Info { get; set; } = new Dictionary<string, string>();

        /// <summary>The Cello's configuration page (HTML), read by GetConfigPageFromCello.</summary>
        public string ConfigPage { get; set; } = "";

        /// <summary>The fields of the configuration page's form (name, value), read by GetConfigPageFromCello.</summary>
        public Dictionary<string, string> ConfigSettings { get; set; } = new Dictionary<string, string>();

        public string DisplayName => string.IsNullOrEmpty(Description) ? Id : Id + " (" + Description + ")";

        /// <summary>True while the adapter is connected to this Cello's access point.</summary>
        public bool IsConnected
        {
            get
            {
                try
                {
                    return WlanIface.InterfaceState == Wlan.WlanInterfaceState.Connected && WlanIface.CurrentConnection.profileName == Id;
                }
                catch (Exception)
                {
                    // disconnected between the two reads
                    return false;
                }
            }
        }

        public string GetStatus() => IsConnected ? "Connected" : "Not connected";
    }
}
