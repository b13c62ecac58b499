using System;
using System.Linq;

namespace KissNetData.Event
{
    /// <summary>
    /// This telegram is used to define a change of the dimmer and color values of a specific light.
    /// The change could be a user interaction or an answer to a request from the core or the client.
    /// There are different values used to define the color and dimming values.
    /// First there are the H - hue, S - saturation and V - value which will be used for smarthome and RGB lights.
    /// Secondly there are the Temp - color temperature and V values which are used for white lights only.
    /// Depending on the set values (H and S) or Temp the target device is a RGB or a white light.
    /// </summary>
    public class KissNetEventColorDimmerChange : KissNetEventTelegram, IKissNetEventDimmer
    {
        /// <summary>
        /// Prefix of this telegram
        /// </summary>
        public new const string Prefix = "LCCHG";

        /// <summary>
        /// Prefix for the color hue
        /// </summary>
        protected const string PrefixHue = "H";

        /// <summary>
        /// Prefix for the color saturation
        /// </summary>
        protected const string PrefixSaturation = "S";

        /// <summary>
        /// Prefix for the color temperature
        /// </summary>
        protected const string PrefixTemp = "TEMP";

        /// <summary>
        /// Prefix for the dimmer value
        /// </summary>
        protected const string PrefixValue = "V";

        /// <summary>
        /// -1 marks a value as unused, and such values are left out of the telegram. This is how an
        /// RGB light (H/S) is told apart from a white light (TEMP).
        /// </summary>
        private float _h = -1;
        private float _s = -1;
        private int _temp = -1;
        private float _v = -1;

        /// <summary>
        /// Create for smarthome/rgb light
        /// </summary>
        /// <param name="addressFrom">The transport layer address from</param>
        /// <param name="addressTo">The transport layer address to</param>
        /// <param name="channel">The channel of the smarthome dimmer</param>
        /// <param name="h">Color hue</param>
        /// <param name="s">Color saturation</param>
        /// <param name="v">Value dimmer</param>
        public KissNetEventColorDimmerChange(string addressFrom, string addressTo, int channel, float h, float s, float v)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;
            H = h;
            S = s;
            V = v;

            //Temp will be ignored
        }

        /// <summary>
        /// Create for white light dimmer
        /// </summary>
        /// <param name="addressFrom">The transport layer address from</param>
        /// <param name="addressTo">The transport layer address to</param>
        /// <param name="channel">The channel of the dimmer</param>
        /// <param name="temp">The color temperature in Kelvin </param>
        /// <param name="v">The dimmer value</param>
        public KissNetEventColorDimmerChange(string addressFrom, string addressTo, int channel, int temp, float v)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;
            Temp = temp;
            V = v;

            //H, S will be ignored
        }

        /// <summary>
        /// Create KissNetEventColorDimmerChange based on a string
        /// </summary>
        /// <param name="data"></param>
        public KissNetEventColorDimmerChange(string data)
            : base(data)
        {
            try
            {
                if (HasEventData(PrefixHue))
                {
                    // Parsing uses the invariant culture to match the "0.000" output. A failed
                    // TryParse writes 0 into the field, not -1.
                    float.TryParse(GetEventData(PrefixHue), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _h);
                }

                if (HasEventData(PrefixSaturation))
                {
                    float.TryParse(GetEventData(PrefixSaturation), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _s);
                }

                if (HasEventData(PrefixTemp))
                {
                    int.TryParse(GetEventData(PrefixTemp), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _temp);
                }

                if (HasEventData(PrefixValue))
                {
                    float.TryParse(GetEventData(PrefixValue), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out _v);
                }
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create KissNetEventColorDimmerChange", ex);
            }
        }

        /// <summary>
        /// The color hue value (0 - 1, -1 default value wich means not used)
        /// </summary>
        public float H
        {
            get
            {
                return _h;
            }
            set
            {
                _h = value;
            }
        }

        /// <summary>
        /// The color saturation value (0 - 1, -1 default value wich means not used)
        /// </summary>
        public float S
        {
            get
            {
                return _s;
            }
            set
            {
                _s = value;
            }
        }

        /// <summary>
        /// The dimmer value (0 - 1, -1 default value wich means not used)
        /// </summary>
        public float V
        {
            get
            {
                return _v;
            }
            set
            {
                _v = value;
            }
        }

        /// <summary>
        /// The color temperature (value in Kelivn, -1 default value which means not used)
        /// </summary>
        public int Temp
        {
            get
            {
                return _temp;
            }
            set
            {
                _temp = value;
            }
        }

        public override void PrepareDataBody()
        {
            EventData = string.Empty;

            // Only values of zero or more are written; for example H=0.5, S=-1, V=1 gives
            // "|H=0.500|V=1.000".
            if (H >= 0)
                EventData += "|" + PrefixHue + "=" + H.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);

            if (S >= 0)
                EventData += "|" + PrefixSaturation + "=" + S.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);

            if (Temp >= 0)
                EventData += "|" + PrefixTemp + "=" + Temp.ToString();

            if (V >= 0)
                EventData += "|" + PrefixValue + "=" + V.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);

            base.PrepareDataBody();
        }

        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "colorDimmerChange");
            // The JSON payload always holds hue, saturation and value, even when they are -1, and
            // the temperature only when it is used.
            JsonData.Payload.Add("hue", Math.Round(H, 3));
            JsonData.Payload.Add("saturation", Math.Round(S, 3));
            JsonData.Payload.Add("value", Math.Round(V, 3));
            if (Temp >= 0) JsonData.Payload.Add("temperature", Temp);

            base.PrepareJson();
        }


        /// <summary>
        /// All parameters as string to compare events in most simple way
        /// </summary>
        public override string ParamsAsString
        {
            get
            {
                string str = base.ParamsAsString;

                if (H >= 0)
                {
                    str += "H=" + H.ToString("0.000") + ", ";
                }

                if (S >= 0)
                {
                    str += "S=" + S.ToString("0.000") + ", ";
                }

                if (Temp >= 0)
                {
                    str += "TEMP=" + Temp.ToString() + ", ";
                }

                if (V >= 0)
                {
                    str += "V=" + V.ToString("0.000");
                }

                return str;
            }
        }

        /// <summary>
        /// The description of the telegram type
        /// </summary>
        public override string TypeAsString
        {
            get
            {
                return "Event ColorDimmerChange";
            }
        }

        public override string Identifier
        {
            get
            {
                return base.Identifier + "_Dimmer";
            }
        }


        /// <summary>
        /// Check whether this is a color dimmer event
        /// </summary>
        public bool IsColorDimmer
        {
            get
            {
                // Always true for this class, which tells it apart from plain dimmer events behind
                // the shared IKissNetEventDimmer interface.
                return true;
            }
        }
    }
}
