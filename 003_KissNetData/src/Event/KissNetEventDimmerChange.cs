using System;
using System.Globalization;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventDimmerChange" />
    /// </summary>
    public class KissNetEventDimmerChange : KissNetEventTelegram, IKissNetEventDimmer
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "LDCHG";

        /// <summary>
        /// Key of the single field in the pipe-delimited body; the parsing constructor and
        /// PrepareDataBody must use the same key.
        /// </summary>
        protected const String PrefixValue = "V";

        /// <summary>
        /// Defines the _value
        /// </summary>
        private Single _value;

        /// <summary>
        /// Builds an outgoing dimmer change. The integer level is stored as a Single, so Value can
        /// later hold fractions.
        /// </summary>
        public KissNetEventDimmerChange(
            string addressFrom, string addressTo,
            Int32 channel,
            Int32 value)
            : base(addressFrom, addressTo)
        {
            // EventCode must be set here because this constructor does not parse a body that could
            // supply it.
            EventCode = Prefix;
            Channel = channel;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventDimmerChange"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventDimmerChange(string data)
            : base(data)
        {
            try
            {
                // A missing or unparsable value leaves _value at 0, because TryParse writes 0 on
                // failure. Only exceptions from GetEventData reach the catch block.
                Single.TryParse(GetEventData(PrefixValue), NumberStyles.Any, CultureInfo.InvariantCulture, out _value);
            }
            catch (Exception ex)
            {
                // Wraps any parse failure so callers only need to handle KissNetException.
                throw new KissNetException("Unable to create " + nameof(KissNetEventDimmerChange), ex);
            }
        }

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        public Single Value
        {
            get => _value;
            set => _value = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            // Clearing the body first keeps repeated calls from appending the field twice.
            EventData = String.Empty;
            // Writes exactly three decimals in invariant culture, so 42.5 becomes "42.500" and the
            // constructor can read it back on any locale.
            EventData += SEPARATOR + PrefixValue + KEYVAL + Value.ToString("0.000", CultureInfo.InvariantCulture);

            // The base call runs last so it sees the finished body.
            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "dimmerChange");

            // Rounds to three decimals to match the text form, so 0.12345 is sent as 0.123.
            JsonData.Payload.Add("value", Math.Round(Value, 3));

            base.PrepareJson();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString => base.ParamsAsString + "Value=" + Value.ToString("0.000");

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event DimmerChange";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Dimmer";

        /// <summary>
        /// Needed by IKissNetEventDimmer; this event type always reports a plain, non-colour
        /// dimmer.
        /// </summary>
        public Boolean IsColorDimmer => false;
    }
}
