using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventCameraChange" />
    /// </summary>
    public class KissNetEventCameraChange : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "SVCHG";

        /// <summary>
        /// The camera state travels as free text under "ST" and is not mapped to an enum.
        /// </summary>
        protected const String PrefixState = "ST";

        /// <summary>
        /// Defines the _state
        /// </summary>
        private string _state;

        /// <summary>
        /// Builds an outgoing camera state change; state is stored as given.
        /// </summary>
        public KissNetEventCameraChange(
            string addressFrom, string addressTo,
            Int32 channel,
            string state)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;

            State = state;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventCameraChange"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventCameraChange(string data)
            : base(data)
        {
            try
            {
                // A missing ST key throws and fails construction.
                _state = GetEventData(PrefixState);
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventCameraChange), ex);
            }
        }

        /// <summary>
        /// Gets or sets the State
        /// </summary>
        public string State
        {
            // The getter turns null into empty and stores it, so State is never null when read and
            // the body and JSON always carry a string.
            get => _state ?? (_state = String.Empty);
            set => _state = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = String.Empty;
            // Thanks to the getter, a null state is written as an empty field.
            EventData += SEPARATOR + PrefixState + KEYVAL + State;

            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "cameraChange");
            JsonData.Payload.Add("state", State);

            base.PrepareJson();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString => base.ParamsAsString + "State=" + State;

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event CameraChange";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Camera";

    }
}
