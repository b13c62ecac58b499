using System;
using System.Globalization;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventDirectorValueChange" />
    /// </summary>
    public class KissNetEventDirectorValueChange : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "BDCHG";

        /// <summary>
        /// "U" is a free-text unit and "V" a numeric value; both are read as required.
        /// </summary>
        protected const String PrefixUnit = "U";
        protected const String PrefixValue = "V";

        /// <summary>
        /// Defines the _unit
        /// </summary>
        private string _unit;

        /// <summary>
        /// Defines the _value
        /// </summary>
        private Single _value;

        /// <summary>
        /// Builds an outgoing measured-value change for a heating-controller channel.
        /// </summary>
        public KissNetEventDirectorValueChange(
            string addressFrom, string addressTo,
            Int32 channel,
            string unit,
            Single value)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;

            Unit = unit;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventDirectorValueChange"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventDirectorValueChange(string data)
            : base(data)
        {
            try
            {
                // A missing U or V throws and fails construction.
                _unit = GetEventData(PrefixUnit);
                // An unparsable value leaves _value at 0, because TryParse writes 0 on failure.
                Single.TryParse(GetEventData(PrefixValue), NumberStyles.Any, CultureInfo.InvariantCulture, out _value);
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventDirectorValueChange), ex);
            }
        }

        /// <summary>
        /// Gets or sets the Unit
        /// </summary>
        public string Unit
        {
            get => _unit;
            set => _unit = value;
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
            EventData = string.Empty;
            EventData += SEPARATOR + PrefixUnit + KEYVAL + Unit;
            // Written in invariant culture with no fixed decimals, unlike the dimmer and shutter
            // events. 21.5 becomes "21.5", and the parser reads it back on any locale.
            EventData += SEPARATOR + PrefixValue + KEYVAL + Value.ToString(CultureInfo.InvariantCulture);

            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "directorValueChange");

            JsonData.Payload.Add("unit", Unit);
            // The value goes unrounded into the JSON payload as a Single.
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
                String paramAsString = base.ParamsAsString;
                paramAsString = paramAsString + "Unit=" + Unit + ", Value=" + Value.ToString();
                return paramAsString;
            }
        }

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event DirectorValueChange";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Director";
    }
}
