/*
 * Declares COM interop types: two border enums, connection-point event plumbing for several event
 * interfaces, and COM-imported coclasses whose members are carried out by the runtime through COM.
 * Each event provider wraps an object that must support IConnectionPointContainer and looks up the
 * connection point for its event interface's GUID. The workflow provider shows the whole
 * subscription path. Adding a handler lazily initialises the connection point, advises a new sink
 * helper holding that one handler and keeps the helper with its cookie. Removing a handler
 * unadvises the matching helper and drops the connection point once the last helper is gone. Add
 * and remove share a lock on the provider instance.
 */
namespace NordeLor
{
using System;
using System.IO;
using CalbeTroDatasource;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using System.Resources;
using System.Threading;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// No member has an explicit value, so values run from 0 in declaration order (_sbd_bs_dashed
    /// is 0, _sbd_bs_solid is 1). Reordering or inserting members changes the integer each name
    /// stands for across the COM boundary.
    /// </summary>
    [Guid("3D23568D-4596-46D5-9B98-7B8345BD3BEC")]
    public enum BorderStyle
    {
        _sbd_bs_dashed,
        _sbd_bs_solid,
        _sbd_bs_dotted,
        _sbd_bs_double,
        _sbd_bs_groove,
        _sbd_bs_ridge,
        _sbd_bs_inset,
        _sbd_bs_outset,
    }
    /// <summary>
    /// Values are implicit, from _sbd_bt_none at 0 through _sbd_bt_Bevel at 9, so member order
    /// fixes the integers COM sees.
    /// </summary>
    [Guid("E9AE37EE-9930-40DC-A080-E576021F4D15")]
    public enum BorderType
    {
        _sbd_bt_none,
        _sbd_bt_3dOut,
        _sbd_bt_3dIn,
        _sbd_bt_Shadow,
        _sbd_bt_Plain,
        _sbd_bt_EtchedIn,
        _sbd_bt_EtchedOut,
        _sbd_bt_FrameIn,
        _sbd_bt_Out,
        _sbd_bt_Bevel,
    }

