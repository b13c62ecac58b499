using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventDetectorConfig" />
    /// </summary>
    public class KissNetEventDetectorConfig : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "SDCFG";

        /// <summary>
        /// Known Config key for this event; Config itself is free text and is not checked against
        /// it.
        /// </summary>
        public const String ConfigInputMode = "InputMode";

        /// <summary>
        /// Body keys for the pair: "CFG" names the setting, "V" carries its value as text.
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
        /// Builds an outgoing detector setting. Config and value are stored as given, without
        /// validation.
        /// </summary>
        public KissNetEventDetectorConfig(
            string addressFrom, string addressTo,
            Int32 channel,
            string config,
            string value)
            : base(addressFrom, addressTo)
        {
            // Unlike the parsing path, this path must set EventCode itself.
            EventCode = Prefix;
            Channel = channel;

            Config = config;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventDetectorConfig"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventDetectorConfig(string data)
            : base(data)
        {
            try
            {
                // Both keys are read as required, so a body lacking either one fails through the
                // catch.
                _config = GetEventData(PrefixConfig);
                _value = GetEventData(PrefixValue);
            }
            catch (System.Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventDetectorConfig), ex);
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
            // Config is written before Value. A null Config or Value is written as an empty field,
            // because string concatenation treats null as empty.
            EventData += SEPARATOR + PrefixConfig + KEYVAL + Config;
            EventData += SEPARATOR + PrefixValue + KEYVAL + Value;

            // The body must be complete before the base call.
            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            // The subtype tells JSON receivers which config family the config/value pair belongs
            // to.
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "detectorConfig");

            // Value stays a string in JSON; numeric settings are not converted here.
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
        public override String TypeAsString => "Event DetectorConfig";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Detector_" + Config + "_Config";
    }
}
