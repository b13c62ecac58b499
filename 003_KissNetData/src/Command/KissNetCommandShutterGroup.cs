/*
 * Command telegram that sends an up, down or stop command to a shutter group, as ASGRP with GR for
 * the group and CMD for the command. The command is a plain string: the UP, DN and ST constants
 * are the expected values, but nothing rejects others. No channel is set, so the body holds only
 * the code and these two parameters.
 */
namespace KissNetData.Command
{
    public class KissNetCommandShutterGroup : KissNetCommandTelegram
    {
        public const string Prefix = "ASGRP";

        // specific params
        public const string CommandUp = "UP";

        public const string CommandDown = "DN";
        public const string CommandStop = "ST";
        protected const string PrefixGroup = "GR";
        protected const string PrefixCommand = "CMD";

        // properties
        private string _group;
        private string _command;

        public KissNetCommandShutterGroup(string addressFrom, string addressTo, string group, string command) : base(
            addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Group = group;
            Command = command;
        }

        public KissNetCommandShutterGroup(string data) : base(data)
        {
            try
            {
                // Both GR and CMD are required when parsing.
                _group = GetCommandData(PrefixGroup);
                _command = GetCommandData(PrefixCommand);
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandShutterGroup", e);
            }
        }

        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            // For example, group "a" moving up gives "|ASGRP|GR=a|CMD=UP".
            CommandData += "|" + PrefixGroup + "=" + Group;
            CommandData += "|" + PrefixCommand + "=" + Command;
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += "Group=" + Group + ", Command=" + Command;
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command ShutterGroup"; }
        }
    }
}
