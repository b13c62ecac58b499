using Microsoft.VisualBasic;
using NetFwTypeLib;

namespace CelloSimulator
{
    /// <summary>
    /// Windows Firewall rule that blocks outgoing DNS while the configurator runs. It is made once
    /// and then only switched on and off, through INetFwRule (bound by DispId).
    /// </summary>
    public static class CelloConfigFirewallHelper
    {
        private const string DnsBlockRuleName = "CelloKonfigurator DNS Block";

        public static bool EnableDnsBlockFirewallRule()
        {
            var rules = ((INetFwPolicy2)Interaction.CreateObject("HNetCfg.FwPolicy2", "")).Rules;
            var rule = FindRule(rules);
            if (rule == null)
            {
                rule = (INetFwRule)Interaction.CreateObject("HNetCfg.FWRule", "");
                rule.Name = DnsBlockRuleName;
                rule.Description = "Blocks DNS while a Cello is configured";
                rule.Protocol = 17; // UDP
                rule.RemotePorts = "53";
                rule.RemoteAddresses = "*";
                rule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT;
                rule.InterfaceTypes = "All";
                rule.Profiles = 0x7FFFFFFF; // all profiles
                rule.Action = NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
                rules.Add(rule);
            }

            rule.Enabled = true;
            return FindRule(rules)?.Enabled == true;
        }

        public static bool DisableDnsBlockFirewallRule()
        {
            var rule = FindRule(((INetFwPolicy2)Interaction.CreateObject("HNetCfg.FwPolicy2", "")).Rules);
            if (rule == null)
                return false;
            rule.Enabled = false;
            return true;
        }

        /// <summary>
        /// The policy's Item throws when no rule has that name.
        /// </summary>
        private static INetFwRule FindRule(INetFwRules rules)
        {
            try
            {
                return rules.Item(DnsBlockRuleName);
            }
            catch (System.IO.FileNotFoundException)
            {
                return null;
            }
        }
    }
}
