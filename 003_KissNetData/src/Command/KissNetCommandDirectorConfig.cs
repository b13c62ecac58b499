/*
 * Represents a configuration command that sends one named setting and its value to a channel, with
 * both carried as text under the CFG and V keys. PrepareDataBody clears CommandData, writes the
 * two pairs and then calls the base method to finish the body. The string constructor reads both
 * pairs back and rethrows any error as a KissNetException.
 */
using System;

namespace KissNetData.Command
{
    public class KissNetCommandDirectorConfig : KissNetCommandTelegram
    {
        public const string Prefix = "BDCFG";
        protected const string PrefixConfig = "CFG";
        protected const string PrefixValue = "V";

        /// <summary>
        /// Setting names usable as Config; numeric or boolean values still travel as strings in
        /// Value, and their formatting is left to the caller.
        /// </summary>
        public const string ConfigMinSetpointTemperature = "MinSetpointTemperature";
        public const string ConfigMaxSetpointTemperature = "MaxSetpointTemperature";
        public const string ConfigTotalTimeOfPeriod      = "TotalTimeOfPeriod";
        public const string ConfigNonEcoMode             = "NonEcoMode";
        public const string ConfigTemperatureSet         = "TemperatureSet";
        public const string ConfigIsCooling              = "IsCooling";
        public const string ConfigIsAutoCooling          = "IsAutoCooling";
        public const string ConfigTemperatureExtern      = "TemperatureExtern";

        private string _config;
        private string _value;

        public KissNetCommandDirectorConfig(string addressFrom, string addressTo, int channel, string config, string value) : 
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Config = config;
            Value = value;
        }

        /// <summary>
        /// Both keys are read without a presence check, so any exception raised while reading them
        /// is rethrown as a KissNetException.
        /// </summary>
        public KissNetCommandDirectorConfig(string data) : base(data)
        {
            try
            {
                _config = GetCommandData(PrefixConfig);
                _value = GetCommandData(PrefixValue);
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandDirectorConfig", e);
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

        /// <summary>
        /// CommandData is reset first so that calling this method again does not append the pairs
        /// twice.
        /// </summary>
        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixConfig + "=" + Config;
            CommandData += "|" + PrefixValue + "=" + Value;
            base.PrepareDataBody();
        }

        public override string ParamsAsString => base.ParamsAsString + ("Cfg=" + Config + ", " + "Value=" + Value);

        public override string TypeAsString => "Command DirectorConfig";
    }
}
