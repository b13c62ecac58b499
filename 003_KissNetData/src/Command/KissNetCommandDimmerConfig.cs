/*
 * Represents a dimmer configuration command that sends one named setting and its value, as
 * strings, to a channel. Sending builds CommandData from the CFG and V pairs and then lets the
 * base class complete the body. Receiving reads both pairs back and turns any failure into a
 * KissNetException.
 */
using System;

namespace KissNetData.Command
{
    public class KissNetCommandDimmerConfig : KissNetCommandTelegram
    {
        public const string Prefix = "LDCFG";
        protected const string PrefixConfig = "CFG";
        protected const string PrefixValue = "V";

        /// <summary>
        /// Setting names meant for Config; the constructor accepts any string, so these are not
        /// enforced.
        /// </summary>
        public const string ConfigDimValueStart = "DimValueStart";
        public const string ConfigDimValueEnd   = "DimValueEnd";
        public const string ConfigDimValueMin   = "DimValueMin";
        public const string ConfigDimOnValue    = "DimOnValue";
        public const string ConfigDimSpeed      = "DimSpeed";

        private string _config;
        private string _value;

        /// <summary>
        /// Unlike the camera config command, this one targets a specific channel.
        /// </summary>
        public KissNetCommandDimmerConfig(string addressFrom, string addressTo, int channel, string config, string value) : 
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Config = config;
            Value = value;
        }

        public KissNetCommandDimmerConfig(string data) : base(data)
        {
            try
            {
                _config = GetCommandData(PrefixConfig);
                _value = GetCommandData(PrefixValue);
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandDimmerConfig", e);
            }
        }

        public string Config
        {
            get => _config;
            set => _config = value;
        }

        public string Value
        {
            get => _value;
            set => _value = value;
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixConfig + "=" + Config;
            CommandData += "|" + PrefixValue + "=" + Value;
            base.PrepareDataBody();
        }

        /// <summary>
        /// Both the name and the value are printed as they are, with no masking.
        /// </summary>
        public override string ParamsAsString => base.ParamsAsString + ("Cfg=" + Config + ", " + "Value=" + Value);

        public override string TypeAsString => "Command DimmerConfig";
    }
}
