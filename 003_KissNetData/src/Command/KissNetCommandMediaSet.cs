/*
 * Command telegram with code MESET that sends a media command for a channel plus up to three
 * optional text parameters. The command is stored as an Enums.MediaCommand, and the Enums helpers
 * convert it to and from its wire text. P1 to P3 are written only when non-empty and read only
 * when present. A parameter left empty when sending therefore comes back as null.
 */
namespace KissNetData.Command
{
    public class KissNetCommandMediaSet : KissNetCommandTelegram
    {
        public const string Prefix = "MESET";

        // specific params
        protected const string PrefixCmd = "CMD";
        protected const string PrefixP1 = "P1";
        protected const string PrefixP2 = "P2";
        protected const string PrefixP3 = "P3";

        // properties
        private Enums.MediaCommand _cmd;
        private string _p1;
        private string _p2;
        private string _p3;

        /// <summary>
        /// P1 to P3 default to null, so callers pass only the ones the command needs.
        /// </summary>
        public KissNetCommandMediaSet(string addressFrom, string addressTo, int channel, Enums.MediaCommand cmd,
            string p1 = null, string p2 = null, string p3 = null) : base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Cmd = cmd;
            P1 = p1;
            P2 = p2;
            P3 = p3;
        }

        public KissNetCommandMediaSet(string data) : base(data)
        {
            try
            {
                // CMD is required. Enums.MediaCommandFromString decides how an unknown command
                // text is handled, and any exception it throws is wrapped below.
                var cmdString = GetCommandData(PrefixCmd);
                _cmd = Enums.MediaCommandFromString(cmdString);
                // Missing optional parameters leave the fields null, not empty.
                if (HasCommandData(PrefixP1))
                {
                    _p1 = GetCommandData(PrefixP1);
                }
                if (HasCommandData(PrefixP2))
                {
                    _p2 = GetCommandData(PrefixP2);
                }
                if (HasCommandData(PrefixP3))
                {
                    _p3 = GetCommandData(PrefixP3);
                }
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandMediaSet", e);
            }
        }

        public Enums.MediaCommand Cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        public string P1
        {
            get { return _p1; }
            set { _p1 = value; }
        }

        public string P2
        {
            get { return _p2; }
            set { _p2 = value; }
        }

        public string P3
        {
            get { return _p3; }
            set { _p3 = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            // CMD comes first, followed by P1, P2 and P3 in that order. Each parameter keeps its
            // own key, so a skipped P1 does not shift P2 into its place.
            CommandData += "|" + PrefixCmd + "=" + Enums.MediaCommandToString(Cmd);
            if (!string.IsNullOrEmpty(P1))
            {
                CommandData += "|" + PrefixP1 + "=" + P1;
            }
            if (!string.IsNullOrEmpty(P2))
            {
                CommandData += "|" + PrefixP2 + "=" + P2;
            }
            if (!string.IsNullOrEmpty(P3))
            {
                CommandData += "|" + PrefixP3 + "=" + P3;
            }
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                // Cmd is added here by the enum's own name, which need not match the wire text
                // from MediaCommandToString.
                result += "Cmd=" + Cmd + ", ";
                if (!string.IsNullOrEmpty(P1))
                {
                    result += PrefixP1 + "=" + P1 + ", ";
                }
                if (!string.IsNullOrEmpty(P2))
                {
                    result += PrefixP2 + "=" + P2 + ", ";
                }
                if (!string.IsNullOrEmpty(P3))
                {
                    result += PrefixP3 + "=" + P3 + ", ";
                }
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command MediaSet"; }
        }
    }
}
