/*
 * Represents a command that starts, stops or resumes a file download, carrying a command word
 * (CMD) and a filename (F). Sending writes both pairs into CommandData and calls the base method;
 * receiving reads both and wraps any failure in a KissNetException. The IsCmd properties compare
 * the stored word with the three known commands, ignoring letter case.
 */
using System;

namespace KissNetData.Command
{
    public class KissNetCommandFileDownload : KissNetCommandTelegram
    {
        public const string Prefix   = "YFIDL";
        /// <summary>
        /// Known values for Cmd; the setter accepts any string.
        /// </summary>
        public const string CmdStart  = "START";
        public const string CmdStop   = "STOP";
        public const string CmdResume = "RESUME";

        protected const string PrefixCmd      = "CMD";
        protected const string PrefixFilename = "F";
        
        private string _cmd;
        private string _filename;

        public KissNetCommandFileDownload(string addressFrom, string addressTo, string cmd, string filename) : 
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Cmd = cmd;
            Filename = filename;
        }

        /// <summary>
        /// Unlike the config commands, this constructor assigns through the properties, which has
        /// the same effect because the setters only store the value.
        /// </summary>
        public KissNetCommandFileDownload(string data) : base(data)
        {
            try
            {
                Cmd = GetCommandData(PrefixCmd);
                Filename = GetCommandData(PrefixFilename);
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandFileDownload", e);
            }
        }

        public string Filename
        {
            get => _filename;
            set => _filename = value;
        }

        public string Cmd
        {
            get => _cmd;
            set => _cmd = value;
        }

        /// <summary>
        /// Null or unknown words make all three IsCmd checks false, and "start" or "Start" count as
        /// START.
        /// </summary>
        public bool IsCmdStart => string.Equals(_cmd, CmdStart, StringComparison.InvariantCultureIgnoreCase);

        public bool IsCmdStop => string.Equals(_cmd, CmdStop, StringComparison.InvariantCultureIgnoreCase);

        public bool IsCmdResume => string.Equals(_cmd, CmdResume, StringComparison.InvariantCultureIgnoreCase);

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixCmd + "=" + Cmd;
            CommandData += "|" + PrefixFilename + "=" + Filename;
            base.PrepareDataBody();
        }

        public override string ParamsAsString => base.ParamsAsString + ("Cmd=" + Cmd + ", " + "Filename=" + Filename);

        public override string TypeAsString => "Command FileDownload";
    }
}
