using System;

namespace InterfacesAndClasses2.Connection.UDP
{
    /// <summary>
    /// Event data of the ErrorEventHandler delegate in UDPUtilities.cs. Nothing raises that
    /// delegate in this library, so no members are declared.
    /// </summary>
    public class Error_EventArgs : EventArgs
    {
    }
}
