using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventShutterConfig" />
    /// </summary>
    public class KissNetEventShutterConfig : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "ASCFG";

        /// <summary>
        /// Known Config keys for shutter settings, sent as free strings.
        /// </summary>
        public const String ConfigTimeToHeightDn = "TimeToHeightDn";
        public const String ConfigTimeToHeightUp = "TimeToHeightUp";
        public const String ConfigTimeToLamPosDn = "TimeToLamPosDn";
        public const String ConfigTimeToLamPosUp = "TimeToLamPosUp";
        public const String ConfigDirChange = "DirChange";
        public const String ConfigChangeDirTimeInMs = "ChangeDirTimeInMs";

        /// <summary>
        /// The same CFG/V key pair as the other config events.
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
        /// Builds an outgoing shutter setting; the value is text with no range check.
        /// </summary>
        public KissNetEventShutterConfig(
            string addressFrom, string addressTo,
            Int32 channel,
            string config,
            string value)
            : base(addressFrom, addressTo)
        {
            // EventCode is set explicitly because this path does not parse data.
            EventCode = Prefix;
            Channel = channel;

            Config = config;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventShutterConfig"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventShutterConfig(string data)
            : base(data)
        {
            try
            {
                // Both keys are required; a missing one is reported as KissNetException.
                _config = GetEventData(PrefixConfig);
                _value = GetEventData(PrefixValue);
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventShutterConfig), ex);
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
            // Order is CFG then V.
            EventData += SEPARATOR + PrefixConfig + KEYVAL + Config;
            EventData += SEPARATOR + PrefixValue + KEYVAL + Value;

            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            // The subtype "shutterConfig" separates this from other config events with the same
            // payload keys.
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "shutterConfig");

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
        public override String TypeAsString => "Event ShutterConfig";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Shutter_" + Config + "_Config";
    }
}
