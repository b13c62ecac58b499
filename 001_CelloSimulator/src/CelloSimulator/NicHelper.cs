/*
 * Reads each adapter configuration from WMI into LightNic records, then picks an "active" adapter
 * and derives addresses from it. The list from GetNetworkInterfaces feeds GetActiveNic and
 * GetGateWayIpOfActiveNic, which both choose the first adapter that is enabled and has a real IPv4
 * gateway. GetBroadCastAddressOfActiveNic combines that adapter's IPv4 address and netmask through
 * GetBroadcastAddress. Nothing is cached, so each call filters the list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;

namespace CelloSimulator
{
    public class NicHelper
    {
        /// <summary>
        ///     Get the broadcast address for the current network.
        /// </summary>
        /// <param name="activeNic">active network device</param>
        /// <returns>broadcast address for the network</returns>
        public static IPAddress GetBroadCastAddressOfActiveNic(LightNic activeNic)
        {
            return GetBroadcastAddress(activeNic.IpV4, activeNic.IpV4Netmask);
        }


        public static IPAddress GetBroadcastAddress(IPAddress address, IPAddress subnetMask)
        {
            var ipAdressBytes = address.GetAddressBytes();
            var subnetMaskBytes = subnetMask.GetAddressBytes();

            // A 4-byte IPv4 address cannot be combined byte by byte with a 16-byte IPv6 mask, so
            // mixed families are rejected.
            if (ipAdressBytes.Length != subnetMaskBytes.Length)
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");

            var broadcastAddress = new byte[ipAdressBytes.Length];
            for (var i = 0; i < broadcastAddress.Length; i++)
                broadcastAddress[i] = (byte) (ipAdressBytes[i] | (subnetMaskBytes[i] ^ 255));
            return new IPAddress(broadcastAddress);
        }

        /// <summary>
        /// Keeps adapters that are enabled and whose gateway is not blank or 0.0.0.0. The first
        /// match in list order wins.
        /// </summary>
        public static LightNic GetActiveNic(List<LightNic> networkInterfaces)
        {
            var result= networkInterfaces.Where(nic => nic.IsActive && nic.IpV4GatewayAddress != null
                                                                    && !string.IsNullOrWhiteSpace(nic.IpV4GatewayAddress.ToString())
                                                                    && !nic.IpV4GatewayAddress.ToString().Equals("0.0.0.0")).ToList();
            // If no adapter matches, the list is empty and this indexing throws.
            // GetGateWayIpOfActiveNic uses the same filter but catches that case.
            return result[0];
        }

        public static IPAddress GetGateWayIpOfActiveNic(List<LightNic> networkInterfaces)
        {
            try
            {
                var result = networkInterfaces.Where(nic => nic.IsActive && nic.IpV4GatewayAddress != null
                                                                         && !string.IsNullOrWhiteSpace(nic.IpV4GatewayAddress.ToString())
                                                                         && !nic.IpV4GatewayAddress.ToString().Equals("0.0.0.0")).ToList();
                return result[0].IpV4GatewayAddress;
            }
            catch (Exception)
            {
               return IPAddress.Broadcast;
            }
           
        }
        /// <summary>
        ///     Get the network adapters of this machine.
        /// </summary>
        public static List<LightNic> GetNetworkInterfaces()
        {
            var nics = new List<LightNic>();

            try
            {
                // This includes adapters with IP disabled, whose IsActive then ends up false.
                var adapterConfigs = new ManagementClass("Win32_NetworkAdapterConfiguration").GetInstances();

                foreach (ManagementObject adapterConfig in adapterConfigs)
                {
                    var nic = new LightNic();

                    nic.IsActive = (bool)adapterConfig["IPEnabled"];
                    nic.Description = (string)adapterConfig["Description"];
                    var ips = (string[])adapterConfig["IPAddress"];
                    if (ips != null && ips.Length > 0)
                    {
                        
                        // IPv4 and IPv6 addresses arrive in one array. When one family has several
                        // addresses, the last one seen overwrites the earlier ones.
                        foreach (var ipStr in ips)
                        {
                            
                            IPAddress ip;
                            IPAddress.TryParse(ipStr, out ip);
                            if (ip.AddressFamily == global::System.Net.Sockets.AddressFamily.InterNetwork)
                                nic.IpV4 = ip;

                            if (ip.AddressFamily == global::System.Net.Sockets.AddressFamily.InterNetworkV6)
                                nic.IpV6 = ip;
                        }
                    }

                    var subnetAddr = (string[])adapterConfig["IPSubnet"];
                    if (subnetAddr != null && subnetAddr.Length > 0)
                        nic.IpV4Netmask = IPAddress.Parse(subnetAddr[0]);


                    // Only the first default gateway is kept. Adapters without one leave
                    // IpV4GatewayAddress null and are skipped by both active-adapter filters.
                    var gateways = (string[])adapterConfig["DefaultIPGateway"];
                    if (gateways != null && gateways.Length > 0)
                        nic.IpV4GatewayAddress = IPAddress.Parse(gateways[0]);

                    var dns = (string[])adapterConfig["DNSServerSearchOrder"];

                    if (dns != null && dns.Length > 0)
                        nic.Dns1 = dns[0];
                    if (dns != null && dns.Length > 1)
                        nic.Dns2 = dns[1];
                    // mac address is needed because of Wake Up Lan Function
                    var macAddr = (string)adapterConfig["MacAddress"];
                    // The colons are removed before parsing, so 00:1A:2B:3C:4D:5E is parsed as
                    // 001A2B3C4D5E.
                    if (macAddr != null)
                        nic.MacAddress = PhysicalAddress.Parse(macAddr.Replace(":", "")); // STRING TO MAC


                    nics.Add(nic);
                }
            }
            catch (Exception e)
            {
            }

            // An exception inside the loop is swallowed. The result then holds only the adapters
            // read before the failure, possibly none.
            return nics;
        }

        /// <summary>
        /// Data holder for one adapter. GetNetworkInterfaces fills IsActive from IPEnabled, plus
        /// the description, addresses, netmask, gateway, DNS and MAC, and leaves the remaining
        /// properties at their defaults.
        /// </summary>
        public class LightNic
        {
            public string Name { get; set; }
            public string Description { get; set; }
            public PhysicalAddress MacAddress { get; set; }
            public IPAddress IpV4 { get; set; }
            public IPAddress IpV6 { get; set; }
            public IPAddress IpV4Netmask { get; set; }
            public IPAddress IpV4GatewayAddress { get; set; }

            public string Dns1 { get; set; }
            public string Dns2 { get; set; }

            public bool DhcpEnabled { get; set; }

            public string InternalId { get; set; }
            public string Guid { get; set; }
            public bool IsActive { get; set; }

            public bool IsActiveFlag { get; set; }
        }
    }
}
