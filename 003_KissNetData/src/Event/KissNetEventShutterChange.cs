/*
 * Represents a shutter change event telegram that carries a command string and, optionally, a
 * Height and a LamPos value. It converts that event between the text telegram, JSON and log text.
 * One constructor builds the event from values for sending, and the other lets the base class
 * parse a received telegram and then reads the CMD, H and L keys. Height and LamPos use -1 to mean
 * "not given", and every output path checks only Height >= 0 to decide whether both numbers are
 * written. Each Prepare method fills in this class's part first and then calls the base version.
 */
using System;
using System.Globalization;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventShutterChange" />
    /// </summary>
    public class KissNetEventShutterChange : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "ASCHG";

        /// <summary>
        /// These are values the Command property can carry, but the class writes Command exactly as
        /// given and never checks it against them.
        /// </summary>
        public const String CommandUp = "UP";
        public const String CommandDown = "DN";
        public const String CommandStop = "ST";

        public const String CommandTiltUp = "TU";
        public const String CommandTiltDown = "TD";

        public const String CommandHeightLamPos = "HL";

        /// <summary>
        /// CMD is read unconditionally when parsing, while H and L are read only when the telegram
        /// contains them.
        /// </summary>
        protected const String PrefixCommand = "CMD";
        protected const String PrefixHeight = "H";
        protected const String PrefixLamPos = "L";

        /// <summary>
        /// Defines the _command
        /// </summary>
        private String _command;

        /// <summary>
        /// Defines the _height
        /// </summary>
        private Single _height = -1.0f;

        /// <summary>
        /// Defines the _lamPos
        /// </summary>
        private Single _lamPos = -1.0f;

        /// <summary>
        /// Height and LamPos default to -1, which the output methods treat as no position, so a
        /// plain command such as CommandStop needs no numbers.
        /// </summary>
        public KissNetEventShutterChange(
            string addressFrom, string addressTo,
            Int32 channel,
            string command,
            Single height = -1.0f,
            Single lamPos = -1.0f)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;

            Command = command;
            Height = height;
            LamPos = lamPos;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventShutterChange"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventShutterChange(string data)
            : base(data)
        {
            try
            {
                _command = GetEventData(PrefixCommand);

                // Single.TryParse sets the out field to 0 when it fails, so the reset is needed:
                // without it an unreadable H would become height 0, a usable position, instead of
                // -1. When H is absent, the field keeps its initializer value of -1.
                if (HasEventData(PrefixHeight) &&
                    !Single.TryParse(GetEventData(PrefixHeight), NumberStyles.Any, CultureInfo.InvariantCulture, out _height))
                {
                    _height = -1.0f;
                }

                // L is handled the same way: a missing key leaves -1, and a failed parse is turned
                // back from 0 into -1.
                if (HasEventData(PrefixLamPos) &&
                    !Single.TryParse(GetEventData(PrefixLamPos), NumberStyles.Any, CultureInfo.InvariantCulture, out _lamPos))
                {
                    _lamPos = -1.0f;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the fields is rethrown as KissNetException, with the
                // original exception kept as the inner exception.
                throw new KissNetException("Unable to create " + nameof(KissNetEventShutterChange), ex);
            }
        }

        /// <summary>
        /// Gets or sets the Command
        /// </summary>
        public String Command
        {
            get => _command;
            set => _command = value;
        }

        /// <summary>
        /// Gets or sets the Height
        /// </summary>
        public Single Height
        {
            get => _height;
            set => _height = value;
        }

        /// <summary>
        /// Gets or sets the LamPos
        /// </summary>
        public Single LamPos
        {
            get => _lamPos;
            set => _lamPos = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            EventData = String.Empty;
            EventData += SEPARATOR + PrefixCommand + KEYVAL + Command;

            // Height alone decides whether both positions are written. With Height 0.5 and LamPos
            // 0.25 the body gets CMD, then H with 0.500 and L with 0.250. With Height -1 only CMD
            // is written, and LamPos is written whenever Height is, even if LamPos is -1. The
            // invariant culture keeps a dot as the decimal separator on any machine.
            if (Height >= 0.0f)
            {
                EventData += SEPARATOR + PrefixHeight + KEYVAL + Height.ToString("0.000", CultureInfo.InvariantCulture);
                EventData += SEPARATOR + PrefixLamPos + KEYVAL + LamPos.ToString("0.000", CultureInfo.InvariantCulture);
            }

            // The base call comes after EventData is filled, so the base class sees this class's
            // body.
            base.PrepareDataBody();
        }

        /// <summary>
        /// The PrepareJson
        /// </summary>
        public override void PrepareJson()
        {
            JsonData.Header.Add(JSON_PREFIX_SUBTYPE, "shutterChange");

            JsonData.Payload.Add("command", Command);

            if (Height >= 0.0f)
            {
                // Rounding to three places matches the three "0.000" digits used in the text
                // telegram.
                JsonData.Payload.Add("height", Math.Round(Height, 3));
                JsonData.Payload.Add("lamPos", Math.Round(LamPos, 3));
            }

            base.PrepareJson();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString
        {
            get
            {
                String paramAsString = base.ParamsAsString;
                paramAsString += "Command=" + Command + ", ";

                if (Height >= 0.0f)
                {
                    // These ToString calls pass no culture, so the log text uses the current
                    // culture's decimal separator, unlike the telegram body.
                    paramAsString += "Height=" + Height.ToString("0.000") + ", ";
                    paramAsString += "LamPos=" + LamPos.ToString("0.000");
                }

                return paramAsString;
            }
        }

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event ShutterChange";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => base.Identifier + "_Shutter";

    }
}
