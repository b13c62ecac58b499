/*
 * Command telegram that moves one shutter channel, sent as ASSET with a CMD parameter. For the HL
 * command only, it also sends a height in H and a lamella position in L. Both values use -1 to
 * mean "not given": as the constructor default, and when parsing finds them missing or unreadable.
 * Numbers are written in invariant culture: with three decimals in the text body, and rounded to
 * three places in JSON.
 */
using System.Globalization;

namespace KissNetData.Command
{
    public class KissNetCommandShutterSet : KissNetCommandTelegram
    {
        public const string Prefix = "ASSET";

        // specific params
        public const string CommandUp = "UP";
        public const string CommandDown = "DN";
        public const string CommandStop = "ST";
        public const string CommandTiltUp = "TU";
        public const string CommandTiltDown = "TD";
        /// <summary>
        /// Only this command adds the H and L parameters to the body, the JSON and the display
        /// text.
        /// </summary>
        public const string CommandHeightLamPos = "HL";

        protected const string PrefixCommand = "CMD";
        protected const string PrefixHeight = "H";
        protected const string PrefixLamPos = "L";

        // properties
        private string _command;
        /// <summary>
        /// -1 means no value; it stays so unless a constructor or parse sets it.
        /// </summary>
        private float _height = -1;
        private float _lamPos = -1;

        public KissNetCommandShutterSet(string addressFrom, string addressTo, int channel, string command,
            float height = -1, float lamPos = -1) : base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            Command = command;
            Height = height;
            LamPos = lamPos;
        }

        public KissNetCommandShutterSet(string data) : base(data)
        {
            try
            {
                _command = GetCommandData(PrefixCommand);
                // H and L are optional. An unreadable value is reset to -1, because a failed
                // TryParse would otherwise leave 0.
                if (HasCommandData(PrefixHeight))
                {
                    if (!float.TryParse(GetCommandData(PrefixHeight), NumberStyles.Any, CultureInfo.InvariantCulture,
                        out _height))
                    {
                        _height = -1;
                    }
                }
                if (HasCommandData(PrefixLamPos))
                {
                    if (!float.TryParse(GetCommandData(PrefixLamPos), NumberStyles.Any, CultureInfo.InvariantCulture,
                        out _lamPos))
                    {
                        _lamPos = -1;
                    }
                }
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandShutterSet", e);
            }
        }

        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }

        public float Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float LamPos
        {
            get { return _lamPos; }
            set { _lamPos = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixCommand + "=" + Command;
            // Compared with ==, so the match is exact and case-sensitive; a command of "hl" sends
            // no height or position. For example, HL with height 0.5 and position 0.25 on channel
            // 1 gives "|ASSET|CH=1|CMD=HL|H=0.500|L=0.250".
            if (Command == CommandHeightLamPos)
            {
                // When the command is HL, a height still at -1 is written anyway, as "-1.000".
                CommandData += "|" + PrefixHeight + "=" + Height.ToString("0.000", CultureInfo.InvariantCulture);
                CommandData += "|" + PrefixLamPos + "=" + LamPos.ToString("0.000", CultureInfo.InvariantCulture);
            }
            base.PrepareDataBody();
        }

        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "shutterSet");
            JsonData.Payload.Add("command", Command);
            if (Command == CommandHeightLamPos)
            {
                // Rounded on the value widened to double, so 0.2567 becomes 0.257.
                JsonData.Payload.Add("height", System.Math.Round(Height, 3));
                JsonData.Payload.Add("lamPos", System.Math.Round(LamPos, 3));
            }
            base.PrepareJson();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += "Command=" + Command + ", ";
                if (Command == CommandHeightLamPos)
                {
                    result += "Height=" + Height.ToString("0.000") + ", ";
                    result += "LamPos=" + LamPos.ToString("0.000");
                }
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command ShutterSet"; }
        }
    }
}
