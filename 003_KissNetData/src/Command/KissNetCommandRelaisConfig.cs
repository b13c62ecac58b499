/*
 * Command telegram that sets one named configuration entry of a relay channel to a string value,
 * sent as LRCFG with CFG and V parameters. Both parameters are required when parsing, and it has
 * no JSON step.
 */
namespace KissNetData.Command
{
    public class KissNetCommandRelaisConfig : KissNetCommandTelegram
    {
        public const string Prefix = "LRCFG";
        /// <summary>
        /// A name constant offered to callers; nothing in this class checks config against it.
        /// </summary>
        public const string ConfigTodo = "Todo";

        // specific params
        protected const string PrefixConfig = "CFG";
        protected const string PrefixValue = "V";

        // properties
        private string _config;
        private string _value;

        public KissNetCommandRelaisConfig(string addressFrom, string addressTo, int channel, string config,
            string value) : base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Config = config;
            Value = value;
        }

        public KissNetCommandRelaisConfig(string data) : base(data)
        {
            try
            {
                // A missing CFG or V makes GetCommandData throw, which is wrapped as
                // KissNetException below.
                _config = GetCommandData(PrefixConfig);
                _value = GetCommandData(PrefixValue);
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandRelaisConfig", e);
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
            // Written even when null, in which case the parameter is sent with an empty value.
            CommandData += "|" + PrefixConfig + "=" + Config;
            CommandData += "|" + PrefixValue + "=" + Value;
            base.PrepareDataBody();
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
            get { return "Command RelaisConfig"; }
        }
    }
}