    /// <summary>
    /// Sink object handed to IConnectionPoint.Advise; ClassInterfaceType.None exposes it to COM
    /// only through the event interface it implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _ILinkPanelEvents_SinkHelper : _ILinkPanelEvents
    {
        /// <summary>
        /// Cookie returned by Advise for this sink; it stays 0 until the sink is advised and is the
        /// only value Unadvise accepts to detach it.
        /// </summary>
        public int m_dwCookie;

        internal _ILinkPanelEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class _ILinkPanelEvents_EventProvider : _ILinkPanelEvents_Event, IDisposable
    {
        /// <summary>
        /// The cast queries the COM object for IConnectionPointContainer and throws
        /// InvalidCastException if the object lacks it. No connection point is looked up yet; that
        /// waits for Init.
        /// </summary>
        public _ILinkPanelEvents_EventProvider(object connectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }

        public void Dispose()
        {
            // The finalizer's release runs once here, and SuppressFinalize stops the GC from
            // running it a second time.
            this.Release();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finds the connection point whose interface GUID is taken from the event interface's Guid
        /// attribute, then starts a fresh helper list, replacing any earlier list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid guid = typeof(_ILinkPanelEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Holds one sink helper per added handler, so each entry matches one Advise call and one
        /// cookie.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until Init runs, and null again after the last handler is removed; callers test it
        /// to decide whether Init is needed.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        private IConnectionPointContainer m_ConnectionPointContainer;
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IHyperlinkEvents_SinkHelper : _IHyperlinkEvents
    {
        public int m_dwCookie;

        internal _IHyperlinkEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class _IHyperlinkEvents_EventProvider : _IHyperlinkEvents_Event, IDisposable
    {
        public _IHyperlinkEvents_EventProvider(object connectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }

        public void Dispose()
        {
            this.Release();
            GC.SuppressFinalize(this);
        }

        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid guid = typeof(_IHyperlinkEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        private IConnectionPointContainer m_ConnectionPointContainer;
    }

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IDashboardEvents_SinkHelper : _IDashboardEvents
    {
        public int m_dwCookie;

        internal _IDashboardEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class _IDashboardEvents_EventProvider : _IDashboardEvents_Event, IDisposable
    {
        public _IDashboardEvents_EventProvider(object connectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }

        public void Dispose()
        {
            this.Release();
            GC.SuppressFinalize(this);
        }

        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid guid = typeof(_IDashboardEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        private IConnectionPointContainer m_ConnectionPointContainer;
    }

    /// <summary>
    /// ComImport with InternalCall externs means none of these members has managed code. Each call
    /// goes to the underlying COM object, matched by DispId or vtable slot.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("BE287D31-E897-4E1C-BFF4-62D0AE5C77DD")]
    public class CConnectorClass : CConnector, IConnector2, IConnector
    {
        extern ConnectorLocation IConnector.FromLocation { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern CItem IConnector.Target { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        extern ConnectorPath IConnector.Path { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        extern ConnectorLocation IConnector.ToLocation { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        /// <summary>
        /// let_Target is exposed both as a public virtual method and as the explicit IConnector
        /// implementation; both route to the same COM member.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void let_Target([In, MarshalAs(UnmanagedType.Interface)] CItem pVal);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        extern void IConnector.let_Target([In, MarshalAs(UnmanagedType.Interface)] CItem pVal);
    }

    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("78172E52-2F4F-4335-BACE-EE7D678CE8AE"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CConnectorsClass : CConnectors, IConnectors
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void Add([In, MarshalAs(UnmanagedType.Interface)] IConnector Connector);
        /// <summary>
        /// get_Item, let_Item and set_Item all carry DispId 1 because they are the get, let and set
        /// accessors of a single dispatch property, Item.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IConnector get_Item([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1)]
        public virtual extern void let_Item([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IConnector pVal);
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_Item([In] int Index, [In, MarshalAs(UnmanagedType.Interface)] IConnector pVal);
    }

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IRelatedLinksEvents_SinkHelper : _IRelatedLinksEvents
    {
        public int m_dwCookie;

        internal _IRelatedLinksEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
        }
    }

    internal sealed partial class _IRelatedLinksEvents_EventProvider : _IRelatedLinksEvents_Event, IDisposable
    {
        public _IRelatedLinksEvents_EventProvider(object connectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }

        public void Dispose()
        {
            this.Release();
            GC.SuppressFinalize(this);
        }

        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid guid = typeof(_IRelatedLinksEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        private IConnectionPointContainer m_ConnectionPointContainer;
    }

    /// <summary>
    /// Each method forwards to the COM callback object under the DispId shown; the DispIds, not
    /// declaration order, select the dispatch member.
    /// </summary>
    [ComImport, Guid("DE1911DF-FEC7-47DF-AC95-BFA8C1CC0C22"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CDashboardCallbackClass : CDashboardCallback, IDashboardCallback
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void Cursor();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void DrillDown([In] int PageItem, [In] int DataIndex, [In, MarshalAs(UnmanagedType.Struct)] object ControlArea);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void FinishedPrint();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern void Print();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void Refresh();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void RelatedLink1([In] int PageItem);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern void RelatedLink2([In] int PageItem);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void StartingPrint();
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IWorkflowEvents_SinkHelper : _IWorkflowEvents
    {
        /// <summary>
        /// Holds the one handler this helper was created for. The delegate is null until the
        /// provider assigns it, and it is never combined with a second handler.
        /// </summary>
        public _IWorkflowEvents_InfoImageClickEventHandler m_InfoImageClickDelegate;
        public int m_dwCookie;

        internal _IWorkflowEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_InfoImageClickDelegate = null;
        }

        /// <summary>
        /// Invoked by the COM event source through the connection point. The null check lets an
        /// event that arrives before the delegate is assigned pass without a
        /// NullReferenceException.
        /// </summary>
        public void InfoImageClick(CItem item)
        {
            if (this.m_InfoImageClickDelegate != null)
            {
                this.m_InfoImageClickDelegate(item);
            }
        }
    }

    internal sealed partial class _IWorkflowEvents_EventProvider : _IWorkflowEvents_Event, IDisposable
    {
        public _IWorkflowEvents_EventProvider(object connectionPointContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)connectionPointContainer;
        }

        /// <summary>
        /// Each call creates and advises its own sink, so adding the same handler twice yields two
        /// helpers, two cookies and two invocations per event.
        /// </summary>
        public void add_InfoImageClick(_IWorkflowEvents_InfoImageClickEventHandler handler)
        {
            // Taking the lock on the provider instance makes the check for a null connection
            // point, Init and the list update atomic with respect to remove_InfoImageClick.
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IWorkflowEvents_SinkHelper helper = new _IWorkflowEvents_SinkHelper();
                int cookie = 0;
                // The sink is advised before it receives the handler, so an event fired in that
                // short window reaches the null check in InfoImageClick and is skipped.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                // Combining null with handler yields just handler, so the helper ends up holding
                // exactly the handler passed in.
                helper.m_InfoImageClickDelegate = (_IWorkflowEvents_InfoImageClickEventHandler)Delegate.Combine(helper.m_InfoImageClickDelegate, handler);
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Dispose runs Release before suppressing finalization.
        /// </summary>
        public void Dispose()
        {
            this.Release();
            GC.SuppressFinalize(this);
        }

        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid guid = typeof(_IWorkflowEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out ppCP);
            this.m_ConnectionPoint = ppCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Removes only the first helper whose delegate equals handler. Delegate equality compares
        /// target and method, so an equal delegate built separately still matches.
        /// </summary>
        public void remove_InfoImageClick(_IWorkflowEvents_InfoImageClickEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                // The list is null before any add and after the last removal, so removing an
                // unknown handler then does nothing.
                if (this.m_aEventSinkHelpers != null)
                {
                    // count is captured before any removal. Example: with two helpers, removing
                    // one sees count 2 and keeps the connection point; removing the other then
                    // sees count 1 and releases it.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _IWorkflowEvents_SinkHelper helper = (_IWorkflowEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                            if (helper.m_InfoImageClickDelegate != null && helper.m_InfoImageClickDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The helper leaves the list before Unadvise runs. If Unadvise
                                // throws, the helper is already gone from the list while the lock
                                // is still released in finally.
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // When this was the only helper, the connection point is released
                                // and both fields are set to null, so the next add_InfoImageClick
                                // calls Init and finds the connection point again.
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index += 1;
                        }
                        while (index < count);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        private IConnectionPointContainer m_ConnectionPointContainer;
    }
}
