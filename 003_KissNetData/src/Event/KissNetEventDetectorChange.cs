using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventDetectorChange" />
    /// </summary>
    public class KissNetEventDetectorChange : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "SDCHG";

        /// <summary>
        /// "1" on the wire means detected; any other text means not detected.
        /// </summary>
        protected const String PrefixState = "ST";

        /// <summary>
        /// Defines the _state
        /// </summary>
        private Boolean _state;

        /// <summary>
        /// Builds an outgoing detector state.
        /// </summary>
        public KissNetEventDetectorChange(
            string addressFrom, string addressTo,
            Int32 channel,
            Boolean state)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;

            State = state;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventDetectorChange"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventDetectorChange(string data)
            : base(data)
        {
            try
            {
                string state = GetEventData(PrefixState);
                // Only the exact text "1" gives true; "true", "01" or whitespace give false
                // without an error.
                _state = state == "1";
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventDetectorChange), ex);
            }
        }

        /// <summary>
        /// Gets or sets the State
        /// </summary>
        public Boolean State
        {
            get => _state;
            set => _state = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = String.Empty;
            // Writes the same "1"/"0" form that the constructor reads.
            EventData += SEPARATOR + PrefixState + KEYVAL + (State ? "1" : "0");

            base.PrepareDataBody();
        }

        /// <summary>
        /// JSON carries a real boolean, unlike the text body.
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "detectorChange");
            // The state is sent as a JSON boolean rather than the "1"/"0" of the text form.
            JsonData.Payload.Add("state", State);

            base.PrepareJson();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString => base.ParamsAsString + "State=" + State.ToString();

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event DetectorChange";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Detector";
    }
}
