using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventDimmerConfig" />
    /// </summary>
    public class KissNetEventDimmerConfig : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "LDCFG";

        /// <summary>
        /// Known Config keys for dimmer settings. They are sent as free strings; this class neither
        /// enforces nor interprets them.
        /// </summary>
        public const String ConfigDimValueStart = "DimValueStart";
        public const String ConfigDimValueEnd = "DimValueEnd";
        public const String ConfigDimValueMin = "DimValueMin";
        public const String ConfigDimOnValue = "DimOnValue";
        public const String ConfigDimSpeed = "DimSpeed";

        /// <summary>
        /// Same "CFG"/"V" pair layout as the other config events, so one reader can handle them
        /// all.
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
        /// Builds an outgoing dimmer setting. The value is kept as text, whatever the setting's
        /// real type is.
        /// </summary>
        public KissNetEventDimmerConfig(
            string addressFrom, string addressTo,
            Int32 channel,
            string config,
            string value)
            : base(addressFrom, addressTo)
        {
            // The parsing constructor takes EventCode from the data; this one has to assign it.
            EventCode = Prefix;
            Channel = channel;

            Config = config;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventDimmerConfig"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventDimmerConfig(string data)
            : base(data)
        {
            try
            {
                // Fields are assigned directly; the properties only pass values through, so the
                // result is the same either way.
                _config = GetEventData(PrefixConfig);
                _value = GetEventData(PrefixValue);
            }
            catch (System.Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventDimmerConfig), ex);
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
            // Key order is CFG then V, the same for every config event.
            EventData += SEPARATOR + PrefixConfig + KEYVAL + Config;
            EventData += SEPARATOR + PrefixValue + KEYVAL + Value;

            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            // The subtype "dimmerConfig" separates this from the other config events, which share
            // the same payload keys.
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "dimmerConfig");

            // Both payload keys are always added. Calling PrepareJson twice on the same JsonData
            // would try to add them again.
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
        public override String TypeAsString => "Event DimmerConfig";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Dimmer_" + Config + "_Config";
    }
}
