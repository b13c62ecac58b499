using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventSoftwareUpdate" />
    /// </summary>
    public class KissNetEventSoftwareUpdate : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "YUPDT";

        /// <summary>
        /// The event has no body fields: the event code alone is the whole notice.
        /// </summary>
        public KissNetEventSoftwareUpdate(
            string addressFrom, string addressTo)
            : base(addressFrom, addressTo)
        {
            // This event does not override PrepareDataBody, so the base body is sent as is.
            EventCode = Prefix;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventSoftwareUpdate"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventSoftwareUpdate(string data)
            : base(data)
        {

        }

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event SoftwareUpdate";
    }
}
