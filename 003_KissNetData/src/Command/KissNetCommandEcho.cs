/*
 * Represents an echo command with optional text under the T key. When the text is null, empty or
 * whitespace, it is left out of both the body and ParamsAsString.
 */
using System;

namespace KissNetData.Command
{
    public class KissNetCommandEcho : KissNetCommandTelegram
    {
        public const string Prefix = "YECHO";
        protected const string PrefixText = "T";

        private string _t = "";

        public KissNetCommandEcho(string addressFrom, string addressTo) : base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Type = Enums.TelegramType.Command;
        }

        public KissNetCommandEcho(string addressFrom, string addressTo, string text) : base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Type = Enums.TelegramType.Command;
            T = text;
        }

        /// <summary>
        /// CommandCode is set again after parsing; when no T key is present, T keeps its default of
        /// "".
        /// </summary>
        public KissNetCommandEcho(string data) : base(data)
        {
            CommandCode = Prefix;
            if (HasCommandData(PrefixText)) T = GetCommandData(PrefixText);
        }

        public string T
        {
            get => _t;
            set => _t = value;
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            // Whitespace-only text is dropped, so it cannot be echoed back.
            if (!string.IsNullOrWhiteSpace(T)) CommandData += "|" + PrefixText + "=" + T;
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                string ret = base.ParamsAsString;
                if (!string.IsNullOrWhiteSpace(T)) ret += ", T=" + T;
                return ret;
            }
        }

        public override string TypeAsString => "Command Echo";
    }
}
