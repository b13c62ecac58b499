/*
 * Command telegram that sets one named system-wide setting to a string value, sent as YSCFG with
 * CFG and V parameters and no channel. The public Config constants are the names callers pass. The
 * class stores and sends any name and value unchanged, and both parameters are required when
 * parsing.
 */
namespace KissNetData.Command
{
    public class KissNetCommandSystemConfig : KissNetCommandTelegram
    {
        public const string Prefix = "YSCFG";

        /// <summary>
        /// Names passed as config. Nothing in this class limits config to these values or
        /// interprets the value that goes with them.
        /// </summary>
        public const string ConfigSensibility = "Sensibility";
        public const string ConfigBrightness = "Brightness";
        public const string ConfigBrightnessOrientation = "BrightnessOrientation";
        public const string ConfigColorOrientation = "ColorOrientation";

        public const string ConfigShutterGroupAll = "ShutterGroupAll";
        public const string ConfigShutterLocal = "ShutterLocal";
        public const string ConfigRelaisGroupAll = "RelaisGroupAll";
        public const string ConfigRelaisLocal = "RelaisLocal";
        public const string ConfigRelaisAutoTurnOff = "RelaisAutoTurnOff";
        public const string ConfigDimmerGroupAll = "DimmerGroupAll";
        public const string ConfigDimmerLocal = "DimmerLocal";
        public const string ConfigDimmerAutoTurnOff = "DimmerAutoTurnOff";
        public const string ConfigDirectorLocal = "DirectorLocal";

        /// <summary>
        /// Reboot travels like every other name, as a CFG and V pair carrying whatever value the
        /// caller gives.
        /// </summary>
        public const string ConfigReboot = "Reboot";
        public const string ConfigDebugMode = "DebugMode";
        public const string ConfigTouchMode = "TouchMode";
        public const string ConfigSlaveMode = "SlaveMode";
        public const string ConfigSteckdosenMode = "SteckdosenMode";
        public const string ConfigDisableGroupGestures = "DisableGroupGestures";
        public const string ConfigBeep = "Beep";
        public const string ConfigLed = "Led";
        public const string ConfigCloudDescription = "CloudDescription";
        public const string ConfigHardwareVersion2 = "HardwareVersion2";

        // specific params
        protected const string PrefixConfig = "CFG";
        protected const string PrefixValue = "V";

        // properties
        private string _config;
        private string _value;

        public KissNetCommandSystemConfig(string addressFrom, string addressTo, string config, string value) : base(
            addressFrom, addressTo)
        {
            // No channel is set, so it stays 0 and the body has no CH parameter. For example:
            // "|YSCFG|CFG=Beep|V=1".
            CommandCode = Prefix;
            Config = config;
            Value = value;
        }

        public KissNetCommandSystemConfig(string data) : base(data)
        {
            try
            {
                // Both CFG and V are required; a missing one fails the parse with
                // KissNetException.
                _config = GetCommandData(PrefixConfig);
                _value = GetCommandData(PrefixValue);
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandSystemConfig", e);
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
            get { return "Command SystemConfig"; }
        }
    }
}
