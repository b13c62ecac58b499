/*
 * Represents an event reporting a new sensor reading, made of a sensor type (T), an optional unit
 * (U) and a float value (V). Values go on the wire in the invariant culture, so "21.5" is always
 * written with a dot. The channel belongs to the base event telegram, and SensorChannel is only
 * another name for it. Identifier adds the sensor type, so two sensors on the same sender and
 * channel keep separate keys.
 */
using System;
using System.Globalization;

namespace KissNetData.Event
{
    public class KissNetEventSensorValueChange : KissNetEventTelegram
    {
        public const string Prefix = "SICHG";
        protected const string PrefixType = "T";
        protected const string PrefixUnit = "U";
        protected const string PrefixValue = "V";

        /// <summary>
        /// Sensor type codes for SensorType; any other string is accepted as well.
        /// </summary>
        public const string SensorTypeTemperature = "TEMP";
        public const string SensorTypeCo2 = "CO2";
        public const string SensorTypeHumRel = "HUM";
        public const string SensorTypeHumAbs = "HUMABS";
        public const string SensorTypeVoc = "VOC";
        public const string SensorTypeSignalQuality = "QLTY";

        private string _sensorType;
        private string _sensorUnit;
        private float _sensorValue;

        public KissNetEventSensorValueChange(string addressFrom, string addressTo, string sensorType, float sensorValue, int channel = 0, string unit = "") : 
            base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            SensorType = sensorType;
            SensorValue = sensorValue;
            Channel = channel;
            SensorUnit = unit;
        }

        public KissNetEventSensorValueChange(string data) : base(data)
        {
            try
            {
                // T and V are required, so a missing key is rethrown as a KissNetException, while
                // U is optional and stays null when absent.
                _sensorType = GetEventData(PrefixType);
                if (HasEventData(PrefixUnit)) _sensorUnit = GetEventData(PrefixUnit);
                // If V is present but cannot be parsed, TryParse sets the value to 0 without
                // raising an error.
                float.TryParse(GetEventData(PrefixValue), NumberStyles.Any, CultureInfo.InvariantCulture, out _sensorValue);
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetEventSensorValueChange", e);
            }
        }

        public string SensorType
        {
            get => _sensorType;
            set => _sensorType = value;
        }

        public string SensorUnit
        {
            get => _sensorUnit;
            set => _sensorUnit = value;
        }

        public float SensorValue
        {
            get => _sensorValue;
            set => _sensorValue = value;
        }

        /// <summary>
        /// Reads and writes the base Channel directly, so the channel written in the body is the
        /// same number.
        /// </summary>
        public int SensorChannel
        {
            get => Channel;
            set => Channel = value;
        }

        /// <summary>
        /// Unlike the other events, this one assigns EventData directly; the base call then
        /// prepends the channel.
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = $"|{PrefixType}={SensorType}";
            if (!string.IsNullOrEmpty(SensorUnit)) EventData += $"|{PrefixUnit}={SensorUnit}";
            EventData += $"|{PrefixValue}={SensorValue.ToString(CultureInfo.InvariantCulture)}";
            base.PrepareDataBody();
        }

        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "sensorValueChange");
            JsonData.Payload.Add(JSON_PREFIX_TYPE, SensorType);
            if (!string.IsNullOrEmpty(SensorUnit)) JsonData.Payload.Add("unit", SensorUnit);
            // The value is added as a float, not as formatted text.
            JsonData.Payload.Add("value", SensorValue);
            base.PrepareJson();
        }

        public override string ParamsAsString
        {
            get
            {
                string ret = base.ParamsAsString;
                ret += "SensorType=" + SensorType + ", ";
                if (!string.IsNullOrEmpty(SensorUnit)) ret += "Unit=" + SensorUnit + ", ";
                ret += "Value=" + SensorValue;
                return ret;
            }
        }

        public override string TypeAsString => "Event SensorValueChange";

        /// <summary>
        /// For sender A, channel 1 and type TEMP this gives "A_1_TEMP_Meteo".
        /// </summary>
        public override string Identifier => base.Identifier + "_" + SensorType + "_Meteo";
    }
}
