/*
 * Wraps a creatable COM workflow control that raises InfoImageClick from _IWorkflowEvents and
 * builds a diagram of commands and connectors. AddCommand places a command at integer X, Y and
 * returns a CItem. The AddConnector methods join two ends in one of three ways: by string, by
 * string plus a side on each end, or directly by CItem objects. Each operation is declared twice,
 * once public with a DispId and once as an explicit IWorkflow member. All of them are
 * InternalCall, so the COM object does the work.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using CalbeTroPlatformInterfaces;

#pragma warning disable CS0108, CS0114, CS0162, CS0219, CS1591

namespace NordeLor
{
    /// <summary>
    /// FControl, in addition to FCanCreate, marks the class as a control in the type library.
    /// </summary>
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ComSourceInterfaces("NordeLor._IWorkflowEvents\0\0")]
    [ComImport]
    [Guid("06293D58-652B-4508-BCBC-B241FB1EDD04")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CWorkflowClass : CWorkflow, _IWorkflowEvents_Event, IWorkflow2, IWorkflow
    {
        [DispId(101)]
        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        /// <summary>
        /// This event is extern, so its add and remove accessors have no managed body. The runtime
        /// forwards them to COM event handling for the _IWorkflowEvents interface named in
        /// ComSourceInterfaces.
        /// </summary>
        public virtual extern event _IWorkflowEvents_InfoImageClickEventHandler InfoImageClick;

        /// <summary>
        /// X and Y are passed as plain 32-bit integers, and the returned CItem has the type
        /// AddConnectorDirect accepts.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern CItem AddCommand([In][MarshalAs(UnmanagedType.BStr)] string Command, [In] int X, [In] int Y);

        /// <summary>
        /// From and To are strings passed as BSTRs; this overload takes no ConnectorLocation,
        /// unlike the two that follow.
        /// </summary>
        [DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IConnector AddConnector([In][MarshalAs(UnmanagedType.BStr)] string From, [In][MarshalAs(UnmanagedType.BStr)] string To);

        [DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IConnector AddConnectorWithLocation([In][MarshalAs(UnmanagedType.BStr)] string From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.BStr)] string To, [In] ConnectorLocation ToLocation);

        /// <summary>
        /// Takes the CItem objects themselves as interface pointers instead of strings, each with a
        /// ConnectorLocation side.
        /// </summary>
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IConnector AddConnectorDirect([In][MarshalAs(UnmanagedType.Interface)] CItem From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.Interface)] CItem To, [In] ConnectorLocation ToLocation);

        extern string IWorkflow.Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        extern IntPtr IWorkflow.hWnd
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
            get;
        }

        extern ISBDApplication IWorkflow.Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IWorkflow.let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);

        /// <summary>
        /// This is the explicit IWorkflow copy of AddCommand. A call through an IWorkflow reference
        /// binds here, while a call on a class reference binds to the public member above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern CItem IWorkflow.AddCommand([In][MarshalAs(UnmanagedType.BStr)] string Command, [In] int X, [In] int Y);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IConnector IWorkflow.AddConnector([In][MarshalAs(UnmanagedType.BStr)] string From, [In][MarshalAs(UnmanagedType.BStr)] string To);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IConnector IWorkflow.AddConnectorWithLocation([In][MarshalAs(UnmanagedType.BStr)] string From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.BStr)] string To, [In] ConnectorLocation ToLocation);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern IConnector IWorkflow.AddConnectorDirect([In][MarshalAs(UnmanagedType.Interface)] CItem From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.Interface)] CItem To, [In] ConnectorLocation ToLocation);
    }
}
