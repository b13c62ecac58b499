/*
 * Command telegram that sets a dimmer channel to a number, sent as LDSET with a V parameter. The
 * value is written in invariant culture: with three decimals in the text body, and rounded to
 * three places in JSON. A value of 0.5 is written as "V=0.500" and reads back as 0.5.
 */
using System.Globalization;

namespace KissNetData.Command
{
    public class KissNetCommandDimmerSet : KissNetCommandTelegram
    {
        public const string Prefix = "LDSET";

        // specific params
        protected const string PrefixValue = "V";

        // properties
        private float _value;

        public KissNetCommandDimmerSet(string addressFrom, string addressTo, int channel, float value) : base(
            addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Value = value;
        }

        public KissNetCommandDimmerSet(string data) : base(data)
        {
            try
            {
                var valueString = GetCommandData(PrefixValue);
                // A V that is present but not a number makes TryParse store 0 without throwing. A
                // missing V throws instead.
                float.TryParse(valueString, NumberStyles.Any, CultureInfo.InvariantCulture, out _value);
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandDimmerSet", e);
            }
        }

        public float Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixValue + "=" + Value.ToString("0.000", CultureInfo.InvariantCulture);
            base.PrepareDataBody();
        }

        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "dimmerSet");
            // Math.Round works on the value widened to double, so 0.12345 becomes 0.123.
            JsonData.Payload.Add("value", System.Math.Round(Value, 3));
            base.PrepareJson();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                // Uses the current culture, so the decimal mark here may differ from the one in
                // the body text.
                result += "Value=" + Value.ToString("0.000");
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command DimmerSet"; }
        }
    }
}
