using System;

namespace InterfacesAndClasses2.Connection.UDP
{
    /// <summary>
    /// Holds the data type of the ReceivedDataEvent delegate in UDPUtilities.cs. Nothing raises
    /// that delegate in this library, so no members are declared.
    /// </summary>
    public class SimpleUdpReceiver
    {
        /// <summary>
        /// Event data of one received packet for ReceivedDataEvent.
        /// </summary>
        public class UdpReceiveData : EventArgs
        {
        }
    }
}
