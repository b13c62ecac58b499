/*
 * Command telegram that sets one named configuration entry of a detector channel to a string
 * value, sent as SDCFG with CFG and V parameters. The sending constructor takes the channel, name
 * and value. The parsing constructor reads both parameters after the base class has filled its
 * table. It can also fill the JSON header and payload, adding a detectorConfig subtype before
 * handing over to the base JSON step.
 */
namespace KissNetData.Command
{
    public class KissNetCommandDetectorConfig : KissNetCommandTelegram
    {
        public const string Prefix = "SDCFG";
        /// <summary>
        /// A known configuration name that callers can pass as config; the class itself accepts any
        /// string.
        /// </summary>
        public const string ConfigInputMode = "InputMode";

        // specific params
        protected const string PrefixConfig = "CFG";
        protected const string PrefixValue = "V";

        // properties
        private string _config;
        private string _value;

        public KissNetCommandDetectorConfig(string addressFrom, string addressTo, int channel, string config,
            string value) :
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Config = config;
            Value = value;
        }

        public KissNetCommandDetectorConfig(string data) : base(data)
        {
            try
            {
                // Both CFG and V must be present, otherwise the parse fails with KissNetException.
                _config = GetCommandData(PrefixConfig);
                _value = GetCommandData(PrefixValue);
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandDetectorConfig", e);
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

        public override void PrepareJson()
        {
            // The subclass adds its header and payload entries first. The command base then adds
            // channel and type before calling further down.
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "detectorConfig");
            JsonData.Payload.Add("config", Config);
            JsonData.Payload.Add("value", Value);
            base.PrepareJson();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += "Channel=" + Channel + ", ";
                result += "Cfg=" + Config + ", ";
                result += "Value=" + Value;
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command DetectorConfig"; }
        }
    }
}
