/*
 * Represents a dimmer command that sets a channel either to a hue, saturation and value colour or
 * to a colour temperature and value. Each numeric field starts at -1, which marks it as unset, and
 * PrepareDataBody, the JSON builder and ParamsAsString check that sentinel before writing most
 * fields. The string constructor fills only the fields whose keys are present and parses them with
 * the invariant culture. The subclass writes its own pairs and then calls the base method to
 * finish the body or JSON.
 */
using System;
using System.Globalization;

namespace KissNetData.Command
{
    public class KissNetCommandColorDimmerSet : KissNetCommandTelegram
    {
        public const string Prefix = "LCSET";
        protected const string PrefixHue = "H";
        protected const string PrefixSaturation = "S";
        protected const string PrefixTemp = "TEMP";
        protected const string PrefixValue = "V";

        /// <summary>
        /// -1 means "not given"; any value of 0 or more is sent, so 0 is a real setting, not an
        /// absent one.
        /// </summary>
        private float _h = -1;
        private float _s = -1;
        private int _temp = -1;
        private float _v = -1;

        public KissNetCommandColorDimmerSet(string addressFrom, string addressTo, int channel, float h, float s, float v) : 
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            H = h;
            S = s;
            V = v;
        }

        /// <summary>
        /// Temperature form: H and S keep -1, so the body carries only TEMP and V.
        /// </summary>
        public KissNetCommandColorDimmerSet(string addressFrom, string addressTo, int channel, int temp, float v) :
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Temp = temp;
            V = v;
        }

        public KissNetCommandColorDimmerSet(string data) : base(data)
        {
            try
            {
                // Each key is optional; when a key is present but its text does not parse,
                // TryParse writes 0 into the field instead of leaving -1.
                if (HasCommandData(PrefixHue)) 
                    float.TryParse(GetCommandData(PrefixHue), NumberStyles.Any, CultureInfo.InvariantCulture, out _h);
                if (HasCommandData(PrefixSaturation)) 
                    float.TryParse(GetCommandData(PrefixSaturation), NumberStyles.Any, CultureInfo.InvariantCulture,  out _s);
                if (HasCommandData(PrefixTemp)) 
                    int.TryParse(GetCommandData(PrefixTemp), NumberStyles.Any, CultureInfo.InvariantCulture,  out _temp);
                if (HasCommandData(PrefixValue)) 
                    float.TryParse(GetCommandData(PrefixValue), NumberStyles.Any, CultureInfo.InvariantCulture, out _v);
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandColorDimmerSet", e);
            }
        }

        public float H
        {
            get => _h;
            set => _h = value;
        }

        public float S
        {
            get => _s;
            set => _s = value;
        }

        public float V
        {
            get => _v;
            set => _v = value;
        }

        public int Temp
        {
            get => _temp;
            set => _temp = value;
        }

        /// <summary>
        /// Floats are written with three decimals in the invariant culture; for example H=120.5,
        /// S=0.8, Temp=-1, V=0.5 gives "|H=120.500|S=0.800|V=0.500".
        /// </summary>
        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            if (H >= 0) CommandData += "|" + PrefixHue + "=" + H.ToString("0.000", CultureInfo.InvariantCulture);
            if (S >= 0) CommandData += "|" + PrefixSaturation + "=" + S.ToString("0.000", CultureInfo.InvariantCulture);
            if (Temp >= 0) CommandData += "|" + PrefixTemp + "=" + Temp;
            if (V >= 0) CommandData += "|" + PrefixValue + "=" + V.ToString("0.000", CultureInfo.InvariantCulture);
            base.PrepareDataBody();
        }

        /// <summary>
        /// Value, hue and saturation are always added, rounded to three places, so an unset hue or
        /// saturation appears as -1; temperature is added only when it is 0 or more.
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "colorDimmerSet");
            JsonData.Payload.Add("value", Math.Round(V, 3));
            JsonData.Payload.Add("hue", Math.Round(H, 3));
            JsonData.Payload.Add("saturation", Math.Round(S, 3));
            if (Temp >= 0) JsonData.Payload.Add("temperature", Temp);
            base.PrepareJson();
        }

        /// <summary>
        /// Unlike PrepareDataBody, these ToString calls use the current culture, so the decimal
        /// separator in this text can differ from the wire format.
        /// </summary>
        public override string ParamsAsString
        {
            get
            {
                string ret = base.ParamsAsString;
                if (H >= 0) ret += "H=" + H.ToString("0.000") + ", ";
                if (S >= 0) ret += "S=" + S.ToString("0.000") + ", ";
                if (Temp >= 0) ret += "TEMP=" + Temp + ", ";
                if (V >= 0) ret += "V=" + V.ToString("0.000");
                return ret;
            }
        }

        public override string TypeAsString => "Command ColorDimmerSet";
    }
}
