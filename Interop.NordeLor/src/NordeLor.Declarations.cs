// Declarations of the dashboard and workflow controls' COM types that the other files name: the
// controls' interfaces, the co-class interfaces and the event source interfaces.
namespace NordeLor
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using CalbeTroPlatformInterfaces;
    using CalbeTroPlatformUIInterfaces;

    /// <summary>
    /// Declares no members. Casting a control to ISBDControl queries it for this interface ID, but
    /// nothing can be called through the type.
    /// </summary>
    [ComImport]
    [Guid("43200E34-5179-4891-8B9C-16E3F85E08B9")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface ISBDControl
    {
    }

    /// <summary>
    /// Exists as the parameter type of IPanels.Add, so any panel object must be cast to IPanel
    /// before it is added.
    /// </summary>
    [ComImport]
    [Guid("3E600884-72B5-4393-AA3A-EA726327B53B")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IPanel
    {
    }

    /// <summary>
    /// Shares its interface ID with CPanels below, so an object created with new CPanels() is
    /// already an IPanels without a further query.
    /// </summary>
    [ComImport]
    [Guid("1E2962CB-81A1-41F1-80C4-5BAF81812832")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IPanels
    {
        /// <summary>
        /// An early-bound call reaches Add by its position as the first declared method, while a
        /// late-bound call reaches it by dispatch id 2. Both have to match the control.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In][MarshalAs(UnmanagedType.Interface)] IPanel Panel);
    }

    /// <summary>
    /// Shares its ID with CHeadline, which has no CoClass, so headlines come only from the control.
    /// </summary>
    [ComImport]
    [Guid("2997F897-07F9-409F-8D46-AE25B52F24EF")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IHeadline2
    {
    }

    /// <summary>
    /// The members follow the order of the interface's table. Reordering, removing or inserting one
    /// shifts every later early-bound call onto the wrong method.
    /// </summary>
    [ComImport]
    [Guid("23187705-6A67-4A30-9588-0BE1F0DA012D")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IWorkflow
    {
        [DispId(0)]
        string Name
        {
            // Only a getter is declared. The BSTR is marshalled to a string, so Name is read-only
            // through this type.
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        /// <summary>
        /// The control's window handle, typed as IntPtr so that it is pointer-sized. The alias
        /// records the type library's own name for the type.
        /// </summary>
        [DispId(-515)]
        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        IntPtr hWnd
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")] get;
        }
        [DispId(101)]
        ISBDApplication Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get;
            // The setter passes the application as an interface pointer under the same dispatch id
            // 101 as the getter.
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set;
        }
        /// <summary>
        /// A second way to assign Application, also under dispatch id 101. It is declared as a
        /// method because C# has no separate let accessor. It still takes its own slot after the
        /// property accessors, so it has to stay where it is.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);
        /// <summary>
        /// Places an item for the Command string at X, Y and returns it as a CItem, which can then
        /// be passed to AddConnectorDirect.
        /// </summary>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CItem AddCommand([In][MarshalAs(UnmanagedType.BStr)] string Command, [In] int X, [In] int Y);
        /// <summary>
        /// Joins two items named by the From and To strings and returns the new connector.
        /// </summary>
        [DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector AddConnector([In][MarshalAs(UnmanagedType.BStr)] string From, [In][MarshalAs(UnmanagedType.BStr)] string To);
        /// <summary>
        /// Same as AddConnector, except that it also passes a ConnectorLocation for each end.
        /// </summary>
        [DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector AddConnectorWithLocation([In][MarshalAs(UnmanagedType.BStr)] string From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.BStr)] string To, [In] ConnectorLocation ToLocation);
        /// <summary>
        /// Takes the items themselves rather than names. For example, the two CItem results of
        /// AddCommand can be passed here with their locations.
        /// </summary>
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IConnector AddConnectorDirect([In][MarshalAs(UnmanagedType.Interface)] CItem From, [In] ConnectorLocation FromLocation, [In][MarshalAs(UnmanagedType.Interface)] CItem To, [In] ConnectorLocation ToLocation);
    }

    /// <summary>
    /// Starts with the same members as IWorkflow (Name, hWnd, Application and let_Application, at
    /// the same dispatch ids), then adds Options at id 102 and BackGndColor at id 103.
    /// </summary>
    [ComImport]
    [Guid("81B0FDE2-8068-45BB-B08D-5DF29513B22D")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IRelatedLinks
    {
        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
        }
        [DispId(-515)]
        [ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")]
        IntPtr hWnd
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("CalbeTroPlatformUIInterfaces.wireHWND")] get;
        }
        [DispId(101)]
        ISBDApplication Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set;
        }
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);
        /// <summary>
        /// Read and written as an interface pointer, so assigning it passes a reference and not a
        /// copy of the options.
        /// </summary>
        [DispId(102)]
        ISBDOptions Options
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set;
        }
        /// <summary>
        /// A 32-bit unsigned value passed straight through in both directions. Nothing in this
        /// declaration converts it to or from a managed colour type.
        /// </summary>
        [DispId(103)]
        uint BackGndColor
        {
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }
    }

    /// <summary>
    /// Redeclares only let_Application. Calls made through an IRelatedLinks2 reference to the
    /// inherited members go through the object's IRelatedLinks interface, which the runtime queries
    /// for.
    /// </summary>
    [ComImport]
    [Guid("AE7E3479-2012-4D37-993C-FE6CC3A939DF")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IRelatedLinks2 : IRelatedLinks
    {
        /// <summary>
        /// The same dispatch id 101 as the Application property, so a late-bound call reaches the
        /// same property either way.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void let_Application([In][MarshalAs(UnmanagedType.Interface)] ISBDApplication pVal);
    }

    /// <summary>
    /// Describes one table column through seven properties at ids 1 to 7. Every text value travels
    /// as a BSTR, while the alignment and the format flags travel as enum values.
    /// </summary>
    [ComImport]
    [Guid("E2220403-D0B5-4F29-B850-E74792ADAE9E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IRawDataTableColumn
    {
        [DispId(1)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        [DispId(2)]
        string Field
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        [DispId(3)]
        TableAlignment Alignment
        {
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }
        /// <summary>
        /// An enum value passed as is. Any combining of flags is done by the caller before
        /// assigning it.
        /// </summary>
        [DispId(4)]
        TableFormatFlags FormatFlags
        {
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }
        /// <summary>
        /// A CSS class name kept beside CssClass, so a negative value can be styled differently
        /// from the others.
        /// </summary>
        [DispId(5)]
        string NegativeCssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        [DispId(6)]
        string CssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        [DispId(7)]
        string FormatString
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
    }

    /// <summary>
    /// Repeats the seven members of IRawDataTableColumn with the same ids and in the same order to
    /// lay out this interface's own table. DrillDownImage therefore has to stay eighth.
    /// </summary>
    [ComImport]
    [Guid("718BC896-5CD5-4363-86D4-C4BA2007DF05")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IRawDataTableColumn2 : IRawDataTableColumn
    {
        [DispId(1)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        [DispId(2)]
        string Field
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        [DispId(3)]
        TableAlignment Alignment
        {
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }
        [DispId(4)]
        TableFormatFlags FormatFlags
        {
            [MethodImpl(MethodImplOptions.InternalCall)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set;
        }
        [DispId(5)]
        string NegativeCssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        [DispId(6)]
        string CssClass
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        [DispId(7)]
        string FormatString
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
        /// <summary>
        /// The only member new in this version, at dispatch id 8, after the seven repeated ones.
        /// </summary>
        [DispId(8)]
        string DrillDownImage
        {
            [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get;
            [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
    }

    /// <summary>
    /// Declares no members. CRawDataTableColumn shares this ID, so a column created with new is
    /// reached through this interface and uses the properties of the interfaces it inherits.
    /// </summary>
    [ComImport]
    [Guid("E6BFFB84-9019-4E10-BAD3-6B46069CBFB0")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IRawDataTableColumn3 : IRawDataTableColumn2
    {
    }

    /// <summary>
    /// Shares its ID with CRawDataTableColumns, which lets the collection be created with new.
    /// </summary>
    [ComImport]
    [Guid("11C7F957-0919-406B-86A3-A3854D38191F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IRawDataTableColumns
    {
        /// <summary>
        /// Accepts any IRawDataTableColumn, so a CRawDataTableColumn created with new can be passed
        /// here directly.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In][MarshalAs(UnmanagedType.Interface)] IRawDataTableColumn Column);
    }

    /// <summary>
    /// Has no CoClass, so an item cannot be created with new. Items come back from AddCommand.
    /// </summary>
    [ComImport]
    [Guid("9B34F0C2-CB2C-4AD3-A7E1-A851BEA2966F")]
    public interface CItem : IItem
    {
    }

    /// <summary>
    /// The CoClass attribute lets C# code write new CItems(). That creates a CItemsClass instance
    /// and returns it typed as CItems.
    /// </summary>
    [ComImport]
    [Guid("9C0FFB26-56E7-41FC-9CBF-C62061203D94")]
    [CoClass(typeof(CItemsClass))]
    public interface CItems : IItems
    {
    }

    [ComImport]
    [Guid("C4A45A2B-48AF-4064-B620-E2FD395F6AED")]
    [CoClass(typeof(CLinkPanelClass))]
    public interface CLinkPanel : ILinkPanel
    {
    }

    [ComImport]
    [Guid("F3A23FC9-5A40-4CA6-9A8D-C0AC9E282743")]
    [CoClass(typeof(CDashboardCallbackClass))]
    public interface CDashboardCallback : IDashboardCallback
    {
    }

    /// <summary>
    /// Built on IConnector2, while the AddConnector methods return IConnector, so a returned
    /// connector must be cast to reach the newer members.
    /// </summary>
    [ComImport]
    [Guid("40A20993-75AC-43B3-84B1-68EA8D846214")]
    [CoClass(typeof(CConnectorClass))]
    public interface CConnector : IConnector2
    {
    }

    [ComImport]
    [Guid("8E5EDFF7-C15C-48F4-B414-64DE2DACD20A")]
    [CoClass(typeof(CConnectorsClass))]
    public interface CConnectors : IConnectors
    {
    }

    /// <summary>
    /// Built on IWorkflow2 rather than IWorkflow, and new CWorkflow() creates a CWorkflowClass
    /// instance.
    /// </summary>
    [ComImport]
    [Guid("85E973E0-BADF-453C-B287-7198678A3BF3")]
    [CoClass(typeof(CWorkflowClass))]
    public interface CWorkflow : IWorkflow2
    {
    }

    /// <summary>
    /// Like CDataSources and CDataReaders below, CHeadlines has no CoClass, so these collections
    /// can only be obtained from the control.
    /// </summary>
    [ComImport]
    [Guid("FB5E4A3F-7B45-4DB9-99CC-AC0F7E9211D9")]
    public interface CHeadlines : IHeadlines
    {
    }

    [ComImport]
    [Guid("8C51222F-C7E2-4E79-8844-D481684A508B")]
    public interface CDataSources : IDataSources
    {
    }

    [ComImport]
    [Guid("72D631F8-D3FC-4398-9674-3D3694340AB5")]
    public interface CDataReaders : IDataReaders
    {
    }

    /// <summary>
    /// Carries the same interface ID as IPanels, so it adds only the ability to be created with
    /// new.
    /// </summary>
    [ComImport]
    [Guid("1E2962CB-81A1-41F1-80C4-5BAF81812832")]
    [CoClass(typeof(CPanelsClass))]
    public interface CPanels : IPanels
    {
    }

    /// <summary>
    /// The same ID as IHeadline2, but with no CoClass, so a CHeadline is only ever obtained and
    /// cast, never created.
    /// </summary>
    [ComImport]
    [Guid("2997F897-07F9-409F-8D46-AE25B52F24EF")]
    public interface CHeadline : IHeadline2
    {
    }

    /// <summary>
    /// The same ID as IRelatedLinks2, and new CRelatedLinks() creates a CRelatedLinksClass
    /// instance.
    /// </summary>
    [ComImport]
    [Guid("AE7E3479-2012-4D37-993C-FE6CC3A939DF")]
    [CoClass(typeof(CRelatedLinksClass))]
    public interface CRelatedLinks : IRelatedLinks2
    {
    }

    [ComImport]
    [Guid("E6BFFB84-9019-4E10-BAD3-6B46069CBFB0")]
    [CoClass(typeof(CRawDataTableColumnClass))]
    public interface CRawDataTableColumn : IRawDataTableColumn3
    {
    }

    /// <summary>
    /// The same ID as IRawDataTableColumns, so a collection created with new takes columns through
    /// Add.
    /// </summary>
    [ComImport]
    [Guid("11C7F957-0919-406B-86A3-A3854D38191F")]
    [CoClass(typeof(CRawDataTableColumnsClass))]
    public interface CRawDataTableColumns : IRawDataTableColumns
    {
    }

    /// <summary>
    /// A pure dispatch interface: the control raises its events through IDispatch by dispatch id,
    /// so no member order needs to be kept here.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("10C032E1-C64F-4838-AF90-3FC0F51D578E")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ILinkPanelEvents
    {
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("7CE20C9D-2098-4F64-9A65-69C704087781")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IHyperlinkEvents
    {
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("157B8F6E-EF22-4930-9EE2-02568EE1360F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IDashboardEvents
    {
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("4C66B734-3289-424F-AC9F-0532611E6DBA")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IRelatedLinksEvents
    {
    }

    /// <summary>
    /// Pairs the link panel's event interface with its provider, so a handler added to an event of
    /// this type goes to the provider. The interface declares no events, so there is nothing to
    /// subscribe to.
    /// </summary>
    [ComEventInterface(typeof(_ILinkPanelEvents), typeof(_ILinkPanelEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ILinkPanelEvents_Event
    {
    }

    [ComEventInterface(typeof(_IHyperlinkEvents), typeof(_IHyperlinkEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IHyperlinkEvents_Event
    {
    }

    [ComEventInterface(typeof(_IDashboardEvents), typeof(_IDashboardEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDashboardEvents_Event
    {
    }

    [ComEventInterface(typeof(_IRelatedLinksEvents), typeof(_IRelatedLinksEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IRelatedLinksEvents_Event
    {
    }

    /// <summary>
    /// The only event interface here that declares an event.
    /// </summary>
    [ComEventInterface(typeof(_IWorkflowEvents), typeof(_IWorkflowEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IWorkflowEvents_Event
    {
        /// <summary>
        /// Adding a handler goes through the provider's explicit implementation of this event to
        /// add_InfoImageClick, and removing one goes to remove_InfoImageClick. Release later
        /// unadvises whatever sinks are still connected.
        /// </summary>
        event _IWorkflowEvents_InfoImageClickEventHandler InfoImageClick;
    }
}
