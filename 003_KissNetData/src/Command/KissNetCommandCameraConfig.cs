/*
 * Represents a camera configuration command that carries one setting name (CFG) and its value (V)
 * as strings. When sent, it is built from addresses, a setting name and a value, and
 * PrepareDataBody writes both pairs into CommandData before the base class finishes the body. When
 * received, the string constructor reads both pairs back and wraps any failure in a
 * KissNetException. ParamsAsString hides the value whenever the setting is the password.
 */
using System;

namespace KissNetData.Command
{
    public class KissNetCommandCameraConfig : KissNetCommandTelegram
    {
        public const string Prefix = "CACFG";
        protected const string PrefixConfig = "CFG";
        protected const string PrefixValue = "V";

        public const string ConfigUserName = "user";
        public const string ConfigPassword = "password";
        
        private string _config;
        private string _value;

        /// <summary>
        /// No channel is set here, unlike the dimmer and director config commands.
        /// </summary>
        public KissNetCommandCameraConfig(string addressFrom, string addressTo, string config, string value) : 
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Config = config;
            Value = value;
        }

        public KissNetCommandCameraConfig(string data) : base(data)
        {
            try
            {
                // CFG and V are both read with GetCommandData without a HasCommandData check, so
                // any exception raised while reading either one is rethrown as a KissNetException.
                _config = GetCommandData(PrefixConfig);
                _value = GetCommandData(PrefixValue);
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandCameraConfig", e);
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
        /// The value is shown as *** when Config equals "password" in any letter case, so log
        /// output does not carry the camera password; the user name is shown as is.
        /// </summary>
        public override string ParamsAsString => base.ParamsAsString + ("Cfg=" + Config + ", " + "Value=" + (string.Equals(Config, ConfigPassword, StringComparison.OrdinalIgnoreCase) ? "***" : Value) + ", ");

        public override string TypeAsString => "Command CameraConfig";
    }
}
