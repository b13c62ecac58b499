/*
 * Represents a device-wide configuration event telegram that pairs a setting name with a string
 * value. It converts that pair between the text telegram, JSON and log text. The value constructor
 * takes no channel, and the parsing constructor reads the CFG and V keys after the base class has
 * parsed the telegram. Value stays text in every output and is never interpreted here. Identifier
 * is built from AddressFrom with a fixed "_1_" segment rather than the base identifier, so
 * AddressFrom "X" with Config "Reboot" gives "X_1_Reboot_Config".
 */
using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventSystemConfig" />
    /// </summary>
    public class KissNetEventSystemConfig : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "YSCFG";

        /// <summary>
        /// These are setting names for Config, but nothing in this class checks Config against this
        /// list, so any string is accepted and sent.
        /// </summary>
        public const String ConfigSensibility = "Sensibility";

        public const String ConfigBrightness = "Brightness";
        public const String ConfigBrightnessOrientation = "BrightnessOrientation";

        public const String ConfigColorOrientation = "ColorOrientation";

        public const String ConfigCloudDescription = "CloudDescription";

        public const String ConfigShutterGroupAll = "ShutterGroupAll";
        public const String ConfigShutterLocal = "ShutterLocal";

        public const String ConfigShutterGroupAll2 = "ShutterGroupAll2";
        public const String ConfigShutterLocal2 = "ShutterLocal2";

        public const String ConfigRelaisGroupAll = "RelaisGroupAll";
        public const String ConfigRelaisLocal = "RelaisLocal";
        public const String ConfigRelaisAutoTurnOff = "RelaisAutoTurnOff";

        public const String ConfigRelaisGroupAll2 = "RelaisGroupAll2";
        public const String ConfigRelaisLocal2 = "RelaisLocal2";
        public const String ConfigRelaisAutoTurnOff2 = "RelaisAutoTurnOff2";

        public const String ConfigDirectorLocal = "DirectorLocal";

        public const String ConfigReboot = "Reboot";
        public const String ConfigDebugMode = "DebugMode";
        public const String ConfigTouchMode = "TouchMode";
        public const String ConfigSlaveMode = "SlaveMode";
        public const String ConfigSteckdosenMode = "SteckdosenMode";
        public const String ConfigDisableGroupGestures = "DisableGroupGestures";

        public const String ConfigDimmerGroupAll = "DimmerGroupAll";
        public const String ConfigDimmerLocal = "DimmerLocal";
        public const String ConfigDimmerAutoTurnOff = "DimmerAutoTurnOff";

        /// <summary>
        /// These are the same keys the other config telegrams in this namespace use, which gives
        /// every one of them the same CFG-then-V body layout.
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
        /// No channel argument: system settings apply to the whole device.
        /// </summary>
        public KissNetEventSystemConfig(
            string addressFrom, string addressTo,
            string config,
            string value)
            : base(addressFrom, addressTo)
        {
            // Channel is not assigned here, so it keeps whatever the base constructor leaves in
            // it.
            EventCode = Prefix;

            Config = config;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventSystemConfig"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventSystemConfig(string data)
            : base(data)
        {
            try
            {
                // Both keys are read without a presence check, unlike the optional fields in other
                // telegrams. Any exception from either read is wrapped below under this class's
                // name.
                Config = GetEventData(PrefixConfig);
                Value = GetEventData(PrefixValue);
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventSystemConfig), ex);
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
            // Resetting EventData first keeps a repeated call from appending a second CFG/V pair.
            // String concatenation turns a null Config or Value into an empty value instead of
            // throwing.
            EventData = String.Empty;
            EventData += SEPARATOR + PrefixConfig + KEYVAL + Config;
            EventData += SEPARATOR + PrefixValue + KEYVAL + Value;

            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            // Config and Value go into the payload as strings, so a value such as "1" stays a JSON
            // string, not a number.
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "systemConfig");

            JsonData.Payload.Add("config", Config);
            JsonData.Payload.Add("value", Value);

            // The base call runs after the subtype and payload entries are added, so the base JSON
            // build sees this class's entries.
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
                // The log line shows the raw strings, so an unset Config or Value appears as
                // nothing after "Cfg=" or "Value=".
                paramAsString += "Cfg=" + Config + ", Value=" + Value;
                return paramAsString;
            }
        }

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event SystemConfig";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => AddressFrom + "_1_" + Config + "_Config";
    }
}
