using System;

namespace KissNetData
{
    /// <summary>
    /// The enumerations of the KISSnet telegrams and their text forms.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// Telegram type, written as the first letter of a telegram (C, E, Z, D, R).
        /// </summary>
        public enum TelegramType
        {
            Unknown,
            Command,
            Event,
            Answer,
            Data,
            RawData
        }

        /// <summary>
        /// Category of a command or event, given by the first letter of its code.
        /// </summary>
        public enum TelegramCategory
        {
            Unknown,
            System,
            Light,
            Director,
            Shutter,
            Sensor,
            Camera,
            Media,
            Data
        }

        public enum SwitchGesture
        {
            NotDefined,
            Click,
            WheelStart,
            WheelClockwise,
            WheelAntiClockwise,
            WheelStop
        }

        public enum SwitchClickMode
        {
            None,
            Single,
            Double,
            Long
        }

        public enum MediaState
        {
            Unknown,
            Playing,
            Paused,
            Stopped
        }

        public enum MediaCommand
        {
            Unknown,
            Play,
            Pause,
            Stop,
            Next,
            Previous
        }

        /// <summary>
        /// Codes of an error answer (C=...).
        /// </summary>
        public enum ErrorCodes
        {
            NoError = 0,
            Unknown = 1,
            UnknownCommand = 2,
            InvalidParameter = 3,
            Obsolete = 4
        }

        /// <summary>
        /// Y system, L light, B director, A shutter, S sensor, C camera, M media, D data.
        /// </summary>
        public static TelegramCategory TelegramCategoryFromString(string category)
        {
            switch (category)
            {
                case "Y": return TelegramCategory.System;
                case "L": return TelegramCategory.Light;
                case "B": return TelegramCategory.Director;
                case "A": return TelegramCategory.Shutter;
                case "S": return TelegramCategory.Sensor;
                case "C": return TelegramCategory.Camera;
                case "M": return TelegramCategory.Media;
                case "D": return TelegramCategory.Data;
                default: return TelegramCategory.Unknown;
            }
        }

        public static string MediaStateToString(MediaState state)
        {
            return state.ToString().ToUpperInvariant();
        }

        public static MediaState MediaStateFromString(string state)
        {
            return Enum.TryParse(state, true, out MediaState result) ? result : MediaState.Unknown;
        }

        public static string MediaCommandToString(MediaCommand command)
        {
            return command.ToString().ToUpperInvariant();
        }

        public static MediaCommand MediaCommandFromString(string command)
        {
            return Enum.TryParse(command, true, out MediaCommand result) ? result : MediaCommand.Unknown;
        }
    }
}
