using System;

namespace InterfacesAndClasses2.Connection.UDP
{
    /// <summary>
    /// One received datagram: the first Count bytes of Buffer. Buffer is reused for the next
    /// datagram, so handlers copy what they keep.
    /// </summary>
    public class UDP_e_PacketReceived : EventArgs
    {
        public UDP_e_PacketReceived(byte[] buffer, int count)
        {
            Buffer = buffer;
            Count = count;
        }

        public byte[] Buffer { get; private set; }

        public int Count { get; private set; }
    }
}
