using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace HouseBaseData.Log
{
    /// <summary>
    /// Writes lines to one log file per writer, named "&lt;logName&gt;_&lt;start time&gt;.log", in
    /// the log folder. Lines are buffered until FlushLog. Files of the same log name that were
    /// last written more than MaxLogAgeInS seconds ago are deleted when the file is created and at
    /// each FlushLog.
    /// </summary>
    public class LogWriter
    {
        private const string FileExtension = ".log";

        private readonly object _syncObj = new object();
        private readonly string _logPath;
        private readonly string _logName;
        private readonly bool _addTimeStamp;
        private readonly string _logFile;
        private StreamWriter _writer;

        /// <param name="logPath">Folder of the log files; it is created when missing.</param>
        /// <param name="logName">Start of the file names.</param>
        /// <param name="addTimeStamp">True puts the local date and time in front of each line.</param>
        public LogWriter(string logPath, string logName, bool addTimeStamp)
        {
            _logPath = logPath;
            _logName = logName;
            _addTimeStamp = addTimeStamp;
            _logFile = Path.Combine(logPath, logName + "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture) + FileExtension);
            MaxLogAgeInS = 30 * 24 * 3600;
        }

        /// <summary>
        /// Age in seconds after which a file of this log is deleted. The default is 30 days.
        /// </summary>
        public int MaxLogAgeInS { get; set; }

        public void WriteToLog(string line)
        {
            lock (_syncObj)
            {
                if (_writer == null)
                {
                    Directory.CreateDirectory(_logPath);
                    DeleteOldLogs();
                    _writer = new StreamWriter(_logFile, true, Encoding.UTF8);
                }

                if (_addTimeStamp)
                {
                    line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + line;
                }
                _writer.WriteLine(line);
            }
        }

        /// <summary>
        /// Writes the buffered lines to the file and deletes the files that are too old.
        /// </summary>
        public void FlushLog()
        {
            lock (_syncObj)
            {
                if (_writer == null)
                {
                    return;
                }
                _writer.Flush();
                DeleteOldLogs();
            }
        }

        private void DeleteOldLogs()
        {
            var oldest = DateTime.Now.AddSeconds(-MaxLogAgeInS);
            foreach (var file in Directory.GetFiles(_logPath, _logName + "_*" + FileExtension))
            {
                if (!string.Equals(Path.GetFullPath(file), Path.GetFullPath(_logFile), StringComparison.OrdinalIgnoreCase) && File.GetLastWriteTime(file) < oldest)
                {
                    File.Delete(file);
                }
            }
        }
    }
}
