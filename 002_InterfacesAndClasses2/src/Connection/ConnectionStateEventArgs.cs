using System;

namespace InterfacesAndClasses2.Connection
{
    /// <summary>
    /// Reports the state of a connection with a text. Texts of failures start with "[ERR]".
    /// </summary>
    public class ConnectionStateEventArgs : EventArgs
    {
        public ConnectionStateEventArgs(bool hasConnection, string message)
            : this(hasConnection, message, false)
        {
        }

        public ConnectionStateEventArgs(bool hasConnection, string message, bool isInfo)
        {
            HasConnection = hasConnection;
            Message = message;
            IsInfo = isInfo;
        }

        /// <summary>
        /// True when the connection is usable after the reported step.
        /// </summary>
        public bool HasConnection { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// True for a progress message; false (the default) for a result or an error.
        /// </summary>
        public bool IsInfo { get; private set; }
    }
}
