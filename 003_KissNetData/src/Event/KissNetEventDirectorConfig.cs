using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventDirectorConfig" />
    /// </summary>
    public class KissNetEventDirectorConfig : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "BDCFG";

        /// <summary>
        /// Known Config keys for heating-controller settings; the value is always sent as text.
        /// </summary>
        public const String ConfigTotalTimeOfPeriod = "TotalTimeOfPeriod";
        public const String ConfigNonEcoMode = "NonEcoMode";

        public const String ConfigTemperatureAdjustment = "TemperatureAdjustment";
        public const String ConfigIsCooling = "IsCooling";
        public const String ConfigIsAutoCooling = "IsAutoCooling";
        public const String ConfigValveInPercent = "ValveInPercent";

        /// <summary>
        /// Same CFG/V pair layout as the other config events.
        /// </summary>
        protected const String PrefixConfig = "CFG";
        protected const String PrefixValue = "V";

        /// <summary>
        /// Defines the _config
        /// </summary>
        private string _config;

        /// <summary>
        /// Defines the _value
        /// </summary>
        private string _value;

        /// <summary>
        /// Builds an outgoing controller setting with no range or key checks.
        /// </summary>
        public KissNetEventDirectorConfig(
            string addressFrom, string addressTo,
            Int32 channel,
            string config,
            string value)
            : base(addressFrom, addressTo)
        {
            // EventCode comes from the data only on the parsing path, so it is set here.
            EventCode = Prefix;
            Channel = channel;

            Config = config;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventDirectorConfig"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventDirectorConfig(string data)
            : base(data)
        {
            try
            {
                // Both keys are required; a missing one surfaces as KissNetException.
                _config = GetEventData(PrefixConfig);
                _value = GetEventData(PrefixValue);
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventDirectorConfig), ex);
            }
        }

        /// <summary>
        /// Gets or sets the Config
        /// </summary>
        public string Config
        {
            get => _config;
            set => _config = value;
        }

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        public string Value
        {
            get => _value;
            set => _value = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = String.Empty;
            // CFG is written before V, matching the read order and the other config events.
            EventData += SEPARATOR + PrefixConfig + KEYVAL + Config;
            EventData += SEPARATOR + PrefixValue + KEYVAL + Value;

            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            // The subtype is the only JSON field that separates this from the other config events.
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "directorConfig");

            // The value stays a string even for numeric or boolean settings.
            JsonData.Payload.Add("config", Config);
            JsonData.Payload.Add("value", Value);

            base.PrepareJson();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString
        {
            get
            {
                string paramAsString = base.ParamsAsString;
                paramAsString += "Cfg=" + Config + ", Value=" + Value;
                return paramAsString;
            }
        }

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event DirectorConfig";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Director_" + Config + "_Config";
    }
}
