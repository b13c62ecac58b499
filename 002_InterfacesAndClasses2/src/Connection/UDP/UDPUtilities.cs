/*
 * Declares the delegate signatures for UDP data-received and error event handlers.
 */
using System;
using System.Net.Sockets;

namespace InterfacesAndClasses2.Connection.UDP
{
    public delegate void ReceivedDataEvent(object source, SimpleUdpReceiver.UdpReceiveData e);

    public delegate void ErrorEventHandler(Object sender, Error_EventArgs e);

}
