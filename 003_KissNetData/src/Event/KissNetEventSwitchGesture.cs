using System;

namespace KissNetData.Event
{
    /// <summary>
    /// Defines the <see cref="KissNetEventSwitchGesture" />
    /// </summary>
    public class KissNetEventSwitchGesture : KissNetEventTelegram
    {
        /// <summary>
        /// Defines the Prefix
        /// </summary>
        public const String Prefix = "SSGES";

        /// <summary>
        /// The gesture travels as one string under "ST", either "ClickMode" alone or
        /// "Gesture;Detail".
        /// </summary>
        protected const String PrefixGesture = "ST";
        /// <summary>
        /// Separator between the gesture name and its click mode or angle.
        /// </summary>
        protected const String GestureSeperator = ";";

        /// <summary>
        /// Optional debug text; when present it appears only in ParamsAsString.
        /// </summary>
        protected const String PrefixDebug = "DEBUG";

        /// <summary>
        /// Defines the _gestureAsString
        /// </summary>
        private string _gestureAsString;

        /// <summary>
        /// Defines the _switchGesture
        /// </summary>
        private Enums.SwitchGesture _switchGesture;

        /// <summary>
        /// Defines the _switchClickMode
        /// </summary>
        private Enums.SwitchClickMode _switchClickMode;

        /// <summary>
        /// Defines the _switchAngle
        /// </summary>
        private Int32 _switchAngle;

        /// <summary>
        /// Defines the _debugInfo
        /// </summary>
        private string _debugInfo;

        /// <summary>
        /// Channel defaults to 1. Gesture fields start at their enum defaults until the properties
        /// are set.
        /// </summary>
        public KissNetEventSwitchGesture(
            string addressFrom, string addressTo,
            Int32 channel = 1)
            : base(addressFrom, addressTo)
        {
            EventCode = Prefix;
            Channel = channel;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KissNetEventSwitchGesture"/> class.
        /// </summary>
        /// <param name="data">The data<see cref="String"/></param>
        public KissNetEventSwitchGesture(string data)
            : base(data)
        {
            try
            {
                // A missing ST key throws. The raw text is kept so GestureAsString returns it
                // unchanged.
                _gestureAsString = GetEventData(PrefixGesture);
                // Parsing must follow the assignment above, because it reads _gestureAsString.
                ParseGestureString();

                if (HasEventData(PrefixDebug))
                {
                    _debugInfo = GetEventData(PrefixDebug);
                }
                else
                {
                    // An absent debug key yields an empty string, not null.
                    _debugInfo = "";
                }

            }
            catch (Exception ex)
            {
                throw new KissNetException("Unable to create " + nameof(KissNetEventSwitchGesture), ex);
            }
        }

        /// <summary>
        /// The ParseGestureString
        /// </summary>
        private void ParseGestureString()
        {
            // Nothing is parsed from empty text, so the gesture fields keep their defaults.
            if (String.IsNullOrEmpty(_gestureAsString)) { return; }

            // More than two parts are allowed; only the first two are read.
            string[] parts = _gestureAsString.Split(GestureSeperator.ToCharArray());

            // A single part is read as a bare click mode with no gesture. If it is not a known
            // click mode, the click mode keeps its previous value.
            if (parts.Length == 1)
            {
                _switchGesture = Enums.SwitchGesture.NotDefined;
                // The match ignores case, so "single" and "Single" parse the same.
                if (Enum.TryParse(parts[0], true, out Enums.SwitchClickMode clickMode))
                {
                    _switchClickMode = clickMode;
                    return;
                }
            }
            else
            {
                // Gesture names also match without regard to case. If the name is unknown, every
                // field stays unchanged.
                if (Enum.TryParse(parts[0], true, out Enums.SwitchGesture switchGesture))
                {
                    _switchGesture = switchGesture;

                    // Depends on _switchGesture having been set just above, since IsClickGesture
                    // derives from it.
                    if (IsClickGesture)
                    {
                        if (Enum.TryParse(parts[1], true, out Enums.SwitchClickMode clickMode))
                        {
                            _switchClickMode = clickMode;
                            return;
                        }
                    }
                    else
                    {
                        // Wheel gestures carry an integer angle, e.g. "WheelClockwise;15" sets
                        // SwitchAngle to 15. Text that is not a number leaves the angle as it was.
                        if (int.TryParse(parts[1], out int switchAngle))
                        {
                            _switchAngle = switchAngle;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The MakeGestureString
        /// </summary>
        private void MakeGestureString()
        {
            // A gesture of NotDefined is written as the click mode alone and a wheel gesture with its
            // angle, matching the forms the parser accepts.
            if (_switchGesture == Enums.SwitchGesture.NotDefined)
            {
                _gestureAsString = _switchClickMode.ToString();
            }
            else
            {
                _gestureAsString = _switchGesture.ToString() + GestureSeperator + (IsWheelGesture ? _switchAngle.ToString() : _switchClickMode.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the GestureAsString
        /// </summary>
        public string GestureAsString
        {
            get
            {
                // Text is built from the fields only when none is stored. Any stored text, parsed
                // or assigned, wins over later changes to the fields.
                if (String.IsNullOrWhiteSpace(_gestureAsString))
                {
                    MakeGestureString();
                }

                return _gestureAsString;
            }
            set => _gestureAsString = value;
        }

        /// <summary>
        /// Gets a value indicating whether IsClickGesture
        /// </summary>
        public bool IsClickGesture { get => !IsWheelGesture; }

        /// <summary>
        /// Gets a value indicating whether IsWheelGesture
        /// </summary>
        public bool IsWheelGesture
        {
            get
            {
                return _switchGesture == Enums.SwitchGesture.WheelStart ||
                       _switchGesture == Enums.SwitchGesture.WheelClockwise ||
                       _switchGesture == Enums.SwitchGesture.WheelAntiClockwise ||
                       _switchGesture == Enums.SwitchGesture.WheelStop;
            }
        }

        /// <summary>
        /// Gets or sets the SwitchGesture
        /// </summary>
        public Enums.SwitchGesture SwitchGesture
        {
            get => _switchGesture;
            set => _switchGesture = value;
        }

        /// <summary>
        /// Gets or sets the SwitchClickMode
        /// </summary>
        public Enums.SwitchClickMode SwitchClickMode
        {
            get => _switchClickMode;
            set => _switchClickMode = value;
        }

        /// <summary>
        /// Gets or sets the SwitchAngle
        /// </summary>
        public int SwitchAngle
        {
            get => _switchAngle;
            set => _switchAngle = value;
        }

        /// <summary>
        /// The PrepareDataBody
        /// </summary>
        public override void PrepareDataBody()
        {
            // EventData is assigned directly instead of cleared and appended, so repeated calls do
            // not duplicate the field.
            EventData = SEPARATOR + PrefixGesture + KEYVAL + GestureAsString;

            base.PrepareDataBody();
        }

        /// <summary>
        /// Gets the ParamsAsString
        /// </summary>
        public override String ParamsAsString
        {
            get
            {
                string paramAsString = base.ParamsAsString;
                paramAsString += "Gesture=" + GestureAsString;

                // Debug text appears only in this readable form and is never written back to the
                // wire.
                if (!String.IsNullOrWhiteSpace(_debugInfo))
                {
                    paramAsString += ", Debug=" + _debugInfo;
                }

                return paramAsString;
            }
        }

        /// <summary>
        /// Gets the TypeAsString
        /// </summary>
        public override String TypeAsString => "Event SwitchGesture";

        /// <summary>
        /// Gets the Identifier
        /// </summary>
        public override String Identifier => AddressFrom + "_1_Switch";
    }
}
