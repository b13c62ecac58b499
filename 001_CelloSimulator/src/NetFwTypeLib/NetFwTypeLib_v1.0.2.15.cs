/*
 * COM interop declarations for the Windows Firewall API. They are marked TypeIdentifier so the
 * runtime treats them as equivalent to the same types declared in another assembly with matching
 * GUIDs. Through them a caller holding an INetFwPolicy2 reads Rules, adds a rule or finds one by
 * name, and reads or sets a rule's name, protocol, ports, addresses, direction, interface types,
 * profiles, action and enabled state.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>
    /// The scope GUID and name identify this enum for type equivalence. Members are numbered 0, 1
    /// and 2 implicitly, and these numbers are what the firewall receives, so reordering them
    /// changes a rule's action.
    /// </summary>
    [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_ACTION_")]
    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK,
        NET_FW_ACTION_ALLOW,
        NET_FW_ACTION_MAX
    }

    /// <summary>
    /// Only the members this program uses are declared, so calls go through IDispatch: COM
    /// dispatch relies on the DispId and Guid values, so these must not change.
    /// </summary>
    [Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwPolicy2
    {
        /// <summary>
        /// Gives the rule collection, through which rules are added and looked up.
        /// </summary>
        [DispId(7)]
        INetFwRules Rules { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// INetFwRule is referenced here but declared elsewhere; each property keeps the DispId of the
    /// matching firewall API member, and calls go through IDispatch by it.
    /// </summary>
    [ComImport]
    [Guid("9C27C8DA-189B-4DDE-89F7-8B39A316782C")]
    [TypeIdentifier]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwRule2 : INetFwRule
    {
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)]
        string Description { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// IP protocol number, for example 6 for TCP and 17 for UDP.
        /// </summary>
        [DispId(5)]
        int Protocol { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] [param: In] set; }
        [DispId(7)]
        string RemotePorts { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(9)]
        string RemoteAddresses { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(11)]
        NET_FW_RULE_DIRECTION_ Direction { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)] [param: In] set; }
        [DispId(13)]
        string InterfaceTypes { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(13)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(13)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(14)]
        bool Enabled { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)] [param: In] set; }
        [DispId(16)]
        int Profiles { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)] [param: In] set; }
        /// <summary>
        /// Typed with NET_FW_ACTION_ above, so a rule's action reads back as NET_FW_ACTION_BLOCK or
        /// NET_FW_ACTION_ALLOW.
        /// </summary>
        [DispId(18)]
        NET_FW_ACTION_ Action { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(18)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(18)] [param: In] set; }
    }

    /// <summary>
    /// Enumeration comes from IEnumerable; Item looks up a rule by its name. Calls go through
    /// IDispatch by DispId.
    /// </summary>
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    public interface INetFwRules : IEnumerable
    {
        /// <summary>
        /// Takes an INetFwRule; an INetFwRule2 can be passed because it derives from that
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        void Add([In][MarshalAs(UnmanagedType.Interface)]INetFwRule rule);

        /// <summary>
        /// Looks a rule up by its name, passed as a BSTR. To reach the members declared on
        /// INetFwRule2, cast the result, which queries the COM object for that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        INetFwRule Item([In][MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
