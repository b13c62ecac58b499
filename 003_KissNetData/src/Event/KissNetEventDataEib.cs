using System;
using System.Linq;

namespace KissNetData.Event
{
    /// <summary>
    /// This telegram is defining a raw data container to transmit raw-data from an EIB-Bus based device to KissNET server, client or gateway
    /// Either direction is allowed and must be allowed by processes which are sending or receiving telegrams
    /// It could be a command or a event that should be sendd and decoded between different endpoints
    /// The content of the EIB based telegram shouldn't be decoded by the KissNet service.
    /// </summary>
    public class KissNetEventDataEib : KissNetEventTelegram
    {
        /// <summary>
        /// Prefix of this telegram
        /// </summary>
        public new const string Prefix = "DEIB";

        /// <summary>
        /// Prefix for the from address
        /// </summary>
        protected const string PrefixEibAddressFrom = "EAF";

        /// <summary>
        /// Prefix for the to address
        /// </summary>
        protected const string PrefixEibAddressTo = "EAT";

        /// <summary>
        /// Prefix for the data
        /// </summary>
        protected const string PrefixEibData = "D";

        private string _eibAddressFrom;
        private string _eibAddressTo;
        private string _eibData;

        /// <summary>
        /// Construct an datta eib event telegram
        /// </summary>
        /// <param name="addressFrom">The transport layer address from</param>
        /// <param name="addressTo">The transport layer address to</param>
        /// <param name="eibAddressFrom">The eib address from</param>
        /// <param name="eibAddressTo">The eib address to</param>
        /// <param name="eibData">The eib data</param>
        public KissNetEventDataEib(string addressFrom, string addressTo, string eibAddressFrom, string eibAddressTo, string eibData)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            // The EIB telegram has no channel, so it is fixed at 0.
            Channel = 0; //Not supported in this telegram
            EibAddressFrom = eibAddressFrom;
            EibAddressTo = eibAddressTo;
            EibData = eibData;

            //EventData will initialized in PrepareDataBody
        }

        /// <summary>
        /// Create KissNetEventDataEib based on a string
        /// </summary>
        /// <param name="data"></param>
        public KissNetEventDataEib(string data)
            : base(data)
        {
            try
            {
                // The values are read in the order EAF, EAT, D, which is the order PrepareDataBody
                // writes them.
                _eibAddressFrom = GetEventData(PrefixEibAddressFrom);
                _eibAddressTo = GetEventData(PrefixEibAddressTo);
                _eibData = GetEventData(PrefixEibData);
            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create KissNetEventEibData", ex);
            }
        }

        /// <summary>
        /// The eib address from
        /// </summary>
        public string EibAddressFrom
        {
            get
            {
                return _eibAddressFrom;
            }
            set
            {
                _eibAddressFrom = value;
            }
        }

        /// <summary>
        /// The eib address to
        /// </summary>
        public string EibAddressTo
        {
            get
            {
                return _eibAddressTo;
            }
            set
            {
                _eibAddressTo = value;
            }
        }

        /// <summary>
        /// The eib device id or groupaddress
        /// </summary>
        public string EibData
        {
            get
            {
                return _eibData;
            }
            set
            {
                _eibData = value;
            }
        }

        /// <summary>
        /// EventData has to be filled before base.PrepareDataBody builds the final body from it.
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = string.Empty;

            EventData += "|" + PrefixEibAddressFrom + "=" + EibAddressFrom;
            EventData += "|" + PrefixEibAddressTo + "=" + EibAddressTo;
            EventData += "|" + PrefixEibData + "=" + EibData;

            base.PrepareDataBody();
        }

        /// <summary>
        /// All parameters as string to compare events in most simple way
        /// </summary>
        public override string ParamsAsString
        {
            get
            {
                // Here no ", " comes between the base string and the first field, so the output
                // depends on how the base string ends.
                return base.ParamsAsString + "eibAddressFrom=" + EibAddressFrom + ", " + "eibAddressTo=" + EibAddressTo + ", " + "eibData=" + EibData;
            }
        }


        /// <summary>
        /// The description of the telegram type
        /// </summary>
        public override string TypeAsString
        {
            get
            {
                return "Event EibData";
            }
        }
    }
}
