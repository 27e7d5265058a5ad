namespace NordeLor {
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    
    
    
    /// NordeLor.IWorkflow2
    [ComImport]
    [GuidAttribute("85E973E0-BADF-453C-B287-7198678A3BF3")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [DefaultMemberAttribute("Name")]
    public interface IWorkflow2 : IWorkflow {
        
        /// <summary>
        /// Property setter exposed under its raw let_ name through SpecialName; DispId 101 must
        /// match the type library.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        [DispId(101)]
        void let_Application([In] [MarshalAs(UnmanagedType.Interface)] CalbeTroPlatformInterfaces.ISBDApplication pVal);

        /// <summary>
        /// Places a command item at X, Y and returns the created item, whose info image click is
        /// reported through _IWorkflowEvents.InfoImageClick.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(102)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CItem AddCommand([In] [MarshalAs(UnmanagedType.BStr)] string Command, [In] int X, [In] int Y);
        
        /// HRESULT AddConnector(
        ///         [in] BSTR From, 
        ///         [in] BSTR To, 
        ///         [out, retval] IConnector** ppConnector);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(103)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector AddConnector([In] [MarshalAs(UnmanagedType.BStr)] string From, [In] [MarshalAs(UnmanagedType.BStr)] string To);
        
        /// HRESULT AddConnectorWithLocation(
        ///         [in] BSTR From, 
        ///         [in] ConnectorLocation FromLocation, 
        ///         [in] BSTR To, 
        ///         [in] ConnectorLocation ToLocation, 
        ///         [out, retval] IConnector** ppConnector);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(104)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector AddConnectorWithLocation([In] [MarshalAs(UnmanagedType.BStr)] string From, [In] NordeLor.ConnectorLocation FromLocation, [In] [MarshalAs(UnmanagedType.BStr)] string To, [In] NordeLor.ConnectorLocation ToLocation);
        
        /// HRESULT AddConnectorDirect(
        ///         [in] CItem* From, 
        ///         [in] ConnectorLocation FromLocation, 
        ///         [in] CItem* To, 
        ///         [in] ConnectorLocation ToLocation, 
        ///         [out, retval] IConnector** ppConnector);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(105)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector AddConnectorDirect([In] [MarshalAs(UnmanagedType.Interface)] CItem From, [In] NordeLor.ConnectorLocation FromLocation, [In] [MarshalAs(UnmanagedType.Interface)] CItem To, [In] NordeLor.ConnectorLocation ToLocation);
    }
}
