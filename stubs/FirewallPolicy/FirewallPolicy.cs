// Stand-in for the Windows Firewall COM policy ("HNetCfg.FwPolicy2") and its rule objects
// ("HNetCfg.FWRule"), which Mono lacks. Interaction.CreateObject finds these classes by their
// ProgId. The policy keeps the rules it is given while the process runs (the real one keeps them
// on the machine); only what CelloConfigFirewallHelper calls is there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NetFwTypeLib;

namespace FirewallPolicy
{
    [ProgId("HNetCfg.FwPolicy2")]
    public class FwPolicy2 : INetFwPolicy2
    {
        public static readonly FwRules AllRules = new FwRules();

        public INetFwRules Rules => AllRules;
    }

    public class FwRules : INetFwRules
    {
        private readonly Dictionary<string, INetFwRule> _rules = new Dictionary<string, INetFwRule>();

        public void Add(INetFwRule rule)
        {
            lock (_rules)
                _rules[rule.Name] = rule;
        }

        /// <summary>
        /// Like the real policy, an unknown name throws (HRESULT 0x80070002, file not found).
        /// </summary>
        public INetFwRule Item(string name)
        {
            lock (_rules)
                return _rules.TryGetValue(name, out var rule) ? rule : throw new FileNotFoundException(name);
        }

        public IEnumerator GetEnumerator() => throw new NotImplementedException();
    }

    [ProgId("HNetCfg.FWRule")]
    public class FwRule : INetFwRule
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int Protocol { get; set; }
        public string RemotePorts { get; set; }
        public string RemoteAddresses { get; set; }
        public NET_FW_RULE_DIRECTION_ Direction { get; set; }
        public string InterfaceTypes { get; set; }
        public bool Enabled { get; set; }
        public int Profiles { get; set; }
        public NET_FW_ACTION_ Action { get; set; }
    }
}
