using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventSystemInfo" />
    /// </summary>
    public class KissNetEventSystemInfo : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "YINFO";

        /// <summary>
        /// "T" names the kind of information and "V" carries its text value.
        /// </summary>
        protected const String PrefixInfoType = "T";
        protected const String PrefixInfoValue = "V";

        /// <summary>
        /// Defines the _infoType
        /// </summary>
        private string _infoType;

        /// <summary>
        /// Defines the _infoValue
        /// </summary>
        private string _infoValue;

        /// <summary>
        /// Builds an outgoing system info notice. No channel is set.
        /// </summary>
        public KissNetEventSystemInfo(
            string addressFrom, string addressTo,
            string type,
            string value)
            : base(addressFrom, addressTo)
        {
            // This path has no data to parse, so EventCode is assigned here.
            EventCode = Prefix;

            InfoType = type;
            InfoValue = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventSystemInfo"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventSystemInfo(string data)
            : base(data)
        {
            try
            {
                // Both keys are required; a missing one fails construction.
                InfoType = GetEventData(PrefixInfoType);
                InfoValue = GetEventData(PrefixInfoValue);
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventSystemInfo), ex);
            }
        }

        /// <summary>
        /// Gets or sets the InfoType
        /// </summary>
        public string InfoType
        {
            get => _infoType;
            set => _infoType = value;
        }

        /// <summary>
        /// Gets or sets the InfoValue
        /// </summary>
        public string InfoValue
        {
            get => _infoValue;
            set => _infoValue = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = String.Empty;
            // Type is written before value.
            EventData += SEPARATOR + PrefixInfoType + KEYVAL + InfoType;
            EventData += SEPARATOR + PrefixInfoValue + KEYVAL + InfoValue;

            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "systemInfo");

            // The info type goes in the payload under the shared JSON_PREFIX_TYPE key, while the
            // subtype in the header stays "systemInfo".
            JsonData.Payload.Add(JSON_PREFIX_TYPE, InfoType);
            JsonData.Payload.Add("value", InfoValue);

            base.PrepareJson();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString
        {
            get
            {
                string paramAsString = base.ParamsAsString;
                paramAsString += "Type=" + InfoType + ", Value=" + InfoValue;
                return paramAsString;
            }
        }

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event SystemInfo";
    }
}
