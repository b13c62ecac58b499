using System;

namespace KissNetData
{
    /// <summary>
    /// A class that represents an Exception.
    /// </summary>
    public class KissNetException : Exception
    {
        public KissNetException() { }
        public KissNetException(string message) : base(message) { }
        /// <summary>
        /// Keeps the underlying cause reachable through InnerException for callers inspecting
        /// failures.
        /// </summary>
        public KissNetException(string message, Exception innerException) : base(message, innerException) { }
    }
}
