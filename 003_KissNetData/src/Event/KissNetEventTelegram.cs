/*
 * Acts as the base for event telegrams. It parses the body into an event code and a dictionary of
 * name=value pairs that subclasses query by key, ignoring letter case. On receipt, the constructor
 * takes the code, parses the rest, and reads the common CH and DESC keys before the subclass
 * constructor reads its own. On sending, each subclass fills EventData and then calls this
 * PrepareDataBody, which prepends the channel and appends the description. PrepareJson follows the
 * same pattern, with subclasses adding their fields before calling the base method.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace KissNetData.Event
{
    public class KissNetEventTelegram : KissNetTelegram
    {
        public const string Prefix = "E";
        protected const string PrefixChannel = "CH";
        protected const string PrefixDesc = "DESC";
        protected const int EventCodeLength = 5;

        private string _eventCode;
        private string _eventData;
        private string _description;

        private Dictionary<string, string> _eventDataDict = new Dictionary<string, string>();

        /// <summary>
        /// Channel defaults to 1, and any value of 0 or less leaves the CH pair out of the body,
        /// the JSON header and ParamsAsString.
        /// </summary>
        private int _channel = 1;

        public KissNetEventTelegram(string addressFrom, string addressTo) : base(addressFrom, addressTo)
        {
            Type = Enums.TelegramType.Event;
        }

        public KissNetEventTelegram(string data) : base(data)
        {
            try
            {
                // The event code is the first value up to "|", and only the remainder of s is
                // parsed into pairs, so the code itself never becomes a key.
                string s = DataBody;
                EventCode = GetNextValue(ref s, "|", true);
                ParseEventData(s);

                // When CH is present but not a number, TryParse sets the channel to 0, which then
                // stops it from being written again.
                if (HasEventData(PrefixChannel)) int.TryParse(GetEventData(PrefixChannel), out _channel);
                if (HasEventData(PrefixDesc)) _description = GetEventData(PrefixDesc);
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetEvent", e);
            }
        }

        /// <summary>
        /// Category depends only on the first character of EventCode, so "LRCHG" is looked up by
        /// "L"; an empty code gives Unknown.
        /// </summary>
        public Enums.TelegramCategory Category => EventCode.Length >= 1 ? Enums.TelegramCategoryFromString(EventCode.Substring(0, 1)) : Enums.TelegramCategory.Unknown;

        public string EventCode
        {
            get => _eventCode;
            set => _eventCode = value;
        }

        public string EventData
        {
            get => _eventData;
            set => _eventData = value;
        }

        public int Channel
        {
            get => _channel;
            set => _channel = value;
        }

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        public override void PrepareDataBody()
        {
            DataBody = $"|{EventCode}";
            // For code LRCHG, channel 3 and EventData "|ST=1", DataBody becomes
            // "|LRCHG|CH=3|ST=1"; EventData itself now starts with the channel pair, which is why
            // subclasses rebuild it before each call.
            if (Channel > 0) EventData = $"|{PrefixChannel}={Channel}" + EventData;
            DataBody += EventData;
            if (!string.IsNullOrEmpty(Description)) DataBody += $"|{PrefixDesc}={Description}";
        }

        public override void PrepareJson()
        {
            if (Channel > 0) JsonData.Header.Add("channel", Channel);
            if (!string.IsNullOrEmpty(Description)) JsonData.Payload.Add("description", Description);

            JsonData.Header.Add(JSON_PREFIX_TYPE, "event");
            base.PrepareJson();
        }

        public override string ParamsAsString
        {
            get
            {
                string ret = base.ParamsAsString;
                if (Channel > 0) ret += "Channel=" + Channel + ", ";
                if (!string.IsNullOrEmpty(Description)) ret += "Desc=" + Description;
                return ret;
            }
        }

        /// <summary>
        /// For example, "|CH=2|ST=1" yields CH→2 and ST→1; blank pieces and pieces without "=" or
        /// starting with "=" are skipped, names and values are trimmed, and a repeated name keeps
        /// its last value. A value containing "|" would be cut at that character.
        /// </summary>
        private void ParseEventData(string eventData)
        {
            _eventData = eventData;
            _eventDataDict = new Dictionary<string, string>();
            if (string.IsNullOrWhiteSpace(_eventData)) return;

            string[] pairs = _eventData.Split(new[] { '|' });
            foreach (string pair in pairs)
            {
                if (string.IsNullOrWhiteSpace(pair)) continue;
                int idx = pair.IndexOf("=", StringComparison.Ordinal);
                if (idx <= 0) continue;

                string parName  = pair.Substring(0, idx).Trim();
                string parValue = pair.Substring(idx + 1).Trim();
                _eventDataDict[parName] = parValue;
            }
        }

        /// <summary>
        /// Keys are matched with current-culture case-insensitive comparison, so "ch" finds "CH";
        /// the lookup scans every key instead of using the dictionary hash.
        /// </summary>
        protected bool HasEventData(string key)
        {
            return _eventDataDict.Keys.Any(s => s.Equals(key, StringComparison.CurrentCultureIgnoreCase));
        }

        protected string GetEventData(string key)
        {
            // Throws for a missing key, so callers with optional keys check HasEventData first; if
            // two keys differ only in case, the first one found is returned.
            if (!HasEventData(key)) throw new KissNetException("Parameter " + key + " missing");
            return _eventDataDict.Keys.Where(s => s.Equals(key, StringComparison.CurrentCultureIgnoreCase)).Select(s => _eventDataDict[s]).FirstOrDefault();
        }

        /// <summary>
        /// Combines sender and channel, such as "A_1"; subclasses add suffixes to keep different
        /// event kinds apart.
        /// </summary>
        public virtual string Identifier => AddressFrom + "_" + Channel;
    }
}
