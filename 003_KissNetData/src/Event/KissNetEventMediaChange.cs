using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventMediaChange" />
    /// </summary>
    public class KissNetEventMediaChange : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "MECHG";

        /// <summary>
        /// State is required. P1 to P3 are optional free-text parameters and are omitted when
        /// empty.
        /// </summary>
        protected const String PrefixState = "ST";
        protected const String PrefixP1 = "P1";
        protected const String PrefixP2 = "P2";
        protected const String PrefixP3 = "P3";

        /// <summary>
        /// Defines the _state
        /// </summary>
        private Enums.MediaState _state;

        /// <summary>
        /// Defines the _p1
        /// </summary>
        private string _p1;

        /// <summary>
        /// Defines the _p2
        /// </summary>
        private string _p2;

        /// <summary>
        /// Defines the _p3
        /// </summary>
        private string _p3;

        /// <summary>
        /// The P parameters default to null, and null or empty ones are left out of the body.
        /// </summary>
        public KissNetEventMediaChange(
            string addressFrom, string addressTo,
            Int32 channel,
            Enums.MediaState state,
            string p1 = null, string p2 = null, string p3 = null)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;

            State = state;
            P1 = p1;
            P2 = p2;
            P3 = p3;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventMediaChange"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventMediaChange(string data)
            : base(data)
        {
            try
            {
                // A missing ST key throws and fails the whole construction. Conversion of the
                // state text is left to Enums.MediaStateFromString.
                string state = GetEventData(PrefixState);
                _state = Enums.MediaStateFromString(state);

                // HasEventData guards each optional field, so absent parameters stay null instead
                // of throwing.
                if (HasEventData(PrefixP1))
                {
                    _p1 = GetEventData(PrefixP1);
                }

                if (HasEventData(PrefixP2))
                {
                    _p2 = GetEventData(PrefixP2);
                }

                if (HasEventData(PrefixP3))
                {
                    _p3 = GetEventData(PrefixP3);
                }
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventMediaChange), ex);
            }
        }

        /// <summary>
        /// Gets or sets the State
        /// </summary>
        public Enums.MediaState State
        {
            get => _state;
            set => _state = value;
        }

        /// <summary>
        /// Gets or sets the P1
        /// </summary>
        public string P1
        {
            get => _p1;
            set => _p1 = value;
        }

        /// <summary>
        /// Gets or sets the P2
        /// </summary>
        public string P2
        {
            get => _p2;
            set => _p2 = value;
        }

        /// <summary>
        /// Gets or sets the P3
        /// </summary>
        public string P3
        {
            get => _p3;
            set => _p3 = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = String.Empty;
            // State is written through Enums.MediaStateToString, the counterpart of the parser
            // used in the constructor.
            EventData += SEPARATOR + PrefixState + KEYVAL + Enums.MediaStateToString(State);

            // Empty parameters are skipped. An empty P1 therefore reads back as null, not as an
            // empty string.
            if (!String.IsNullOrEmpty(P1))
            {
                EventData += SEPARATOR + PrefixP1 + KEYVAL + P1;
            }

            if (!String.IsNullOrEmpty(P2))
            {
                EventData += SEPARATOR + PrefixP2 + KEYVAL + P2;
            }

            if (!String.IsNullOrEmpty(P3))
            {
                EventData += SEPARATOR + PrefixP3 + KEYVAL + P3;
            }

            // There is no PrepareJson override, so JSON output for this event comes from the base
            // only.
            base.PrepareDataBody();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString
        {
            get
            {
                string paramsAsString = base.ParamsAsString;
                // Uses the enum name, which may differ from the wire text produced by
                // MediaStateToString.
                paramsAsString += "State=" + State.ToString() + ", ";

                if (!String.IsNullOrEmpty(P1))
                {
                    paramsAsString += "P1=" + P1 + ", ";
                }

                if (!String.IsNullOrEmpty(P2))
                {
                    paramsAsString += "P2=" + P2 + ", ";
                }

                if (!String.IsNullOrEmpty(P3))
                {
                    paramsAsString += "P3=" + P3 + ", ";
                }
                // Each part ends with ", ", so the result always has a trailing separator.
                return paramsAsString;
            }
        }

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event MediaChange";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_MediaTube";
    }
}
