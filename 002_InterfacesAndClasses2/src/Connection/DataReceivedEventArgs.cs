using System;

namespace InterfacesAndClasses2.Connection
{
    /// <summary>
    /// Carries the bytes one connection received in one read.
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        public DataReceivedEventArgs(byte[] data)
        {
            Data = data;
        }

        /// <summary>
        /// The received bytes, exactly as many as were read.
        /// </summary>
        public byte[] Data { get; private set; }
    }
}
