/*
 * Defines the contract that the serial and TCP classes implement: test, open and close the link,
 * send raw bytes, and raise events for received bytes and state changes.
 */
using System;

namespace InterfacesAndClasses2.Connection
{
    public enum HttpRestMethod
    {
        Get,
        Post,
        Put,
        Patch,
        Delete,
        Head,
        Options,
        Connect,
        Trace
    }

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
