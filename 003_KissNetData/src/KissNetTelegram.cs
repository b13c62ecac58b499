using KissNetData.Answer;
using KissNetData.Command;
using KissNetData.Data;
using KissNetData.Event;
using KissNetData.RawData;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace KissNetData
{
    /// <summary>
    /// Base of every KISSnet telegram. A telegram is one line ended by '\r':
    /// "TYPE|ADDRESSFROM|ADDRESSTO|NUMBER" + DataBody + "|CRC", e.g. "C|AABBCCDDEEFF|001122334455|7|YECHO|T=abc|1F3A".
    /// TYPE is the prefix letter of the telegram class (C, E, Z, D, R), DataBody starts with '|' and
    /// CRC is the CRC-16 of everything before "|CRC" as four hex digits.
    /// </summary>
    public class KissNetTelegram
    {
        public const string SEPARATOR = "|";
        public const string KEYVAL = "=";
        public const string TERMINATOR = "\r";
        public const string JSON_PREFIX_TYPE = "telType";
        public const string JSON_PREFIX_SUBTYPE = "subType";

        private Enums.TelegramType _type;
        private string _addressFrom;
        private string _addressTo;
        private int _telegramNumber;
        private string _dataBody = string.Empty;
        private KissNetJsonData _jsonData = new KissNetJsonData();

        /// <summary>
        /// A telegram built from its addresses is a command until a subclass sets another type, so a
        /// command body can be set by hand (DataBody = "|YSCFG|CFG=Identify|V=0").
        /// </summary>
        public KissNetTelegram(string addressFrom, string addressTo)
        {
            _type = Enums.TelegramType.Command;
            _addressFrom = addressFrom;
            _addressTo = addressTo;
        }

        /// <summary>
        /// Parses one telegram; a wrong format, number or CRC throws a KissNetException.
        /// An unknown type letter gives the type Unknown.
        /// </summary>
        public KissNetTelegram(string data)
        {
            string line = (data ?? string.Empty).Trim('\r', '\n');
            int crcIndex = line.LastIndexOf(SEPARATOR, StringComparison.Ordinal);
            if (crcIndex <= 0) throw new KissNetException("Invalid KISSnet telegram " + line);

            string content = line.Substring(0, crcIndex);
            string crc = line.Substring(crcIndex + 1);
            if (!string.Equals(crc, CalculateCrc16(content).ToString("X4"), StringComparison.OrdinalIgnoreCase))
                throw new KissNetException("CRC error in KISSnet telegram " + line);

            string[] parts = content.Split(new[] { SEPARATOR }, 5, StringSplitOptions.None);
            if (parts.Length < 4 || parts[0].Length != 1 || !int.TryParse(parts[3], out _telegramNumber))
                throw new KissNetException("Invalid KISSnet telegram header " + line);

            _type = TypeFromPrefix(parts[0]);
            _addressFrom = parts[1];
            _addressTo = parts[2];
            _dataBody = parts.Length == 5 ? SEPARATOR + parts[4] : string.Empty;
        }

        public Enums.TelegramType Type
        {
            get => _type;
            set => _type = value;
        }

        public string AddressFrom
        {
            get => _addressFrom;
            set => _addressFrom = value;
        }

        public string AddressTo
        {
            get => _addressTo;
            set => _addressTo = value;
        }

        public int TelegramNumber
        {
            get => _telegramNumber;
            set => _telegramNumber = value;
        }

        /// <summary>
        /// The body after the header, starting with '|'. Subclasses fill it in PrepareDataBody.
        /// </summary>
        public string DataBody
        {
            get => _dataBody;
            set => _dataBody = value ?? string.Empty;
        }

        /// <summary>
        /// The whole telegram text built from the fields, CRC and terminator included.
        /// </summary>
        public string Data
        {
            get
            {
                string content = PrefixFromType(Type) + SEPARATOR + AddressFrom + SEPARATOR + AddressTo + SEPARATOR +
                                 TelegramNumber + DataBody;
                return content + SEPARATOR + CalculateCrc16(content).ToString("X4") + TERMINATOR;
            }
        }

        /// <summary>
        /// Header and payload filled by PrepareJson, in the form KissNetFactoryFromJson reads.
        /// </summary>
        public KissNetJsonData JsonData
        {
            get => _jsonData;
            set => _jsonData = value;
        }

        /// <summary>
        /// Writes the fields into DataBody; the base keeps the body as it is.
        /// </summary>
        public virtual void PrepareDataBody()
        {
        }

        /// <summary>
        /// Subclasses add their header and payload values and call the base last, which adds the
        /// addresses and the telegram number.
        /// </summary>
        public virtual void PrepareJson()
        {
            JsonData.Header["addressFrom"] = AddressFrom;
            JsonData.Header["addressTo"] = AddressTo;
            JsonData.Header["telegramNumber"] = TelegramNumber;
        }

        public virtual string ParamsAsString => "From=" + AddressFrom + ", To=" + AddressTo + ", Nr=" + TelegramNumber + ", ";

        public virtual string TypeAsString => "Telegram";

        /// <summary>
        /// Takes the value up to the next separator from s (a leading separator is skipped) and
        /// leaves the rest, starting with the separator, in s. A mandatory empty value throws.
        /// </summary>
        protected string GetNextValue(ref string s, string separator, bool mandatory = false)
        {
            string rest = (s ?? string.Empty);
            if (rest.StartsWith(separator, StringComparison.Ordinal)) rest = rest.Substring(separator.Length);

            int index = rest.IndexOf(separator, StringComparison.Ordinal);
            string value = index < 0 ? rest : rest.Substring(0, index);
            s = index < 0 ? string.Empty : rest.Substring(index);

            if (mandatory && string.IsNullOrEmpty(value)) throw new KissNetException("Value missing");
            return value;
        }

        /// <summary>
        /// True when s starts with "|name=" (or "name=").
        /// </summary>
        protected bool IsNextParam(string name, string s)
        {
            string rest = s ?? string.Empty;
            if (rest.StartsWith(SEPARATOR, StringComparison.Ordinal)) rest = rest.Substring(SEPARATOR.Length);
            return rest.StartsWith(name + KEYVAL, StringComparison.Ordinal);
        }

        /// <summary>
        /// Takes the value of the parameter name when it is the next one in s. Otherwise a
        /// mandatory parameter throws and an optional one gives an empty string and leaves s.
        /// </summary>
        protected string GetNextParam(string name, ref string s, bool mandatory = false)
        {
            if (!IsNextParam(name, s))
            {
                if (mandatory) throw new KissNetException("Parameter " + name + " missing");
                return string.Empty;
            }

            string value = GetNextValue(ref s, SEPARATOR);
            return value.Substring(name.Length + KEYVAL.Length);
        }

        /// <summary>
        /// CRC-16/CCITT-FALSE (polynomial 0x1021, initial value 0xFFFF, no reflection, no final XOR)
        /// over the UTF-8 bytes of the text; its check value for "123456789" is 0x29B1.
        /// </summary>
        public static ushort CalculateCrc16(string text)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(text ?? string.Empty))
            {
                crc ^= (ushort)(b << 8);
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }

        private static Enums.TelegramType TypeFromPrefix(string prefix)
        {
            switch (prefix)
            {
                case KissNetCommandTelegram.Prefix: return Enums.TelegramType.Command;
                case KissNetEventTelegram.Prefix: return Enums.TelegramType.Event;
                case KissNetAnswerTelegram.Prefix: return Enums.TelegramType.Answer;
                case KissNetDataTelegram.Prefix: return Enums.TelegramType.Data;
                case KissNetRawDataTelegram.Prefix: return Enums.TelegramType.RawData;
                default: return Enums.TelegramType.Unknown;
            }
        }

        private static string PrefixFromType(Enums.TelegramType type)
        {
            switch (type)
            {
                case Enums.TelegramType.Command: return KissNetCommandTelegram.Prefix;
                case Enums.TelegramType.Event: return KissNetEventTelegram.Prefix;
                case Enums.TelegramType.Answer: return KissNetAnswerTelegram.Prefix;
                case Enums.TelegramType.Data: return KissNetDataTelegram.Prefix;
                case Enums.TelegramType.RawData: return KissNetRawDataTelegram.Prefix;
                default: return "?";
            }
        }

        /// <summary>
        /// The JSON form of a telegram: "header" (telType, subType, channel, addresses, number) and
        /// "payload" (the values of the telegram).
        /// </summary>
        public class KissNetJsonData
        {
            [JsonProperty("header")]
            public Dictionary<string, object> Header { get; set; } = new Dictionary<string, object>();

            [JsonProperty("payload")]
            public Dictionary<string, object> Payload { get; set; } = new Dictionary<string, object>();
        }
    }
}
