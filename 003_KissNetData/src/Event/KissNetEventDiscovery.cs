using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventDiscovery" />
    /// </summary>
    public class KissNetEventDiscovery : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "DISCO";

        /// <summary>
        /// The discovery payload travels as one raw JSON string under key "J".
        /// </summary>
        protected const String PrefixJson = "J";

        /// <summary>
        /// Defines the _discoveredData
        /// </summary>
        private string _discoveredData;

        /// <summary>
        /// No channel is set: discovery describes a device, not a channel.
        /// </summary>
        public KissNetEventDiscovery(
            string addressFrom, string addressTo,
            string discoveredData)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;

            // Expected to be a JSON object; PrepareJson deserializes it into a dictionary.
            DiscoveredData = discoveredData;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventDiscovery"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventDiscovery(string data)
            : base(data)
        {
            try
            {
                // Stored verbatim. Content is not checked here but when PrepareJson runs.
                DiscoveredData = GetEventData(PrefixJson);
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventDiscovery), ex);
            }
        }

        /// <summary>
        /// Gets or sets the DiscoveredData
        /// </summary>
        public string DiscoveredData
        {
            get => _discoveredData;
            set => _discoveredData = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = String.Empty;
            // If the raw JSON contains the body separator, it could cut into neighbouring fields;
            // it is appended unescaped.
            EventData += SEPARATOR + PrefixJson + KEYVAL + DiscoveredData;

            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "discovery");

            // Replaces the payload instead of adding to it, so the discovered JSON object becomes
            // the whole payload. Text that is not a JSON object throws a Newtonsoft exception
            // here.
            JsonData.Payload = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(DiscoveredData);

            base.PrepareJson();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString => base.ParamsAsString + "DiscoveryData=" + DiscoveredData;

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event Discovery";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Discovery";
    }
}
