/*
 * Command telegram with code YHELO that carries optional IP, description and master flag
 * parameters. The short constructor marks the master flag as ignored, so the body omits it. The
 * full constructor always sends the flag as 1 or 0. When parsing, each parameter is read only if
 * present, and anything missing keeps its default: an empty string for text and false for the
 * flag.
 */
namespace KissNetData.Command 
{
    public class KissNetCommandHello : KissNetCommandTelegram
    {
        public const string Prefix = "YHELO";

        // specific params
        protected const string PrefixIp = "IP";
        protected const string PrefixDesc = "DESC";
        protected const string PrefixMaster = "MASTER";

        // properties
        private string _ip = "";
        private string _desc = "";
        private bool _isMaster;

        /// <summary>
        /// Only the short constructor sets this to true. Parsed instances keep false, so
        /// re-serializing them always writes MASTER, as 0 if it was absent.
        /// </summary>
        private bool _ignoreMasterFlag;

        public KissNetCommandHello(string addressFrom, string addressTo) : base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            _ignoreMasterFlag = true;
        }

        public KissNetCommandHello(string addressFrom, string addressTo, string ip, string desc, bool isMaster)
            : base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Ip = ip;
            Desc = desc;
            IsMaster = isMaster;
            _ignoreMasterFlag = false;
        }

        public KissNetCommandHello(string data) : base(data)
        {
            try
            {
                // Every parameter is optional here, so a bare "|YHELO" still parses.
                if (HasCommandData(PrefixIp))
                {
                    Ip = GetCommandData(PrefixIp);
                }
                if (HasCommandData(PrefixDesc))
                {
                    Desc = GetCommandData(PrefixDesc);
                }
                if (HasCommandData(PrefixMaster))
                {
                    var masterFlag = GetCommandData(PrefixMaster);
                    // Only the exact text "1" counts as master; "0", "true" or anything else gives
                    // false.
                    IsMaster = masterFlag == "1";
                }
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandHelloChange", e);
            }
        }

        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public string Desc
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public bool IsMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            // Empty or whitespace text is left out rather than sent as an empty parameter, so a
            // default instance gets no IP or DESC.
            if (!string.IsNullOrWhiteSpace(Ip))
            {
                CommandData += "|" + PrefixIp + "=" + Ip;
            }
            if (!string.IsNullOrWhiteSpace(Desc))
            {
                CommandData += "|" + PrefixDesc + "=" + Desc;
            }
            if (!_ignoreMasterFlag)
            {
                CommandData += "|" + PrefixMaster + "=" + (IsMaster ? "1" : "0");
            }
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += string.IsNullOrWhiteSpace(Ip) ? "" : ", Ip=" + Ip;
                result += string.IsNullOrWhiteSpace(Desc) ? "" : ", Desc=" + Desc;
                // Each entry here starts with ", ", so it follows whatever the base text ends
                // with.
                result += _ignoreMasterFlag ? "" : ", IsMaster=" + IsMaster;
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command Hello"; }
        }
    }
}
