/*
 * Command telegram that switches a relay group on or off, sent as LRGRP with the group name in GR
 * and the state in ST as 1 or 0. It has no channel: the sending constructor leaves it at 0, so no
 * CH parameter is written.
 */
namespace KissNetData.Command
{
    public class KissNetCommandRelaisGroup : KissNetCommandTelegram
    {
        public const string Prefix = "LRGRP";

        // specific params
        protected const string PrefixGroup = "GR";
        protected const string PrefixState = "ST";

        // properties
        private string _group;
        private bool _state;

        public KissNetCommandRelaisGroup(string addressFrom, string addressTo, string group, bool state) : base(
            addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Group = group;
            State = state;
        }

        public KissNetCommandRelaisGroup(string data) : base(data)
        {
            try
            {
                _group = GetCommandData(PrefixGroup);
                var s = GetCommandData(PrefixState);
                // Only "1" means on; any other text, including "on" or "true", reads as off.
                _state = s == "1";
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandRelaisGroup", e);
            }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public bool State
        {
            get { return _state; }
            set { _state = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixGroup + "=" + Group;
            // Writes exactly the form the parser accepts. For example, group "a" switched on gives
            // "|LRGRP|GR=a|ST=1".
            CommandData += "|" + PrefixState + "=" + (State ? "1" : "0");
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += "Group=" + Group + ", State=" + State;
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command RelaisGroup"; }
        }
    }
}
