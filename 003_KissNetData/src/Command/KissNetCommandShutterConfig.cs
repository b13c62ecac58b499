/*
 * Command telegram that sets one named shutter setting for a channel, sent as ASCFG with the
 * setting name in CFG and its value in V. The public Config constants list the names callers can
 * use. The class stores and sends any name and value as plain strings without checking them. Both
 * parameters are required when parsing, and there is no JSON step.
 */
namespace KissNetData.Command
{
    public class KissNetCommandShutterConfig : KissNetCommandTelegram
    {
        public const string Prefix = "ASCFG";

        // specific params
        public const string ConfigTimeToHeightDn = "TimeToHeightDn";
        public const string ConfigTimeToHeightUp = "TimeToHeightUp";
        public const string ConfigTimeToLamPosDn = "TimeToLamPosDn";
        public const string ConfigTimeToLamPosUp = "TimeToLamPosUp";
        public const string ConfigChangeDirTimeinMs = "ChangeDirTimeInMs";
        public const string ConfigDelayTimeInMs = "DelayTimeInMs";
        public const string ConfigDirChange = "DirChange";
        protected const string PrefixConfig = "CFG";
        protected const string PrefixValue = "V";

        // properties
        private string _config;
        private string _value;

        public KissNetCommandShutterConfig(string addressFrom, string addressTo, int channel, string config,
            string value) :
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Config = config;
            Value = value;
        }

        public KissNetCommandShutterConfig(string data) : base(data)
        {
            try
            {
                // A missing CFG or V fails the parse with KissNetException.
                _config = GetCommandData(PrefixConfig);
                _value = GetCommandData(PrefixValue);
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandShutterConfig", e);
            }
        }

        public string Config
        {
            get { return _config; }
            set { _config = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixConfig + "=" + Config;
            CommandData += "|" + PrefixValue + "=" + Value;
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += "Cfg=" + Config + ", ";
                result += "Value=" + Value;
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command ShutterConfig"; }
        }
    }
}
