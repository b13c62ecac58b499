/*
 * Represents a hello event in which a node announces its IP, a description and whether it is the
 * master. Each field is optional on the wire: the IP and description are sent only when they are
 * not blank, and MASTER is sent only when the node is the master. The same rules apply to the JSON
 * payload and ParamsAsString. When a key is missing on receipt, the field keeps its default of ""
 * or false.
 */
using System;

namespace KissNetData.Event
{
    public class KissNetEventHello : KissNetEventTelegram
    {
        public const string Prefix = "YHELO";
        protected const string PrefixIp = "IP";
        protected const string PrefixDesc = "DESC";
        protected const string PrefixMaster = "MASTER";

        private bool _isMaster;
        /// <summary>
        /// These default to "" so the blank checks in PrepareDataBody and PrepareJson treat a
        /// missing value as absent.
        /// </summary>
        private string _ip = "";
        private string _desc = "";

        public KissNetEventHello(string addressFrom, string addressTo, string ip = "", string desc = "", bool isMaster = false) : 
            base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Ip = ip;
            Desc = desc;
            IsMaster = isMaster;
        }

        public KissNetEventHello(string data) : base(data)
        {
            try
            {
                if (HasEventData(PrefixIp)) Ip = GetEventData(PrefixIp);
                if (HasEventData(PrefixDesc)) Desc = GetEventData(PrefixDesc);
                if (HasEventData(PrefixMaster))
                {
                    string masterFlag = GetEventData(PrefixMaster);
                    // Only the exact text "1" makes the node master; any other value, such as
                    // "true", counts as false.
                    IsMaster = (masterFlag == "1");
                }
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetEventHelloChange", e);
            }
        }

        public string Ip
        {
            get => _ip;
            set => _ip = value;
        }

        public string Desc
        {
            get => _desc;
            set => _desc = value;
        }

        public bool IsMaster
        {
            get => _isMaster;
            set => _isMaster = value;
        }

        public override void PrepareDataBody()
        {
            EventData = string.Empty;
            if (!string.IsNullOrWhiteSpace(Ip)) EventData += $"|{PrefixIp}={Ip}";
            if (!string.IsNullOrWhiteSpace(Desc)) EventData += $"|{PrefixDesc}={Desc}";
            // MASTER=0 is never written, so a non-master node is recognised by the key being
            // absent.
            if (IsMaster) EventData += $"|{PrefixMaster}={(IsMaster ? "1" : "0")}";
            base.PrepareDataBody();
        }

        /// <summary>
        /// The subtype header and the optional fields are added before the base call, which then
        /// adds the channel, description and the "event" type.
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "hello");
            if (!string.IsNullOrWhiteSpace(Ip)) JsonData.Payload.Add("ip", Ip);
            if (!string.IsNullOrWhiteSpace(Desc)) JsonData.Payload.Add("desc", Desc);
            if (IsMaster) JsonData.Payload.Add("isMaster", IsMaster);
            base.PrepareJson();
        }

        public override string ParamsAsString
        {
            get
            {
                string res = base.ParamsAsString;
                if (!string.IsNullOrWhiteSpace(Ip)) res += ", Ip=" + Ip;
                if (!string.IsNullOrWhiteSpace(Desc)) res += ", Desc=" + Desc;
                if (IsMaster) res += ", IsMaster=" + IsMaster;
                return res;
            }
        }

        public override string TypeAsString => "Event Hello";
    }
}
