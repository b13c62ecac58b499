/*
 * Represents an event reporting that a relay channel switched on or off, sent as ST=1 or ST=0
 * after the channel written by the base event telegram. It has a relay-specific Identifier so that
 * each relay channel can be told apart from other events of the same sender.
 */
using System;

namespace KissNetData.Event
{
    public class KissNetEventRelaisChange : KissNetEventTelegram
    {
        public const string Prefix = "LRCHG";
        protected const string PrefixState = "ST";

        private bool _state;

        public KissNetEventRelaisChange(string addressFrom, string addressTo, int channel, bool state) : 
            base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;
            State = state;
        }

        public KissNetEventRelaisChange(string data) : base(data)
        {
            try
            {
                string st = GetEventData(PrefixState);
                // ST is required; only "1" means on, and any other text means off.
                _state = (st == "1");
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetEventRelaisChange", e);
            }
        }

        public bool State
        {
            get => _state;
            set => _state = value;
        }

        public override void PrepareDataBody()
        {
            EventData = string.Empty;
            // EventData is rebuilt rather than appended to, because the base PrepareDataBody
            // prepends the channel to whatever EventData holds.
            EventData += $"|{PrefixState}={(State ? "1" : "0")}";
            base.PrepareDataBody();
        }

        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "relayChange");
            JsonData.Payload.Add("state", State);
            base.PrepareJson();
        }

        public override string ParamsAsString => base.ParamsAsString + ("State=" + State);

        public override string TypeAsString => "Event RelaisChange";

        /// <summary>
        /// For sender A and channel 2 this gives "A_2_Relais".
        /// </summary>
        public override string Identifier => base.Identifier + "_Relais";
    }
}
