/*
 * Contract for a byte link: open, close and query it, send bytes, and get received bytes and state
 * messages through two events.
 */
using System;
using InterfacesAndClasses2.Connection;

namespace CelloSimulator.Serial
{
    public interface IConnection
    {
        bool HasConnection();
        void OpenConnection();
        void CloseConnection();

        string ShortDisplayText { get; }
        string TypeAsString { get; }
        void SendData(byte[] bytes);

        event EventHandler<DataReceivedEventArgs> DataReceived;
        event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
    }
}
