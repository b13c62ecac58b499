/*
 * Command telegram that sets a channel to a value with a unit, sent as BDSET with U and V
 * parameters. The number is written in the default invariant format rather than a fixed three
 * decimals, so 21.5 goes out as "V=21.5" and 3 as "V=3". It has no JSON step of its own.
 */
using System.Globalization;

namespace KissNetData.Command
{
    public class KissNetCommandDirectorSet : KissNetCommandTelegram
    {
        public const string Prefix = "BDSET";

        // specific params
        protected const string PrefixUnit = "U";
        protected const string PrefixValue = "V";

        // properties
        private string _unit;
        private float _value;

        public KissNetCommandDirectorSet(string addressFrom, string addressTo, int channel, string unit, float value) :
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Unit = unit;
            Value = value;
        }

        public KissNetCommandDirectorSet(string data) : base(data)
        {
            try
            {
                // Both U and V are required. A V that does not parse as a number leaves the value
                // at 0.
                _unit = GetCommandData(PrefixUnit);
                float.TryParse(GetCommandData(PrefixValue), NumberStyles.Any, CultureInfo.InvariantCulture, out _value);
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandDirectorSet", e);
            }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public float Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixUnit + "=" + Unit;
            CommandData += "|" + PrefixValue + "=" + Value.ToString(CultureInfo.InvariantCulture);
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                // Value.ToString() uses the current culture, so this text is for display and may
                // not match the body.
                result += "Unit=" + Unit + ", Value=" + Value.ToString();
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command DirectorSet"; }
        }
    }
}
