/*
 * Base for all command telegrams. It keeps a command code, an optional channel and the raw command
 * data text. When parsing, it turns that text into a key/value table that subclasses query by
 * name. To send, subclasses build their parameters into CommandData and then call PrepareDataBody
 * here, which adds the channel and the code in front. Parsing runs the other way: the base(data)
 * constructor fills the table before a subclass constructor reads from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace KissNetData.Command
{
    public class KissNetCommandTelegram : KissNetTelegram
    {
        public const string Prefix = "C";
        protected const string PrefixChannel = "CH";
        /// <summary>
        /// Only codes of exactly this length yield a category, so "LRSET" gets one but "DEIB" does
        /// not.
        /// </summary>
        protected const int CommandCodeLength = 5;

        private string _commandCode;
        private string _commandData;
        private int _channel;

        /// <summary>
        /// Keys are stored as received, so case variants land in separate entries; the lookups
        /// below ignore case.
        /// </summary>
        private Dictionary<string, string> _commandDataDict = new Dictionary<string, string>();

        public KissNetCommandTelegram(string addressFrom, string addressTo) : base(addressFrom, addressTo)
        {
            Type = Enums.TelegramType.Command;
        }

        public KissNetCommandTelegram(string data) : base(data)
        {
            try
            {
                var s = DataBody;
                // The code is the first bar-separated item of the body; the rest of s is the
                // parameter list.
                CommandCode = GetNextValue(ref s, "|");
                ParseCommandData(s);

                if (HasCommandData(PrefixChannel))
                {
                    // A non-numeric CH leaves the channel at 0, which PrepareDataBody and
                    // PrepareJson treat as no channel.
                    int.TryParse(GetCommandData(PrefixChannel), out _channel);
                }
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommand", e);
            }
        }

        public Enums.TelegramCategory Category
        {
            get
            {
                if (CommandCode.Length == CommandCodeLength)
                {
                    // The first letter picks the category; for example, "LRSET" is looked up with
                    // "L". Enums decides what each letter means.
                    return Enums.TelegramCategoryFromString(CommandCode.Substring(0, 1));
                }
                return Enums.TelegramCategory.Unknown;
            }
        }

        public string CommandCode
        {
            get { return _commandCode; }
            set { _commandCode = value; }
        }

        public string CommandData
        {
            get { return _commandData; }
            set { _commandData = value; }
        }
        
        public int Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        public override void PrepareDataBody()
        {
            // A channel of 0 or below writes no CH. CH goes before the subclass parameters, so
            // channel 2 and data "|ST=1" give "|LRSET|CH=2|ST=1". Subclasses rebuild CommandData
            // from empty first, so the prefix is added once per build.
            if (Channel > 0)
            {
                CommandData = "|" + PrefixChannel + "=" + Channel + CommandData; 
            }
            DataBody = "|" + CommandCode + CommandData;
        }

        public override void PrepareJson()
        {
            if (Channel > 0)
            {
                JsonData.Header.Add("channel", Channel);
            }
            JsonData.Header.Add(JSON_PREFIX_TYPE, "command");
            base.PrepareJson();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                if (Channel > 0)
                {
                    result += "Channel=" + Channel + ", ";
                }
                return result;
            }
        }

        private void ParseCommandData(string commandData)
        {
            // Kept as received, so CommandData on a parsed telegram shows the raw parameter text.
            _commandData = commandData;
            _commandDataDict = new Dictionary<string, string>();

            if (string.IsNullOrWhiteSpace(_commandData))
            {
                return;
            }

            foreach (var pair in _commandData.Split('|'))
            {
                if (!string.IsNullOrWhiteSpace(pair))
                {
                    var index = pair.IndexOf("=", StringComparison.Ordinal);
                    // Splits at the first '=', so values may contain '='. An item with no '=' or
                    // with an empty key, such as "=x", is skipped. A repeated key keeps its last
                    // value.
                    if (index > 0)
                    {
                        var key = pair.Substring(0, index).Trim();
                        var value = pair.Substring(index + 1).Trim();
                        _commandDataDict[key] = value;
                    }
                }
            }
        }

        protected bool HasCommandData(string key)
        {
            // Compares with the current culture and ignores case, so "ch" finds "CH".
            return _commandDataDict.Keys.Any(s => s.Equals(key, StringComparison.CurrentCultureIgnoreCase));
        }


        protected string GetCommandData(string key)
        {
            if (!HasCommandData(key))
            {
                // Required parameters fail here with the key in the message. Callers guard
                // optional ones with HasCommandData first.
                throw new KissNetException("Parameter " + key + " missing");
            }
            // If several keys differ only in case, the first in the dictionary's enumeration order
            // wins.
            return _commandDataDict.Keys.Where(s => s.Equals(key, StringComparison.CurrentCultureIgnoreCase))
                .Select(s => _commandDataDict[s]).FirstOrDefault();
        }
    }
}
